/*
 * Passes straight on to SGameStartState as soon as it is entered, doing nothing else.
 */
using MBelvotecLibrary;
using UnityEngine;

public class SGameReadyState : HState
{
	public override void Enter(params object[] oParams)
	{
		MMultiplexSingletonScene<SGameStateMng>.I.ChangeState("SGameStartState");
	}

	public override void Execute()
	{
	}

	public override void Exit()
	{
	}
	
	void OnDestroy()
	{
	}
}
