/*
 * Plays one character death effect. ExcuteDieParticle puts it on the character, tints it with the
 * character's color at full alpha and activates it. A coroutine deactivates it three seconds later
 * so SCharacterDieParticlePrefabMng can reuse it.
 */
using UnityEngine;
using System.Collections;

public class SCharacterDieParticlePrefab : MonoBehaviour
{
	[HeaderAttribute("Developer Variables")]
	public GameObject pGameObject;
	public Transform pTransform;
	public Renderer pRenderer;
	public int nSortingOrder;
	public Color pColor;

	public void ExcuteDieParticle(SCharacterStateMng pCharacterStateMng)
	{
		this.pTransform.localPosition = pCharacterStateMng.pTransform.localPosition;
		this.pRenderer.sortingOrder = nSortingOrder;
		this.pColor.r = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)pCharacterStateMng.eCharacterColor].x / 255f;
		this.pColor.g = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)pCharacterStateMng.eCharacterColor].y / 255f;
		this.pColor.b = MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)pCharacterStateMng.eCharacterColor].z / 255f;
		this.pColor.a = 1f;
		this.pRenderer.material.SetColor("_TintColor", pColor);
		pGameObject.SetActive(true);

		StartCoroutine(CorExcuteDieParticle(pCharacterStateMng));
	}

	IEnumerator CorExcuteDieParticle(SCharacterStateMng pCharacterStateMng)
	{
		// WaitForSeconds uses scaled time, so a Time.timeScale of 0 holds the effect on until time
		// runs again.
		yield return new WaitForSeconds(3f);
		pGameObject.SetActive(false);

	}

	void OnDestroy()
	{
		pGameObject = null;
		pTransform = null;
		pRenderer = null;
	}
}
