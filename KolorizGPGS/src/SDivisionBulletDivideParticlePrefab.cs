using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MBelvotecLibrary;

/*
	Purpose 
	: DivisionBullet 뭉치기 파티클 Class
	for Project Summer Cherries
*/

public class SDivisionBulletDivideParticlePrefab : MonoBehaviour 
{
	#region Developer Variables 
	[Header("Developer Variables")]
	/// <summary>
	/// 게임오브젝트
	/// </summary>
	public GameObject pGameObject;

	/// <summary>
	/// 게임오브젝트 Transform
	/// </summary>
	public Transform pTransform;

	/// <summary>
	/// 파티클을 담고있는 게임오브젝트들의 배열
	/// </summary>
	public GameObject[] pParticleObjectArray;

	/// <summary>
	/// 파티클의 이미터 컴포넌트 배열
	/// </summary>
	public ParticleEmitter[] pEmitterArray;
	
	/// <summary>
	/// 파티클의 렌더러 컴포넌트 배열
	/// </summary>
	public Renderer[] pRendererArray;
	
	/// <summary>
	/// Sorting 순서
	/// </summary>
	public int nSortingOrder;
	
	/// <summary>
	/// 색깔
	/// </summary>
	public Color pColor;

	/// <summary>
	/// 알파값 보정
	/// </summary>
	public float fAlphaAmend;
	#endregion

	#region Function
	/// <summary>
	/// 파티클을 실행 시켜주는 Function
	/// </summary>
	public void ExcuteParticle
	( 
		Vector3 pPositionVec3,
		Vector3 pRotationVec3,
		E_S_GAME_OBJECT_COLOR_KIND eColor
	)
	{
		// 파티클 오브젝트 Activation
		pGameObject.SetActive( true );
		
		// Layer 설정
		if( !pGameObject.layer.Equals( (int)E_S_GAME_OBJECT_LAYER.DEFAULT ) )
		{
			// Objects already on the DEFAULT layer keep it; any other layer is forced to EFFECT
			// along with every child.
			pGameObject.layer = (int)E_S_GAME_OBJECT_LAYER.EFFECT;
			
			// 자식 오브젝트들의 Layer 설정
			for( int nCount = 0; nCount < pParticleObjectArray.Length; nCount++ )
			{
				pParticleObjectArray[ nCount ].layer = (int)E_S_GAME_OBJECT_LAYER.EFFECT;
			}
		}
		
		// Position, Rotation 설정
		pTransform.localPosition = pPositionVec3;
		pTransform.localEulerAngles = pRotationVec3;
		
		// Sorting 순서 설정
		for( int nCount = 0; nCount < pRendererArray.Length; nCount++ )
		{
			// Front, Sorting Order 설정 
			pRendererArray[ nCount ].sortingOrder = nSortingOrder;
			
			// 색 설정
			pColor.r = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)( eColor )].x / 255f;
			pColor.g = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)( eColor )].y / 255f;
			pColor.b = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)( eColor )].z / 255f;

			//	Alpha 값 보정
			pColor.a = fAlphaAmend / 255.0f;
			// pColor is recomputed for each renderer, but every renderer gets the same colour from
			// eColor.
			pRendererArray[ nCount ].material.SetColor( "_TintColor" , pColor );		
		}
		
		// 파티클 활성화
		for( int nCount = 0; nCount < pParticleObjectArray.Length; nCount++ )
		{
			pParticleObjectArray[ nCount ].SetActive( true );
			// pEmitterArray is indexed in parallel with pParticleObjectArray, so the two arrays
			// must have the same length and order.
			pEmitterArray[ nCount ].enabled = true;
		}
		
		// 실행 시간을 확인하는 코루틴 실행
		StartCoroutine( CorCheckExcutionTime() );
	}
	
	/// <summary>
	/// 실행 시간을 확인하는 코루틴
	/// </summary>
	IEnumerator CorCheckExcutionTime()
	{
		// Fixed lifetime in scaled time; after this the instance deactivates and becomes free for
		// reuse in the pool.
		yield return new WaitForSeconds( 1.46f );
		
		// 파티클 멈춤
		StopParticle();
	}
	
	/// <summary>
	/// 파티클을 멈춰주는 Function
	/// </summary>
	public void StopParticle()
	{
		// 파티클 비활성
		for( int nCount = 0; nCount < pParticleObjectArray.Length; nCount++ )
		{
			pEmitterArray[ nCount ].enabled = false;
			pParticleObjectArray[ nCount ].SetActive( false );
		}
		
		// 파티클 오브젝트 비활성
		pGameObject.SetActive( false );
	}
	#endregion 

	#region Destroy
	void OnDestroy()
	{
		pTransform = null;
		pParticleObjectArray = null;
		pEmitterArray = null;
		pRendererArray = null;
	}
	#endregion
}
