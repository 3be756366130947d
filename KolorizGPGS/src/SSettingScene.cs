/*
 * Settings-scene state whose Enter starts a 0.7 s fade-in; Execute and Exit do nothing.
 */
using UnityEngine;
using MBelvotecLibrary;

public class SSettingScene : HState
{
	#region[Value]
	#endregion
	#region[Function]
	override public void Enter(params object[] oParams)
	{
		HSingleton<SFadePrefabMng>.I.FadeIn(0.7f, true, true, 1f, 0f);
	}

	override public void Execute()
	{

	}

	override public void Exit()
	{
	}
	#endregion
}
