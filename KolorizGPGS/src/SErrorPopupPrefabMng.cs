/*
 * Drives an error or notice popup from its spawn to its close. Awake moves the listed objects onto
 * the PopupOffset layer. Start flags the title scene as having a popup open and plays the open
 * sequence, and only the end of that sequence enables the OK collider. Pressing OK disables the
 * collider again, and eType then picks the outcome. E_ERROR fades the screen and music out and
 * loads the title scene. E_NOTICE fades the popup back out, clears the title flag and destroys the
 * popup.
 */
using UnityEngine;
using System.Collections;

using MBelvotecLibrary;

public class SErrorPopupPrefabMng : HSingleton<SErrorPopupPrefabMng> {

	[Header("Tween")]
	public TweenAlpha 		pFadeTAlpha;
	public TweenAlpha		pBackTAlpha;
	public TweenAlpha		pTitleTAlpha;
	public TweenAlpha		pCursorTAlpha;
	public TweenAlpha		pLineTAlpha;
	public TweenAlpha		pTextTAlpha;
	public TweenAlpha 		pOkTAlpha;
	public TweenAlpha		pFadeCloseTAlpha;

	[Header("Animation")]
	public Animation		pBackAnimation;
	public Animation		pUnderLineAnimation;
	public Animation		pTitleAnimation;
	public Animation		pCursorAnimation;

	[Header("ETC")]
	public E_S_ERROR_TYPE	eType;
	public GameObject[] 	pGameObjectArray;
	public BoxCollider	 	pOkCol;
	public UILabel			pLabel;



	private void Awake() {
		// Requires an active PopupOffset object in the scene, since Find returning null would make
		// the layer read throw.
		int layer	= GameObject.Find("PopupOffset").layer;
		for(int i=0; i<this.pGameObjectArray.Length; i++) {
			this.pGameObjectArray[i].layer	= layer;	
		}
	}



	private void Start() {
		if(Application.loadedLevelName.Equals("2_TitleScene")) {
			MMultiplexSingletonScene<STitleSceneMng>.I.bIsPopupOnTitle	= true;
		}

		StartCoroutine(this.OpenErrorPopupPrefab());
	}



	private IEnumerator OpenErrorPopupPrefab() {
		yield return null;

		this.pFadeTAlpha.PlayForward();
		// Steps are staggered: fade, back, underline, text, OK, then title and cursor, about 1.85
		// seconds in all.
		yield return new WaitForSeconds(0.4f);

		this.pBackAnimation.Play();
		yield return new WaitForSeconds(0.4f);

		this.pUnderLineAnimation.Play();
		yield return new WaitForSeconds(0.35f);

		this.pTitleTAlpha.PlayForward();
		this.pCursorTAlpha.PlayForward();
		this.pTextTAlpha.PlayForward();
		yield return new WaitForSeconds(0.3f);

		this.pOkTAlpha.PlayForward();
		yield return new WaitForSeconds(0.1f);

		this.pTitleAnimation.Play();
		this.pCursorAnimation.Play();
		yield return new WaitForSeconds(0.3f);

		// OK becomes pressable only once every step of the open sequence has played.
		this.pOkCol.enabled	= true;
	}



	public void OnOkReleaseEvent() {
		// Disabling the collider first stops a second press from starting a second close
		// coroutine.
		this.pOkCol.enabled								= false;

		switch(this.eType) {
			case E_S_ERROR_TYPE.E_ERROR:
				StartCoroutine(this.CorOnOkReleaseEvent());
				break;
			case E_S_ERROR_TYPE.E_NOTICE:
				StartCoroutine(this.CorOnCancelReleaseEvent());
				break;
		}
	}



	private IEnumerator CorOnOkReleaseEvent() {
		pFadeCloseTAlpha.PlayForward();
		HSingleton<SAudioControlMng>.I.LerpBGMVolume(1.0f, 0.0f, 0.7f);

		// The wait matches the 0.7 s music fade, so the title scene load starts once the volume
		// has reached zero.
		yield return new WaitForSeconds(0.7f);
		HSingleton<HEtcMng>.I.LoadLevelAsync("2_TitleScene");
	}



	private IEnumerator CorOnCancelReleaseEvent() {
		yield return null;
		
		this.pFadeTAlpha.PlayReverse();
		this.pBackTAlpha.PlayReverse();
		this.pTitleTAlpha.PlayReverse();
		this.pLineTAlpha.PlayReverse();
		this.pCursorTAlpha.PlayReverse();
		this.pTextTAlpha.PlayReverse();
		this.pOkTAlpha.PlayReverse();

		yield return new WaitForSeconds(0.65f);

		// The flag is cleared only on the title scene, mirroring Start; STitleMenuSlideCtrl
		// ignores swipes and Escape while it is set.
		if(Application.loadedLevelName.Equals("2_TitleScene")) {
			MMultiplexSingletonScene<STitleSceneMng>.I.bIsPopupOnTitle	= false;
		}
		Destroy(this.gameObject);
	}



	private void OnDestroy() {
		this.pFadeTAlpha		= null;
		this.pBackTAlpha		= null;
		this.pTitleTAlpha		= null;
		this.pCursorTAlpha		= null;
		this.pLineTAlpha		= null;
		this.pTextTAlpha		= null;
		this.pOkTAlpha			= null;
		this.pBackAnimation		= null;
		this.pUnderLineAnimation= null;
		this.pTitleAnimation	= null;
		this.pCursorAnimation	= null;
		this.pOkCol				= null;
		this.pLabel				= null;
	}

}
