/*
 * Passes straight on to SGameNormalState as soon as it is entered, where play begins.
 */
using MBelvotecLibrary;
using UnityEngine;

public class SGameStartState : HState
{
	public override void Enter(params object[] oParams)
	{
		MMultiplexSingletonScene<SGameStateMng>.I.ChangeState("SGameNormalState");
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
