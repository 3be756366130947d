/*
 * Pauses the game by opening the pause popup and fading the music out over 0.5 seconds before
 * pausing it. Leaving the state resumes the music, fades it back in over 0.8 seconds and returns
 * the joystick collider to its released size.
 */
using System.Collections;
using MBelvotecLibrary;
using UnityEngine;

public class SGamePauseState : HState
{
	public override void Enter(params object[] oParams)
	{
		StartCoroutine(CorPauseEnter());
		HSingleton<HPrefabMng>.I.CreatePrefab(
			"PopupOffset",
			E_H_RESOURCELOAD.E_4_GameScene, "1_Popup/SPausePopupPrefab", -1f, string.Empty, string.Empty);
	}

	public override void Execute()
	{
	}

	public override void Exit()
	{
		// A resume before CorPauseEnter is done must not pause the music after it.
		StopAllCoroutines();
		HSingleton<SAudioControlMng>.I.ResumeBGM();
		HSingleton<SAudioControlMng>.I.LerpRealTimeBGMVolume(0, 1 ,0.8f);
		HSingleton<SJoystickMng>.I.pBoxCollider.size = HSingleton<SJoystickMng>.I.pReleasedVec3;
	}

	IEnumerator CorPauseEnter()
	{
		HSingleton<SAudioControlMng>.I.LerpRealTimeBGMVolume(1, 0, 0.5f);
		yield return StartCoroutine(HSingleton<SGameSceneSingletonMng>.I.CorWaitForTargetTime(0.5f));
		HSingleton<SAudioControlMng>.I.PauseBGM();
	}

	void OnDestroy()
	{
	}
}
