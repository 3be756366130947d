/*
 * On release, marks the first run as done and hides the banner, then fades the screen and music
 * out over 0.7 s and loads the tutorial scene.
 */
using UnityEngine;
using System.Collections;

using MBelvotecLibrary;

public class STitleTutorialBtn : MonoBehaviour {
	
	public void OnReleaseEvent() {
		StartCoroutine(CorOnReleaseEvent());
	}
	

	
	private IEnumerator CorOnReleaseEvent() {
		// Setting FirstExcution to 1 here means a later start press skips both the tutorial and
		// the achievement reset in STitleStartBtn.
		if(SSecurityPrefsMng.GetInt(SStaticData.ETC.FirstExcution).Equals(-1)) {
			SSecurityPrefsMng.SetInt(SStaticData.ETC.FirstExcution, 1);
		}

		HSingleton<SAdMobMng>.I.ShowTitleBanner(false);
		HSingleton<SFadePrefabMng>.I.FadeOut(0.7f, true, true, 0f, 1.0f);
		HSingleton<SAudioControlMng>.I.LerpBGMVolume(1.0f, 0f, 0.7f);
		
		yield return new WaitForSeconds(0.7f);

		HSingleton<HEtcMng>.I.LoadLevelAsync("7_TutorialScene");
	}
}
