/*
 * Plays the character color-change effect on a fixed set of particle objects. The three
 * ExcuteParticle variants do the same steps and differ only in where the character color comes
 * from: the SCharacterStateMng scene singleton, a passed SCharacterStateMng, or the
 * SMultiCharacterStateMng scene singleton. Each resets the parent to its local origin and builds
 * one tint. For every element it then sets the sorting order, tint and scale, activates the
 * element and restarts its curve animation. Nothing here deactivates the objects.
 */
using UnityEngine;

public class SCharacterChangeParticlePrefabMng : MBelvotecLibrary.HSingleton<SCharacterChangeParticlePrefabMng>
{
	[HeaderAttribute("Developer Variables")]
	public GameObject pParentObject;
	/// <summary>
	/// pRenderer, nSortingOrder, pParticleTransform, pScaleVec3 and pCurveAnimation are parallel to
	/// this array: index i of each belongs to the same part, and each must be at least as long.
	/// </summary>
	public GameObject[] pParticleGameObject;
	public Transform pFollowTransform;
	public Transform pParentTransform;
	public Transform[] pParticleTransform;
	public NcCurveAnimation[] pCurveAnimation;
	public Renderer[] pRenderer;
	public Vector3[] pScaleVec3;
	public float fAlphaAmend = 0f;
	public int[] nSortingOrder;
	public Color pColor;

	public void ExcuteParticle()
	{
		// Quality values at or above E_3_VERY_HIGH skip the effect.
		if(MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.eGameQuality >= E_S_GAME_QUALITY.E_3_VERY_HIGH)
		{
			return;
		}
		
		pParentTransform.localPosition = Vector3.zero;
		// The color table entry for the character's color is divided by 255 into Unity's 0–1
		// range; an fAlphaAmend of 255 gives alpha 1 and 0 gives alpha 0.
		pColor.r = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)MBelvotecLibrary.MMultiplexSingletonScene<SCharacterStateMng>.I.eCharacterColor].x / 255f;
		pColor.g = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)MBelvotecLibrary.MMultiplexSingletonScene<SCharacterStateMng>.I.eCharacterColor].y / 255f;
		pColor.b = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)MBelvotecLibrary.MMultiplexSingletonScene<SCharacterStateMng>.I.eCharacterColor].z / 255f;
		pColor.a = this.fAlphaAmend / 255f;
		
		for(int i = 0; i < pParticleGameObject.Length; i++)
		{
			pRenderer[i].sortingOrder = nSortingOrder[i];
			pRenderer[i].material.SetColor("_TintColor", pColor);
			// Scale is reset from pScaleVec3 on every run, before the object is activated and its
			// curve animation reset.
			pParticleTransform[i].localScale = pScaleVec3[i];
			
			pParticleGameObject[i].SetActive(true);
			pCurveAnimation[i].ResetAnimation();
		}

	}

	/// <summary>
	/// Same steps as the parameterless version, but the color is read from the given character
	/// instead of the scene singleton.
	/// </summary>
	public void ExcuteParticle(SCharacterStateMng pCharacterStateMng)
	{
		if(MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.eGameQuality >= E_S_GAME_QUALITY.E_3_VERY_HIGH)
		{
			return;
		}
		
		pParentTransform.localPosition = Vector3.zero;
		pColor.r = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)pCharacterStateMng.eCharacterColor].x / 255f;
		pColor.g = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)pCharacterStateMng.eCharacterColor].y / 255f;
		pColor.b = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)pCharacterStateMng.eCharacterColor].z / 255f;
		pColor.a = this.fAlphaAmend / 255f;
		
		for(int i = 0; i < pParticleGameObject.Length; i++)
		{
			pRenderer[i].sortingOrder = nSortingOrder[i];
			pRenderer[i].material.SetColor("_TintColor", pColor);
			pParticleTransform[i].localScale = pScaleVec3[i];
		
			pParticleGameObject[i].SetActive(true);
			pCurveAnimation[i].ResetAnimation();
		}
	}

	/// <summary>
	/// For the multi-character state: the color comes from the SMultiCharacterStateMng scene
	/// singleton.
	/// </summary>
	public void ExcuteParticleOnMulti()
	{
		if(MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.eGameQuality >= E_S_GAME_QUALITY.E_3_VERY_HIGH)
		{
			return;
		}
		
		pParentTransform.localPosition = Vector3.zero;
		pColor.r = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)MBelvotecLibrary.MMultiplexSingletonScene<SMultiCharacterStateMng>.I.eCharacterColor].x / 255f;
		pColor.g = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)MBelvotecLibrary.MMultiplexSingletonScene<SMultiCharacterStateMng>.I.eCharacterColor].y / 255f;
		pColor.b = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)MBelvotecLibrary.MMultiplexSingletonScene<SMultiCharacterStateMng>.I.eCharacterColor].z / 255f;
		pColor.a = this.fAlphaAmend / 255f;
		
		for(int i = 0; i < pParticleGameObject.Length; i++)
		{
			pRenderer[i].sortingOrder = nSortingOrder[i];
			pRenderer[i].material.SetColor("_TintColor", pColor);
			pParticleTransform[i].localScale = pScaleVec3[i];
			
			pParticleGameObject[i].SetActive(true);
			pCurveAnimation[i].ResetAnimation();
		}

	}

	void OnDestroy()
	{
		pParentObject = null;
		pParticleGameObject = null;
		pFollowTransform = null;
		pParentTransform = null;
		pParticleTransform = null;
		pCurveAnimation = null;
		pRenderer = null;
	}
}
