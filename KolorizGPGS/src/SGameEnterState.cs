/*
 * Starts play for the state machine. In the game scene it begins the score label updates, while a
 * coroutine builds the pattern group, fades in over 0.7 seconds and then switches to
 * SGameReadyState.
 */
using System.Collections;
using TalsaRa;
using MBelvotecLibrary;
using UnityEngine;

public class SGameEnterState : HState
{
	public override void Enter(params object[] oParams)
	{
		StartCoroutine(CorGameEnter());

		if (Application.loadedLevelName.Equals("4_GameScene"))
		{
			HSingleton<SScoreIndicatorMng>.I.StartLabelUpdate();
		}
	}

	public override void Execute()
	{
	}

	public override void Exit()
	{
	}

	IEnumerator CorGameEnter()
	{
		yield return StartCoroutine(HSingleton<SPatternGameMng>.I.CorCreateGroup());
		HSingleton<SFadePrefabMng>.I.FadeIn(0.7f, true, false, 1, 0);
		yield return new WaitForSeconds(0.7f);
		
		MMultiplexSingletonScene<SGameStateMng>.I.ChangeState("SGameReadyState");
	}
	
	void OnDestroy()
	{
	}
}
