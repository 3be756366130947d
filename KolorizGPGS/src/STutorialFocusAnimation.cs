using UnityEngine;
using System.Collections;
using MBelvotecLibrary;

/*
	Purpose 
	: 튜토리얼 Focus Animation Class 
	for Project Summer Cherries
*/

public class STutorialFocusAnimation : MonoBehaviour
{
	#region Developer Variables
	/// <summary>
	/// 해당 FocusAni의 Parent인 FocusPrefab Class
	/// </summary>
	public SFocusPrefab pFocusPrefab;
	
	/// <summary>
	/// 게임오브젝트
	/// </summary>
	public GameObject pGameObject;
	
	/// <summary>
	/// 게임오브젝트 Transfrom
	/// </summary>
	public Transform pTransform;
	
	/// <summary>
	/// 시작 지연 시간
	/// </summary>
	public float fStartDelay;

	/// <summary>
	/// Fucos Sprite
	/// </summary>
	public UISprite pSprite;
	
	/// <summary>
	/// Focus Sprite의 시작 Size Vector3
	/// </summary>
	public Vector3 pStartSizeVec3;
	
	/// <summary>
	/// Focus Sprite의 끝 Size Vector3
	/// </summary>
	public Vector3 pEndSizeVec3;
	
	/// <summary>
	/// Focus Sprite의 시작 Alpha
	/// </summary>
	public float fStartAlpha;
	
	/// <summary>
	/// Focus Sprite의 끝 Alpha
	/// </summary>
	public float fEndAlpha;
	
	/// <summary>
	/// Lerp 보간의 진행률
	/// </summary>
	public float fLerpProgress;
	#endregion

	#region Unity
	/// <summary>
	/// Start Coroutine
	/// </summary>
	void Start()
	{
		StartCoroutine( CorStart() );
	}

	/// <summary>
	/// Animation Coroutine을 실행시킴
	/// </summary>
	/// <returns></returns>
	IEnumerator CorStart()
	{
		// StartDelay 시간만큼 대기
		yield return StartCoroutine( HSingleton<SGameSceneSingletonMng>.I.CorWaitForTargetTime( fStartDelay ) );

		// 무한반복문
		while( true )
		{
			// 한프레임 대기
			yield return null;		
			
			// 게임이 Pause 되어있다면, 강제로 로직을 진입하지 않는다.
			if( HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true )
			{
				// While paused, the highlight neither moves nor animates; each stage resumes where
				// it left off.
				continue; 
			}
			
			// 게임오브젝트의 위치를 Parent 게임오브젝트의 위치로 이동
			pTransform.localPosition = pFocusPrefab.pParentTransform.localPosition; 
		 
			// 초기화
			fLerpProgress = 0.000f;

			// 시작 Size로 초기화
			pSprite.width = ( int )( pStartSizeVec3.x );
			// The size resets at the start of each cycle, so every pulse grows from pStartSizeVec3
			// again.
			pSprite.height = ( int )( pStartSizeVec3.y );
		
			// Lerp 보간의 진행률이 1 미만일 때까지 반복
			while( fLerpProgress < 1.000f )
			{
				yield return null;
				
				// 게임이 Pause 되어있다면, 강제로 로직을 진입하지 않는다.
				if( HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true )
				{
					// RealTime ignores Time.timeScale, so the pause check is what freezes this
					// animation.
					continue; 
				}
				
				// Sprite의 Alpha를 0에서 시작 Alpha까지 보간
				pSprite.alpha = Mathf.Lerp( 0.000f, fStartAlpha, fLerpProgress );
				
				// 보간 진행률 증가
				fLerpProgress += ( RealTime.deltaTime * 2f );
			}
			
			// 초기화
			fLerpProgress = 0.000f;
			
			// Lerp 보간의 진행률이 1 미만일 때까지 반복
			while( fLerpProgress < 1.000f )
			{
				yield return null;
				
				// 게임이 Pause 되어있다면, 강제로 로직을 진입하지 않는다.
				if( HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true )
				{
					continue; 
				}
				
				// Sprite의 Alpha를 시작 Alpha에서 끝 Alpha까지 보간
				pSprite.alpha = Mathf.Lerp( fStartAlpha, fEndAlpha, fLerpProgress );
				
				// Sprite의 Size를 시작 Size에서 끝 Size까지 보간
				pSprite.width = ( int )( Mathf.Lerp( pStartSizeVec3.x, pEndSizeVec3.x, fLerpProgress ) );
				pSprite.height = ( int )( Mathf.Lerp( pStartSizeVec3.y, pEndSizeVec3.y, fLerpProgress ) ); 
				
				// 보간 진행률 증가
				fLerpProgress += ( RealTime.deltaTime * 1f );
			}
		}
	}

	/// <summary>
	/// 애니메이션을 멈추는 Function
	/// </summary>
	public void StopAnimation()
	{
		// 모든 코루틴을 멈춤
		StopAllCoroutines();
	}
	#endregion
	
	#region Destroy 
	void OnDestroy()
	{
		// 코루틴 종료 
		StopAllCoroutines();
	
		pSprite = null;
		pGameObject = null;
		pFocusPrefab = null;
		pTransform = null;
	}
	#endregion
}
