/*
 * Fades the screen out over 0.7 seconds, waits for that fade to finish, then loads the title scene
 * asynchronously.
 */
using System.Collections;
using MBelvotecLibrary;
using UnityEngine;

public class SGameExitState : HState
{
	public override void Enter(params object[] oParams)
	{
		StartCoroutine(CorGameExit());
	}

	public override void Execute()
	{
	}

	public override void Exit()
	{
	}
	
	IEnumerator CorGameExit()
	{
		HSingleton<SFadePrefabMng>.I.FadeOut(0.7f, true, true, 0, 1);
		yield return new WaitForSeconds(0.7f);
		
		HSingleton<HEtcMng>.I.LoadLevelAsync("2_TitleScene");
	}
	
	void OnDestroy()
	{
	}
}
