/*
 * Retry button: fades out over 0.7 s and waits that long. It then sets Time.timeScale back to 1,
 * stops animations and reloads the current scene by name.
 */
using UnityEngine;
using System.Collections;

public class SPauseRetryButton : MonoBehaviour
{
	public void OnReleaseEvent()
	{
		StartCoroutine(CorOnReleaseEvent());
	}

	IEnumerator CorOnReleaseEvent()
	{
		MBelvotecLibrary.HSingleton<SFadePrefabMng>.I.FadeOut(0.7f, true, true, 0f, 1f);
		yield return StartCoroutine(MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.CorWaitForTargetTime(0.7f));
		
		Time.timeScale = 1f;
		MBelvotecLibrary.HSingleton<SAnimationExtension>.I.StopAnimations();
		MBelvotecLibrary.HSingleton<HEtcMng>.I.LoadLevelAsync(Application.loadedLevelName);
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
			// RealTime.deltaTime keeps counting while Time.timeScale is 0.
			fTime += RealTime.deltaTime;
		}
	}
}
