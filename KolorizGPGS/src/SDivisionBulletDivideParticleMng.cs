using UnityEngine;
using System.Collections.Generic;
using MBelvotecLibrary;

/*
	Purpose 
	: DivisionBullet 뭉치기 Mng Class
	for Project Summer Cherries
*/

public class SDivisionBulletDivideParticleMng : MBelvotecLibrary.HSingleton<SDivisionBulletDivideParticleMng>
{
	#region Developer Variables 
	[Header("Developer Variables")]
	/// <summary>
	/// 생성 된 DivisionBulletDivideParticlePrefab들의 배열
	/// </summary>
	public List<SDivisionBulletDivideParticlePrefab> pDivisionBulletDividePartclePrefabList;
	#endregion

	#region Function 
	/// <summary>
	/// DivisionBulletDivideParticle을 재생성하는 Function
	/// </summary>
	public void CreateDivisionBulletDivideParticle
	(
		Vector3 pPositionVec3,
		Vector3 pRotationVec3,
		E_S_GAME_OBJECT_COLOR_KIND eColor
	)
	{
		// High 이상의 화질 설정이면 DivisionBulletDivideParticle을 생성하지 않음 
		if( HSingleton<SGameSceneSingletonMng>.I.eGameQuality >= E_S_GAME_QUALITY.LOW )
		{
			// Pooling and spawning happen only below LOW quality; LOW and above never show this
			// effect.
			return;
		}
		
		// 생성 된 리스트를 돌며 여유분이 있는지 확인
		for( int nCount = 0; nCount < pDivisionBulletDividePartclePrefabList.Count; nCount++ )
		{
			// 비활성 화면 활성 후 로직을 벗어남
			if( pDivisionBulletDividePartclePrefabList[ nCount ].pGameObject.activeInHierarchy == false )
			{
				// 부착 이펙트 활성화
				pDivisionBulletDividePartclePrefabList[ nCount ].ExcuteParticle(
					pPositionVec3,
					pRotationVec3,
					eColor
				);
				// An inactive pooled instance is reused first; StopParticle deactivates the root,
				// which returns it to the pool.
				return;
			}
		}
			
		// 여유분이 없으면 부족하므로 생성 후 항목에 추가한다.
		pDivisionBulletDividePartclePrefabList.Add( 
			HSingleton<HPrefabMng>.I. CreateOverlapPrefab( 
				"SBulletStartParticleMng",
				E_H_RESOURCELOAD.E_4_GameScene,
				"3_Particle/SDivisionBulletDivideParticlePrefab" 
			).GetComponent< SDivisionBulletDivideParticlePrefab >()
		);
					
		// 생성 후 부착 이펙트 활성화
		pDivisionBulletDividePartclePrefabList[ pDivisionBulletDividePartclePrefabList.Count - 1 ].ExcuteParticle(
			pPositionVec3,
			pRotationVec3,
			eColor
		);
	}
	#endregion
	
	#region Destroy
	void OnDestroy()
	{
		pDivisionBulletDividePartclePrefabList = null;
	}
	#endregion
}
