/*
 * Game-scene state that starts a shock wave at every touch beginning in a frame, if the shock-wave
 * setting read at Enter is on.
 */
using UnityEngine;
using MBelvotecLibrary;

public class SGameScene : HState
{
	#region[Value]
	public bool						bShockWaveStatus;
	#endregion
	#region[Function]
	override public void Enter(params object[] oParams)
	{
		// Convert.ToBoolean maps any nonzero stored value to true; the setting is read only on
		// Enter.
		bShockWaveStatus		=	System.Convert.ToBoolean(SSecurityPrefsMng.GetInt(SStaticData.Quality.ShockWaveOn));
	}

	override public void Execute()
	{
		#region[Game Touch Event]
		// 터치 이벤트
		if(Input.touchCount>=1 && bShockWaveStatus)
		{
			for(int i = 0; i < Input.touchCount; i++)
			{
				if(Input.GetTouch(i).phase.Equals(TouchPhase.Began))
				{
					ShockWave.Get().StartIt(Input.GetTouch(i).position, true, 0.18f, 8.5f, 0.12f);
				}
			}
		}
		#endregion
	}

	override public void Exit()
	{
	}
	#endregion
}
