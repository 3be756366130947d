/*
 * Every fInterval seconds, for as long as the object lives, asks SCharacterStateMng to change the
 * character's colour on the title screen.
 */
using UnityEngine;
using System.Collections;

using MBelvotecLibrary;

public class STitleCharacterColorChangeCtrl : MonoBehaviour {

	public float fInterval;


	private void Start() {
		this.StartCoroutine(this.CorUpdate());
	}



	private IEnumerator CorUpdate() {
		while(true) {
			yield return new WaitForSeconds(this.fInterval);
			MMultiplexSingletonScene<SCharacterStateMng>.I.ChangeCharacterColorOnTitle();
		}
	}



	private void OnDestroy() {
	
	}

}
