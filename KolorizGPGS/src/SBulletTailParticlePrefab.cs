/*
 * Drives an attached trail effect under a sprite. ExcuteParticle moves it to layer 0, places it
 * half the sprite's height below the origin, tints every renderer and enables each emitter, and
 * StopParticle disables them. Neither method changes pGameObject's active state, and no timer
 * stops the effect.
 */
using UnityEngine;

public class SBulletTailParticlePrefab : MonoBehaviour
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

	public void ExcuteParticle(UISprite pAmendSprite, Vector3 pRotationVec3, E_S_GAME_OBJECT_COLOR_KIND eColor)
	{
		// Layer 0 is the target; the child objects are only reassigned when the root was on
		// another layer.
		if(!pGameObject.layer.Equals(0))
		{
			pGameObject.layer = 0;
			
			for(int i = 0; i < pParticleObjectArray.Length; i++)
			{
				pParticleObjectArray[i].layer = 0;
			}
		}
		
		// A sprite 40 units tall gives a local position of (0, -20, 0).
		this.pTransform.localPosition = pAmendSprite.height * 0.5f * Vector3.down;
		this.pTransform.localEulerAngles = pRotationVec3;

		for(int i = 0; i < pRendererArray.Length; i++)
		{
			pRendererArray[i].sortingOrder = nSortingOrder;
			pColor.r = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eColor].x / 255f;
			pColor.g = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eColor].y / 255f;
			pColor.b = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eColor].z / 255f;
			pColor.a = this.fAlphaAmend / 255f;
			pRendererArray[i].material.SetColor("_TintColor", pColor);
		}

		for(int i = 0; i < pParticleObjectArray.Length; i++)
		{
			pParticleObjectArray[i].SetActive(true);
			pEmitterArray[i].enabled = true;
		}
	}
	
	public void StopParticle()
	{
		for(int i = 0; i < pParticleObjectArray.Length; i++)
		{
			pEmitterArray[i].enabled = false;
			pParticleObjectArray[i].SetActive(false);
		}
	}

	void OnDestroy()
	{
		pTransform = null;
		pParticleObjectArray = null;
		pEmitterArray = null;
		pRendererArray = null;
	}
}
