using UnityEngine;
using System.Collections;
using MBelvotecLibrary;

/*
	Purpose 
	: 튜토리얼 텍스트 박스 Animation Class 
	for Project Summer Cherries
*/

public class STutorialTextBoxAnimation : MonoBehaviour
{
	#region Developer Variables
	/// <summary>
	/// 애니메이션 게임오브젝트
	/// </summary>
	public GameObject pObject;

	/// <summary>
	/// 시작 딜레이 시간
	/// </summary>
	public float fStartDelay;
	
	/// <summary>
	/// Lerp 보간의 진행률
	/// </summary>
	public float fLerpProgress;
	
	/// <summary>
	/// 문자열 Panel 
	/// </summary>
	public UISprite pPanelSprite;
	
	/// <summary>
	/// 문자열 Sprite
	/// </summary>
	public UISprite pStringSprite;
	
	/// <summary>
	/// 텍스트 박스 TS
	/// </summary>
	public TweenScale pBoxTScale; 
	#endregion

	#region Unity
	/// <summary>
	/// Animation을 시작하는 Function
	/// </summary>
	public void StartAnimation()
	{
		// 활성화
		pObject.SetActive( true );
		
		// 문자열 Panel의 폭 초기화
		pPanelSprite.width = ( pStringSprite.width + 36 );
	
		// 코루틴 시작
		StartCoroutine( CorStartAnimation() );
	}

	/// <summary>
	/// Play Animation Coroutine
	/// </summary>
	/// <returns></returns>
	IEnumerator CorStartAnimation()
	{
		// StartDelay만큼 대기
		yield return StartCoroutine( HSingleton<SGameSceneSingletonMng>.I.CorWaitForTargetTime( fStartDelay ) );
		
		// 텍스트 박스를 부드럽게 열어줌 
		pBoxTScale.PlayForward();

		// Lerp 보간의 진행률 초기화 
		fLerpProgress = 0;
		
		// 진행률이 1 초과할 때까지 반복
		while( fLerpProgress <= 1f )
		{
			// Panel and text fade in one after the other, each taking about 0.67 seconds at rate
			// 1.5.
			yield return null;
			
			// 게임이 Pause 되어있다면, 강제로 로직을 진입하지 않는다.
			if( HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true )
			{
				continue; 
			}
			
			// 진행률을 증가시킴 
			fLerpProgress += ( RealTime.deltaTime * 1.5f );
			
			// Panel의 Alpa값 증가
			pPanelSprite.alpha = fLerpProgress;
		}

		// Lerp 보간의 진행률 초기화 
		fLerpProgress = 0;
		
		// 진행률이 1 초과할 때까지 반복
		while( fLerpProgress <= 1f )
		{
			yield return null;
			
			// 게임이 Pause 되어있다면, 강제로 로직을 진입하지 않는다.
			if( HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true )
			{
				continue; 
			}
			
			// 진행률을 증가시킴 
			fLerpProgress += ( RealTime.deltaTime * 1.5f );
			
			// String Sprite의 Alpa값 증가
			pStringSprite.alpha = fLerpProgress;
		}
	}

	/// <summary>
	/// Animation을 중단하는 Function
	/// </summary>
	public void StopAnimation()
	{
		StopAllCoroutines();	
	}
	
	/// <summary>
	/// Animation을 Play Back하는 Function
	/// </summary>
	public void PlayBack()
	{
		// 코루틴 시작
		StartCoroutine( CorPlayBack() );
	}

	/// <summary>
	/// Animation을 Play Back하는 코루틴
	/// </summary>
	/// <returns></returns>
	IEnumerator CorPlayBack()
	{
		// StartDelay만큼 대기
		yield return StartCoroutine( HSingleton<SGameSceneSingletonMng>.I.CorWaitForTargetTime( fStartDelay ) );
		
		// Lerp 보간의 진행률 초기화 
		fLerpProgress = 0;
		
		// 진행률이 1 초과할 때까지 반복
		while( fLerpProgress <= 1f )
		{
			yield return null;
			
			// 게임이 Pause 되어있다면, 강제로 로직을 진입하지 않는다.
			if( HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true )
			{
				continue; 
			}
			
			// 진행률을 증가시킴 
			fLerpProgress += ( RealTime.deltaTime * 3f );
			
			// String Sprite의 Alpa값 감소
			pStringSprite.alpha = (1f - fLerpProgress );
		}

		// 텍스트 박스를 갑자기 닫아줌
		pBoxTScale.duration -= 0.3f;
		// The panel fades over about 0.33 seconds while the reverse scale tween runs alongside it.
		pBoxTScale.PlayReverse();

		// Lerp 보간의 진행률 초기화 
		fLerpProgress = 0;
		
		// 진행률이 1 초과할 때까지 반복
		while( fLerpProgress <= 1f )
		{
			yield return null;
			
			// 게임이 Pause 되어있다면, 강제로 로직을 진입하지 않는다.
			if( HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true )
			{
				continue; 
			}
			
			// 진행률을 증가시킴 
			fLerpProgress += ( RealTime.deltaTime * 3f );
			
			// Panel의 Alpa값 감소
			pPanelSprite.alpha = (1f - fLerpProgress );
		}
	}
	#endregion
	
	#region Destroy
	void OnDestroy()
	{
		StopAllCoroutines();
		pObject = null;
		pPanelSprite = null;
		pStringSprite = null;
		pBoxTScale = null;
	}
	#endregion
}
