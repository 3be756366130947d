/*
 * Pools bullet start effects: a request runs the first listed instance whose object is inactive,
 * or else loads a new one through HPrefabMng, appends it and runs that. Instances deactivate
 * themselves when done, which returns them to the pool, and the list only grows.
 */
using UnityEngine;
using System.Collections.Generic;

public class SBulletStartParticleMng : MBelvotecLibrary.HSingleton<SBulletStartParticleMng>
{
	[HeaderAttribute("Developer Variables")]
	public List<SBulletStartParticlePrefab> pCharacterStartParticlePrefabList;
	
	public void CreateStartParticle(Vector3 pPositionVec3, Vector3 pRotationVec3, E_S_GAME_OBJECT_COLOR_KIND eColor)
	{
		// Quality values at or above E_1_LOW skip the effect entirely.
		if(MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.eGameQuality >= E_S_GAME_QUALITY.E_1_LOW)
		{
			return;
		}

		for(int i = 0; i < pCharacterStartParticlePrefabList.Count; i++)
		{
			if(!pCharacterStartParticlePrefabList[i].pGameObject.activeInHierarchy)
			{
				pCharacterStartParticlePrefabList[i].ExcuteParticle(pPositionVec3, pRotationVec3, eColor);

				return;
			}
		}

		this.pCharacterStartParticlePrefabList.Add(MBelvotecLibrary.HSingleton<HPrefabMng>.I.CreateOverlapPrefab(this.GetType().Name, E_H_RESOURCELOAD.E_4_GameScene, "3_Particle/SBulletStartParticlePrefab", -1f, string.Empty, string.Empty).GetComponent<SBulletStartParticlePrefab>());	
		this.pCharacterStartParticlePrefabList[this.pCharacterStartParticlePrefabList.Count - 1].ExcuteParticle(pPositionVec3, pRotationVec3, eColor);
	}
	
	void OnDestroy()
	{
		pCharacterStartParticlePrefabList = null;
	}
}
