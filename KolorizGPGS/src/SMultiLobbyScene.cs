using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MBelvotecLibrary;

/*
	Purpose 
	: Lobby Scene Class 
	for Project Summer Cherries
*/

public class SMultiLobbyScene : HState
{
	#region Tween
	[Header("Tween")]
	/// <summary>
	/// 메시지 TAlpha
	/// </summary>
	public TweenAlpha pMessageTAlpha;
	
	/// <summary>
	/// 메시지 Box TAlpha
	/// </summary>
	public TweenAlpha pMessageBoxTAlpha;
	
	/// <summary>
	/// 홈 TAlpha
	/// </summary>
	public TweenAlpha pHomeTAlpha;
	
	/// <summary>
	/// 홈 Box TAlpha
	/// </summary>
	public TweenAlpha pHomeBoxTAlpha;
	
	/// <summary>
	/// 메시지 TPos
	/// </summary>
	public TweenPosition pMessageTPos;
	#endregion
	
	#region Widget
	[Header("Widget") ]
	/// <summary>
	/// 별명 Label
	/// </summary>
	public UILabel pNickNameLabel;
	#endregion
	
	#region Transform
	[Header("Transform") ]
	/// <summary>
	/// 하위 헤더 Transfrom
	/// </summary>
	public Transform pSubHeaderTransform;
	#endregion

	#region HState 구현
	/// <summary>
	/// 시작. Scene이 실행될 때 호출됨
	/// </summary>
	public override void Enter( params object[] oParams )
	{
		// LobbyScene 초기화 코루틴
		StartCoroutine( CorEnterLobbyScene() );
	}
	
	/// <summary>
	/// 갱신. MonoBehaviour의 Update()에서 호출됨
	/// </summary>
	public override void Execute()
	{
		// 로비 부가정보 갱신
		SNetworkPlayInfoMng.I.PullPhotonLobbyRooms();
		
		// The a key triggers a manual room list update.
		if( Input.GetKeyDown( "a" ) )
		{
			SNetworkPlayInfoMng.I.PhotonRoomListUpdate();
		}
	}
	
	/// <summary>
	/// 종료. Scene이 끝날 때 호출됨
	/// </summary>
	public override void Exit()
	{
	}
	#endregion

	#region LobbyScene
	/// <summary>
	/// 로비씬 초기화 코루틴
	/// </summary>
	/// <returns></returns>
	IEnumerator CorEnterLobbyScene()
	{
		// Set Widget
		HSingleton<SFadePrefabMng>.I.FadeIn( 0.7f, true, false, 1f, 0f );
		
		// Play BGM
		HSingleton<SAudioControlMng>.I.PlayBGM( "Menu_Background", true );
		// Fade and BGM ramp share the 0.7-second length, and the wait below matches it.
		HSingleton<SAudioControlMng>.I.LerpBGMVolume( 0f, 1f, 0.7f );
		
		//	Set Text
		pNickNameLabel.text = SNetworkPlayInfoMng.I.sNetworkNickName;
	
		//	Set Object Location 
		pSubHeaderTransform.localPosition += Vector3.right * ( pNickNameLabel.width * 0.8f );
		
		// 페이드가 끝날때까지 대기 
		yield return new WaitForSeconds( 0.7f );
	
		//	Play Tween
		pMessageBoxTAlpha.PlayForward();
		pHomeBoxTAlpha.PlayForward();
		// Boxes fade in first and their contents 0.4 seconds later, about 1.5 seconds of staggered
		// entry in all.
		yield return new WaitForSeconds( 0.4f );
		
		//	Play Tween 2
		pMessageTAlpha.PlayForward();
		pHomeTAlpha.PlayForward();
		
		yield return new WaitForSeconds( 0.4f );
		
		//	Play Tween 3 
		pMessageTPos.PlayForward();
	
		//	Join Photon Lobby
		SNetworkPlayInfoMng.I.JoinPhotonLobby();
	}
	#endregion

	#region Destroy
	void OnDestroy()
	{
	}
	#endregion
}
