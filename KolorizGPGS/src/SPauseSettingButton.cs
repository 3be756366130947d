/*
 * Setting button: fades out over 0.7 s and waits that long. It then sets Time.timeScale back to 1,
 * stops animations and loads 3_SettingScene.
 */
using UnityEngine;
using System.Collections;

public class SPauseSettingButton : MonoBehaviour
{
	public void OnReleaseEvent()
	{
		StartCoroutine(CorOnReleaseEvent());
	}
	
	IEnumerator CorOnReleaseEvent()
	{
		MBelvotecLibrary.HSingleton<SFadePrefabMng>.I.FadeOut(0.7f, true, true, 0f, 1f);
		yield return StartCoroutine(MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.CorWaitForTargetTime(0.7f));
		
		// Resetting Time.timeScale to 1 means the loaded scene starts with time running even if
		// the pause left it at 0.
		Time.timeScale = 1f;
		MBelvotecLibrary.HSingleton<SAnimationExtension>.I.StopAnimations();
		MBelvotecLibrary.HSingleton<HEtcMng>.I.LoadLevelAsync("3_SettingScene");
	}
	
	IEnumerator CorWaitForTargetTime(float fWantedTime)
	{
		float fTime = 0f;
		while(true)
		{
			yield return null;
			if(fTime >= fWantedTime)
			{
				break;
			}
			fTime += RealTime.deltaTime;
		}
	}
}
