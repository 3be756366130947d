/*
 * On release, asks HPrefabMng to create a notice popup with a fixed message.
 */
using UnityEngine;
using System.Collections;

using MBelvotecLibrary;

public class STitleMultiPlayerBtn : MonoBehaviour {
	
	public void OnReleaseEvent() {
		HSingleton<HPrefabMng>.I.CreateSNoticePopupPrefab("Will be updated soon! Please wait!");
		
	}


	
	private IEnumerator CorOnReleaseEvent() {
		HSingleton<SFadePrefabMng>.I.FadeOut(0.7f, true, true, 0.0f, 1.0f);
		HSingleton<SAudioControlMng>.I.LerpBGMVolume(1.0f, 0.0f, 0.7f);
		
		yield return new WaitForSeconds(0.7f);
		HSingleton<HEtcMng>.I.LoadLevelAsync("6_NetworkLobbyScene");
	}
}
