/*
 * Leaves the settings screen on a tap or on Escape by fading out for 0.7 s and loading the title
 * scene. bIsExiting is never cleared, so repeated presses start only one exit.
 */
using UnityEngine;
using System.Collections;
using MBelvotecLibrary;

public class SSettingExitBtn : MonoBehaviour
{
	#region[Value]
	private bool							bIsExiting;
	#endregion
	#region[Function]
	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && !bIsExiting)	{	OnReleaseEvent();	}
	}

	public void OnReleaseEvent()
	{
		if(bIsExiting)	{	return;	}
		bIsExiting							=	true;
		StartCoroutine(CorOnReleaseEvent());
	}

	IEnumerator CorOnReleaseEvent()
	{
		HSingleton<SFadePrefabMng>.I.FadeOut(0.7f, true, true, 0f, 1f);
		yield return new WaitForSeconds(0.7f);
		HSingleton<HEtcMng>.I.LoadLevelAsync("2_TitleScene");
	}
	#endregion
}
