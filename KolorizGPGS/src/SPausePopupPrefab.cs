/*
 * Pause popup. On Start it stores the current Time.timeScale, sets it to 0, marks the game paused
 * and plays the opening animation. DisappearPausePopup plays the closing animations and waits for
 * them. It then hides the buttons, restores the stored time scale, clears the pause flag, leaves
 * SGamePauseState and destroys the popup.
 */
using UnityEngine;
using System.Collections;

public class SPausePopupPrefab : MBelvotecLibrary.HSingleton<SPausePopupPrefab>
{
	[HeaderAttribute("Developer Variables -- Animations --")]
	public GameObject pGameObject;
	public GameObject pResumeObject;
	public GameObject pRetryResumeObject;
	public GameObject pMenuObject;
	public GameObject pSettingObject;
	public Animation pBackAnimation;
	public Animation pResumeButtonAnimation;
	public Animation pRetryButtonAnimation;
	public Animation pMenuButtonAnimation;
	public Animation pSettingButtonAnimation;
	public bool bIsOpenedSuccessfully = false;
	public bool bIsClosing = false;
	/// <summary>
	/// Holds the time scale from before the pause, so closing restores that value instead of
	/// forcing 1.
	/// </summary>
	public float fTimeScale = 0f;

	void Start()
	{
		this.fTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused = true;

		SetPausePopup();
	}

	void SetPausePopup()
	{
		PlayPausePopup();
	}
	
	void PlayPausePopup()
	{
		StartCoroutine(CorPlayPausePopup());
	}

	IEnumerator CorPlayPausePopup()
	{
		// Waiting one frame means the opening animation starts on the frame after Start.
		yield return null;
		
		yield return StartCoroutine(MBelvotecLibrary.HSingleton<SAnimationExtension>.I.Play(this.pBackAnimation, "Back_Appearance", false));

		bIsOpenedSuccessfully = true;
	}

	public void DisappearPausePopup()
	{
		bIsClosing = true;
		// Stopping the opening coroutine first means bIsOpenedSuccessfully stays false if the
		// popup is closed mid-opening.
		StopAllCoroutines();
		StartCoroutine(CorDisappearPausePopup());
	}

	IEnumerator CorDisappearPausePopup()
	{
		// The five close animations start together and are not awaited one by one; only the back
		// animation's length sets the wait below.
		StartCoroutine(MBelvotecLibrary.HSingleton<SAnimationExtension>.I.Play(this.pBackAnimation, "Back_Disappear", false));
		StartCoroutine(MBelvotecLibrary.HSingleton<SAnimationExtension>.I.Play(this.pResumeButtonAnimation, "Button_AllDisappear", false));
		StartCoroutine(MBelvotecLibrary.HSingleton<SAnimationExtension>.I.Play(this.pRetryButtonAnimation, "Button_AllDisappear", false));
		StartCoroutine(MBelvotecLibrary.HSingleton<SAnimationExtension>.I.Play(this.pMenuButtonAnimation, "Button_AllDisappear", false));
		StartCoroutine(MBelvotecLibrary.HSingleton<SAnimationExtension>.I.Play(this.pSettingButtonAnimation, "Button_AllDisappear", false));

		// The wait is the Back_Disappear clip length plus 0.2 s, e.g. a 0.5 s clip gives 0.7 s.
		yield return StartCoroutine(MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.CorWaitForTargetTime((pBackAnimation.GetClip("Back_Disappear").length + 0.2f)));

		pResumeObject.SetActive(false);
		pRetryResumeObject.SetActive(false);
		pMenuObject.SetActive(false);
		pSettingObject.SetActive(false);

		Time.timeScale = this.fTimeScale;
		MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused = false;

		MBelvotecLibrary.MMultiplexSingletonScene<SGameStateMng>.I.SubState("SGamePauseState");
		MBelvotecLibrary.HSingleton<HPrefabMng>.I.DestroyPrefab(pGameObject);
	}

	void OnDestroy()
	{
		pGameObject = null;
		pBackAnimation = null;
		pResumeButtonAnimation = null;
		pRetryButtonAnimation = null;
		pMenuButtonAnimation = null;
		pResumeObject = null;
		pRetryResumeObject = null;
		pMenuObject = null;
	}
}
