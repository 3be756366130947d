/*
 * Runs a button's entrance: after a delay the base clip plays, then the line and icon clips
 * together, then a stationary clip. Only after that is the collider enabled, so the button cannot
 * be pressed earlier. Each wait is a clip's length, and the line-and-icon step waits on the line
 * clip's length alone.
 */
using UnityEngine;
using System.Collections;
using MBelvotecLibrary;

public class SButtonAppearanceCtrl : MonoBehaviour
{
	#region[Value]
	#region[Designer]
	[Header("Designer Variables")]
	public float					fStartDelay;
	public bool						bDoRealtimeAnimation;
	#endregion
	#region[Developer]
	[Header("Developer Variables")]
	public BoxCollider				pCollider;
	public Animation				pAllAnimation;
	public Animation				pBaseAnimation;
	public Animation				pLineAnimation;
	public Animation				pIconAnimation;
	#endregion
	#endregion
	#region[Function]
	void Start()
	{
		// WaitForSeconds follows Time.timeScale and would not finish at zero, so that case, or the
		// designer flag, takes the real-time path.
		if(Time.timeScale.Equals(0f) || bDoRealtimeAnimation)	StartCoroutine(CorStartIgnoreTimescale());
		else													StartCoroutine(CorStart());
	}

	IEnumerator CorStart()
	{
		yield return new WaitForSeconds(fStartDelay);

		pBaseAnimation.Play("Button_BaseAfter");
		yield return new WaitForSeconds(pBaseAnimation.GetClip("Button_BaseAfter").length);

		pLineAnimation.Play("Button_LineAppearance");
		pIconAnimation.Play("Button_IconAppearance");
		yield return new WaitForSeconds(pLineAnimation.GetClip("Button_LineAppearance").length);

		pAllAnimation.Play("Button_AllStationary");
		pCollider.enabled			=	true;
	}

	IEnumerator CorStartIgnoreTimescale()
	{
		yield return StartCoroutine(HSingleton<SGameSceneSingletonMng>.I.CorWaitForTargetTime(fStartDelay));

		// These Play coroutines run on this component and are not awaited; the separate real-time
		// wait for the clip length sets the pace.
		StartCoroutine(HSingleton<SAnimationExtension>.I.Play(pBaseAnimation, "Button_BaseAfter", false));
		yield return StartCoroutine(HSingleton<SGameSceneSingletonMng>.I.CorWaitForTargetTime(pBaseAnimation.GetClip("Button_BaseAfter").length));

		StartCoroutine(HSingleton<SAnimationExtension>.I.Play(pLineAnimation, "Button_LineAppearance", false));
		StartCoroutine(HSingleton<SAnimationExtension>.I.Play(pIconAnimation, "Button_IconAppearance", false));
		yield return StartCoroutine(HSingleton<SGameSceneSingletonMng>.I.CorWaitForTargetTime(pLineAnimation.GetClip("Button_LineAppearance").length));

		StartCoroutine(HSingleton<SAnimationExtension>.I.Play(pAllAnimation, "Button_AllStationary", false));
		pCollider.enabled			=	true;
	}

	void OnDestroy()
	{
		pCollider			=	null;
		pAllAnimation		=	null;
		pBaseAnimation		=	null;
		pLineAnimation		=	null;
		pIconAnimation		=	null;
	}
	#endregion
}
