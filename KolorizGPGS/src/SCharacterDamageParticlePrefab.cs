/*
 * Runs one damage effect. The effect is placed on the character, turned toward the hit location,
 * tinted and enabled. A coroutine then counts unpaused game time up to fPlayTime and deactivates
 * the effect, which frees it for SCharacterDamageParticleMng. The two ExcuteParticle overloads
 * differ only in the character state type they read the position from.
 */
using UnityEngine;
using System.Collections;

public class SCharacterDamageParticlePrefab : MonoBehaviour
{
	[HeaderAttribute("Developer Variables")]
	public GameObject pGameObject;
	public Transform pTransform;
	public ParticleEmitter pParticleEmitter;
	public Renderer pRenderer;
	public Color pColor;
	public float fAlphaAmend = 0f;
	public float fPlayTime;
	public float fTime;
	public int nSortingOrder;
	
	public void ExcuteParticle(Vector3 pLocation, float fZRotation, E_S_GAME_OBJECT_COLOR_KIND eColor, SCharacterStateMng pCharacterStateMng)
	{
		this.pTransform.localPosition = pCharacterStateMng.pTransform.localPosition;
		// The Z angle comes from GetZRotation between the character's local position and
		// pLocation.
		this.pTransform.localEulerAngles = Vector3.forward * MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.GetZRotation(pCharacterStateMng.pTransform.localPosition, pLocation);
		this.pColor.r = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eColor].x / 255f;
		this.pColor.g = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eColor].y / 255f;
		this.pColor.b = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eColor].z / 255f;
		this.pColor.a = fAlphaAmend / 255f;
		this.pRenderer.material.SetColor("_TintColor", pColor);
		this.pRenderer.sortingOrder = nSortingOrder;
		this.pGameObject.SetActive(true);
		this.pParticleEmitter.enabled = true;

		StartCoroutine(this.CorExcuteParticle());
	}
	
	public void ExcuteParticle(Vector3 pLocation, float fZRotation, E_S_GAME_OBJECT_COLOR_KIND eColor, SMultiCharacterStateMng pCharacterStateMng)
	{
		this.pTransform.localPosition = pCharacterStateMng.pTransform.localPosition;
		this.pTransform.localEulerAngles = Vector3.forward * MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.GetZRotation(pCharacterStateMng.pTransform.localPosition, pLocation);
		this.pColor.r = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eColor].x / 255f;
		this.pColor.g = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eColor].y / 255f;
		this.pColor.b = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eColor].z / 255f;
		this.pColor.a = fAlphaAmend / 255f;
		this.pRenderer.material.SetColor("_TintColor", pColor);
		this.pRenderer.sortingOrder = nSortingOrder;
		this.pGameObject.SetActive(true);
		this.pParticleEmitter.enabled = true;

		StartCoroutine(this.CorExcuteParticle());
	}
	
	IEnumerator CorExcuteParticle()
	{
		// fTime restarts at zero on each run, since pooled instances are reused.
		this.fTime = 0f;
		while(true)
		{
			yield return null;
			// While the game is paused the timer does not advance, so the effect stays on for the
			// whole pause.
			if(MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused)
			{
				continue;
			}
			// The check comes before the add, so the loop ends on the first unpaused frame after
			// fTime reaches fPlayTime. For example, an fPlayTime of 0.5 at about 0.0167 s a frame
			// ends after roughly 31 unpaused frames, and an fPlayTime of 0 or less ends on the
			// first one.
			if(fTime >= fPlayTime)
			{
				break;
			}
			fTime += Time.deltaTime;
		}

		this.pParticleEmitter.enabled = false;
		this.pGameObject.SetActive(false);
	}

	void OnDestroy()
	{
		pGameObject = null;
		pParticleEmitter = null;
		pTransform = null;
		pRenderer = null;
	}
}
