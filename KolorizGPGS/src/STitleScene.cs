/*
 * Title-screen state. Enter reads the shock-wave setting, fades in and shows a pending
 * interstitial ad. It starts menu music when enabled and opens a pending view through
 * SDallaliaPlatformViewMng, clearing each pending flag so it acts once. Execute starts a shock
 * wave at the mouse position on each primary button press while the setting is on.
 */
using UnityEngine;
using MBelvotecLibrary;

public class STitleScene : HState
{
	#region[Value]
	public bool						bShockWaveStatus;
	#endregion
	#region[Function]
	override public void Enter(params object[] oParams)
	{
		bShockWaveStatus		=	System.Convert.ToBoolean(SSecurityPrefsMng.GetInt(SStaticData.Quality.ShockWaveOn));

		HSingleton<SFadePrefabMng>.I.FadeIn(0.7f, true, false, 1f, 0f);

		if(HSingleton<SAnalyticsMng>.I.bOpenInterstitial)
		{
			HSingleton<SAdMobMng>.I.ShowResultInterstitial();
			HSingleton<SAnalyticsMng>.I.bOpenInterstitial	=	false;
		}

		// BGM 플레이.
		if(SSecurityPrefsMng.GetInt(SStaticData.BGM.BGMon).Equals(1)){	
			HSingleton<SAudioControlMng>.I.PlayBGM("Menu_Background", true);
			HSingleton<SAudioControlMng>.I.LerpBGMVolume(0f, 1f, 0.7f);
		}

		// Kk 미디어 오픈 관련
		if(HSingleton<SAnalyticsMng>.I.bOpenDallaliaPlatform)
		{
			HSingleton<SAnalyticsMng>.I.bOpenDallaliaPlatform	=	false;
			HSingleton<SDallaliaPlatformViewMng>.I.OpenDallaliaPlatform();
		}

	}

	override public void Execute()
	{
		if(Input.GetMouseButtonDown(0) && bShockWaveStatus)
		{
			ShockWave.Get().StartIt(Input.mousePosition, true, 0.5f, 5f, 0.15f);
		}
	}

	override public void Exit()
	{
	}
	#endregion
}
