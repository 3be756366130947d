/*
 * Holds a background-music AudioSource and a list of effect sources, and drops both references
 * when destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MBelvotecLibrary 
{
	public class MAudioSourceInfo  : MonoBehaviour {
		public AudioSource Bgm_Audio = null;
		public List<AudioSource> EffectList = null;

		public MAudioSourceInfo() {
		}

		void OnDestroy() {

			Bgm_Audio = null;
			EffectList.Clear();
			EffectList = null;
		}
	}
}
