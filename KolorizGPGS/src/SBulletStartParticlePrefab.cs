/*
 * Plays one pooled bullet start effect. ExcuteParticle activates, places, tints and enables it,
 * and a coroutine stops it after 0.95 seconds, leaving it inactive so SBulletStartParticleMng can
 * hand it out again.
 */
using UnityEngine;
using System.Collections;

public class SBulletStartParticlePrefab : MonoBehaviour
{
	[HeaderAttribute("Developer Variables")]
	public GameObject pGameObject;
	public Transform pTransform;
	public GameObject[] pParticleObjectArray;
	public ParticleEmitter[] pEmitterArray;
	public Renderer[] pRendererArray;
	public int nSortingOrder;
	public Color pColor;
	public float fAlphaAmend;

	public void ExcuteParticle(Vector3 pPositionVec3, Vector3 pRotationVec3, E_S_GAME_OBJECT_COLOR_KIND eColor)
	{
		pGameObject.SetActive(true);
		
		// Only a non-zero layer is rewritten to 8, on the root and on each particle object; layer
		// 0 is left as it is.
		if(!pGameObject.layer.Equals(0))
		{
			pGameObject.layer = 8;
			
			for(int i = 0; i < pParticleObjectArray.Length; i++)
			{
				pParticleObjectArray[i].layer = 8;
			}
		}

		this.pTransform.localPosition = pPositionVec3;
		this.pTransform.localEulerAngles = pRotationVec3;

		for(int i = 0; i < pRendererArray.Length; i++)
		{
			pRendererArray[i].sortingOrder = nSortingOrder;
			// Dividing by 255 maps table entries of 0–255 onto Unity's 0–1 color range, e.g. (255,
			// 128, 0) gives (1, about 0.5, 0); fAlphaAmend is scaled the same way.
			pColor.r = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eColor].x / 255f;
			pColor.g = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eColor].y / 255f;
			pColor.b = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eColor].z / 255f;
			pColor.a = this.fAlphaAmend / 255f;
			pRendererArray[i].material.SetColor("_TintColor", pColor);
		}

		for(int i = 0; i < pParticleObjectArray.Length; i++)
		{
			pParticleObjectArray[i].SetActive(true);
			// pEmitterArray is indexed by the particle object count, so it needs at least that
			// many entries, paired by index.
			pEmitterArray[i].enabled = true;
		}

		StartCoroutine(CorCheckExcutionTime());
	}

	IEnumerator CorCheckExcutionTime()
	{
		// WaitForSeconds counts scaled time, so while Time.timeScale is 0 the effect stays on.
		yield return new WaitForSeconds(0.95f);

		this.StopParticle();
	}
	
	public void StopParticle()
	{
		for(int i = 0; i < pParticleObjectArray.Length; i++)
		{
			pEmitterArray[i].enabled = false;
			pParticleObjectArray[i].SetActive(false);
		}

		pGameObject.SetActive(false);
	}
	
	void OnDestroy()
	{
		pTransform = null;
		pParticleObjectArray = null;
		pEmitterArray = null;
		pRendererArray = null;
	}
}
