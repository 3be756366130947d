/*
 * Pools character damage effects. A request reuses the first SCharacterDamageParticlePrefab whose
 * object is inactive, or else loads one through HPrefabMng, appends it and runs it. The two
 * overloads are identical apart from taking a SCharacterStateMng or a SMultiCharacterStateMng,
 * which is passed on to the matching ExcuteParticle.
 */
using UnityEngine;
using System.Collections.Generic;

public class SCharacterDamageParticleMng : MBelvotecLibrary.HSingleton<SCharacterDamageParticleMng>
{
	[HeaderAttribute("Developer Variables")]
	public List<SCharacterDamageParticlePrefab> pCharacterDamageParticlePrefabList;
	
	public void CreateDamageParticle(Vector3 pLocationVec3, float fZRotation, E_S_GAME_OBJECT_COLOR_KIND eColor, SCharacterStateMng pCharacterStateMng)
	{
		// Quality values at or above E_2_MEDIUM skip the effect.
		if(MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.eGameQuality >= E_S_GAME_QUALITY.E_2_MEDIUM)
		{
			return;
		}

		for(int i = 0; i < pCharacterDamageParticlePrefabList.Count; i++)
		{
			// An instance counts as free once its own coroutine has deactivated pGameObject after
			// fPlayTime.
			if(!pCharacterDamageParticlePrefabList[i].pGameObject.activeInHierarchy)
			{
				pCharacterDamageParticlePrefabList[i].ExcuteParticle(pLocationVec3, fZRotation, eColor, pCharacterStateMng);
					
				return;
			}
		}
		
		// Every pooled instance is busy, so a new one is created and run at the end of the list;
		// later calls can then reuse it.
		this.pCharacterDamageParticlePrefabList.Add(MBelvotecLibrary.HSingleton<HPrefabMng>.I.CreateOverlapPrefab(this.GetType().Name, E_H_RESOURCELOAD.E_4_GameScene, "3_Particle/SCharacterDamageParticlePrefab", -1f, string.Empty, string.Empty).GetComponent<SCharacterDamageParticlePrefab>());	
		this.pCharacterDamageParticlePrefabList[this.pCharacterDamageParticlePrefabList.Count - 1].ExcuteParticle(pLocationVec3, fZRotation, eColor, pCharacterStateMng);
	}

	/// <summary>
	/// Multi-character overload; the only difference is the state type forwarded to ExcuteParticle.
	/// </summary>
	public void CreateDamageParticle(Vector3 pLocationVec3, float fZRotation, E_S_GAME_OBJECT_COLOR_KIND eColor, SMultiCharacterStateMng pCharacterStateMng)
	{
		if(MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.eGameQuality >= E_S_GAME_QUALITY.E_2_MEDIUM)
		{
			return;
		}

		for(int i = 0; i < pCharacterDamageParticlePrefabList.Count; i++)
		{
			if(!pCharacterDamageParticlePrefabList[i].pGameObject.activeInHierarchy)
			{
				pCharacterDamageParticlePrefabList[i].ExcuteParticle(pLocationVec3, fZRotation, eColor, pCharacterStateMng);
					
				return;
			}
		}
		
		this.pCharacterDamageParticlePrefabList.Add(MBelvotecLibrary.HSingleton<HPrefabMng>.I.CreateOverlapPrefab(this.GetType().Name, E_H_RESOURCELOAD.E_4_GameScene, "3_Particle/SCharacterDamageParticlePrefab", -1f, string.Empty, string.Empty).GetComponent<SCharacterDamageParticlePrefab>());	
		this.pCharacterDamageParticlePrefabList[this.pCharacterDamageParticlePrefabList.Count - 1].ExcuteParticle(pLocationVec3, fZRotation, eColor, pCharacterStateMng);
	}

	void OnDestroy()
	{
		pCharacterDamageParticlePrefabList = null;
	}
}
