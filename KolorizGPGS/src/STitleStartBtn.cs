/*
 * On release, hides the banner, starts the 0.7 s screen and music fades, and reports a game start
 * to analytics. After the fades it picks the next scene.
 */
using UnityEngine;
using System.Collections;

using MBelvotecLibrary;

public class STitleStartBtn : MonoBehaviour {
	
	public void OnReleaseEvent() {
		StartCoroutine(CorOnReleaseEvent());
	}
	

	
	private IEnumerator CorOnReleaseEvent() {
		HSingleton<SAdMobMng>.I.ShowTitleBanner(false);
		HSingleton<SFadePrefabMng>.I.FadeOut(0.7f, true, true, 0f, 1.0f);
		HSingleton<SAnalyticsMng>.I.GameStart();
		HSingleton<SAudioControlMng>.I.LerpBGMVolume(1.0f, 0f, 0.7f);
		
		yield return new WaitForSeconds(0.7f);


		// A stored FirstExcution of -1 marks a first run: achievements are cleared, the value is
		// set to 1 and the tutorial is loaded. Any other value goes straight to 4_GameScene.
		if(SSecurityPrefsMng.GetInt(SStaticData.ETC.FirstExcution).Equals(-1)) {
			HSingleton<SGooglePlayGameServiceMng>.I.ClearAchievements("CgkIranevIsOEAIQAQ");
			SSecurityPrefsMng.SetInt(SStaticData.ETC.FirstExcution, 1);
			HSingleton<HEtcMng>.I.LoadLevelAsync("7_TutorialScene");
		} else {
			HSingleton<HEtcMng>.I.LoadLevelAsync("4_GameScene");
		}
	}
}
