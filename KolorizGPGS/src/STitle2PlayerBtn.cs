/*
 * On release, fades the screen and the music out over 0.7 s, then loads the 3_MultiPlayerGameScene
 * scene once both fades have run.
 */
using UnityEngine;
using System.Collections;

using MBelvotecLibrary;

public class STitle2PlayerBtn : MonoBehaviour {
	
	public void OnReleaseEvent() {
		StartCoroutine(CorOnReleaseEvent());
	}



	private IEnumerator CorOnReleaseEvent() {
		HSingleton<SFadePrefabMng>.I.FadeOut(0.7f, true, true, 0.0f, 1.0f);
		HSingleton<SAudioControlMng>.I.LerpBGMVolume(1.0f, 0.0f, 0.7f);
		
		yield return new WaitForSeconds(0.7f);
		HSingleton<HEtcMng>.I.LoadLevelAsync("3_MultiPlayerGameScene");
	}

}
