using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MBelvotecLibrary;

/*
	Purpose 
	: Character Prefab 파티클 Class
	for Project Summer Cherries
*/

public class SCharacterRaderParticlePrefab : MonoBehaviour 
{
	#region Developer Variables 
	[Header("Developer Variables")]
	/// <summary>
	/// 게임오브젝트
	/// </summary>
	public GameObject pGameObject;
	
	/// <summary>
	/// 따라붙는 캐릭터
	/// </summary>
	public Transform pFollowTransform;

	/// <summary>
	/// 게임오브젝트 Transform
	/// </summary>
	public Transform pTransform;
	
	/// <summary>
	/// 곡선 적용된 애니메이션
	/// </summary>
	public NcCurveAnimation pCurveAnimation;

	/// <summary>
	/// 렌더러
	/// </summary>
	public Renderer pRenderer;
	
	/// <summary>
	/// 크기 Vector3
	/// </summary>
	public Vector3 pScaleVec3;

	/// <summary>
	/// 대기시간
	/// </summary>
	public float fWaitingTime;
	
	/// <summary>
	/// 알파 보정값
	/// </summary>
	public float fAlphaAmend;
	
	/// <summary>
	/// Sorting 순서
	/// </summary>
	public int nSortingOrder;
	
	/// <summary>
	/// 색깔
	/// </summary>
	public Color pColor;
	#endregion

	#region Function
	/// <summary>
	/// 파티클을 실행 시켜주는 Function
	/// </summary>
	public void ExcuteParticle()
	{
		// Low 이상의 화질 설정이면 파티클을 실행시키지 않음
		if( HSingleton<SGameSceneSingletonMng>.I.eGameQuality >= E_S_GAME_QUALITY.DEVELOPER )
		{
			// Runs only for quality settings below DEVELOPER; higher settings skip the effect and
			// leave the object inactive.
			return;
		}
	
		// Sorting 순서 설정
		pRenderer.sortingOrder = nSortingOrder;
		
		// 파티클 오브젝트 Activation
		pGameObject.SetActive( true );
		
		//	Switching Var
		if ( Application.loadedLevelName.Equals( "6_MultiGameScene" ) )
		{
			// The scene name picks which character state singleton supplies the colour; renaming
			// the scene silently switches to the single-player branch.
			StartCoroutine( CorSCharacterRaderParticlePrefabOnMulti() );
		}
		else 
		{
			StartCoroutine( CorSCharacterRaderParticlePrefab() );
		}
	}
	
	/// <summary>
	/// 파티클을 실행 시켜주는 코루틴 for Multi
	/// 계속 코루틴으로 위치를 갱신시켜줌
	/// </summary>
	/// <returns></returns>
	IEnumerator CorSCharacterRaderParticlePrefabOnMulti()
	{
		while( true )
		{
			// 한 프레임 대기 
			yield return null;
			
			// 위치를 계속 갱신 시켜줌 
			pTransform.localPosition = pFollowTransform.localPosition;
			
			// 알파값 빼고 색깔 동기화
			pColor.r = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)( MMultiplexSingletonScene<SMultiCharacterStateMng>.I.eCharacterColor)].x / 255f;
			// Colour table entries are 0–255 per channel and are scaled to Unity's 0–1 range; an
			// entry of 255 gives 1.0.
			pColor.g = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)( MMultiplexSingletonScene<SMultiCharacterStateMng>.I.eCharacterColor)].y / 255f;
			pColor.b = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)( MMultiplexSingletonScene<SMultiCharacterStateMng>.I.eCharacterColor)].z / 255f;

			//	Alpha 값 보정
			pColor.a = fAlphaAmend / 255.0f;
			// Reading renderer.material makes Unity create a per-renderer material instance, so
			// the tint does not change other objects sharing the material.
			pRenderer.material.SetColor( "_TintColor", pColor );

			// Scale 적용
			pTransform.localScale = pScaleVec3;
			
			// 이펙트를 초기화
			pCurveAnimation.ResetAnimation();
			
			// 대기시간 대기
			yield return new WaitForSeconds( fWaitingTime );
		}
	}
	
	/// <summary>
	/// 파티클을 실행 시켜주는 코루틴
	/// 계속 코루틴으로 위치를 갱신시켜줌
	/// </summary>
	/// <returns></returns>
	IEnumerator CorSCharacterRaderParticlePrefab()
	{
		// Loops until StopParticle, each pass restarting the curve animation and then waiting
		// fWaitingTime, so that value sets the pulse interval.
		while( true )
		{
			// 한 프레임 대기 
			yield return null;
			
			// 위치를 계속 갱신 시켜줌 
			pTransform.localPosition = pFollowTransform.localPosition;
			
			// 알파값 빼고 색깔 동기화
			pColor.r = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)( MMultiplexSingletonScene<SCharacterStateMng>.I.eCharacterColor)].x / 255f;
			pColor.g = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)( MMultiplexSingletonScene<SCharacterStateMng>.I.eCharacterColor)].y / 255f;
			pColor.b = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)( MMultiplexSingletonScene<SCharacterStateMng>.I.eCharacterColor)].z / 255f;

			//	Alpha 값 보정
			pColor.a = fAlphaAmend / 255.0f;
			pRenderer.material.SetColor( "_TintColor", pColor );

			// Scale 적용
			pTransform.localScale = pScaleVec3;
			
			// 이펙트를 초기화
			pCurveAnimation.ResetAnimation();
			
			// 대기시간 대기
			yield return new WaitForSeconds( fWaitingTime );
		}
	}
	
	/// <summary>
	/// 파티클을 멈춰주는 Function
	/// </summary>
	public void StopParticle()
	{
		// 현재 진행중인 코루틴 모두 종료
		StopAllCoroutines();
	}
	#endregion 

	#region Destroy
	void OnDestroy()
	{
		pFollowTransform = null;
		pGameObject = null;
		pRenderer = null;
		pCurveAnimation = null;
		pTransform = null;
	}
	#endregion
}
