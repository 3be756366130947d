/*
 * Pools character death effects: ExcuteDieParticle reuses the first SCharacterDieParticlePrefab
 * whose object is inactive, or else loads a new one through HPrefabMng, appends it and runs it on
 * the given character.
 */
using UnityEngine;
using System.Collections.Generic;

public class SCharacterDieParticlePrefabMng : MBelvotecLibrary.HSingleton<SCharacterDieParticlePrefabMng>
{
	[HeaderAttribute("Developer Variables")]
	public List<SCharacterDieParticlePrefab> pCharacterDieParticlePrefabList;
	
	public void ExcuteDieParticle(SCharacterStateMng pCharacterStateMng)
	{
		// Quality values at or above E_3_VERY_HIGH skip the effect.
		if(MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.eGameQuality >= E_S_GAME_QUALITY.E_3_VERY_HIGH)
		{
			return;
		}

		for(int i = 0; i < pCharacterDieParticlePrefabList.Count; i++)
		{
			if(!pCharacterDieParticlePrefabList[i].pGameObject.activeInHierarchy)
			{
				pCharacterDieParticlePrefabList[i].ExcuteDieParticle(pCharacterStateMng);
					
				return;
			}
		}
		
		// The new instance is always added at the end, so the next line runs it by taking the last
		// index.
		this.pCharacterDieParticlePrefabList.Add(MBelvotecLibrary.HSingleton<HPrefabMng>.I.CreateOverlapPrefab(this.GetType().Name, E_H_RESOURCELOAD.E_4_GameScene, "3_Particle/SCharacterDieParticlePrefab", -1f, string.Empty, string.Empty).GetComponent<SCharacterDieParticlePrefab>());	
		this.pCharacterDieParticlePrefabList[this.pCharacterDieParticlePrefabList.Count - 1].ExcuteDieParticle(pCharacterStateMng);
	}

	void OnDestroy()
	{
		pCharacterDieParticlePrefabList = null;
	}
}
