/*
 * Fades a full-screen sprite's alpha over time and toggles a box collider at the start and end of
 * each fade, so input can be blocked while the screen changes. FadeIn and FadeOut each start a
 * coroutine that steps alpha from a start value to an end value. The two combined methods chain
 * three steps: a fade-out, a hold timed by the scene singleton's real-time wait, and a fade-in.
 * The staged variant also holds SCharacterStateMng's bRelayCheck flag for that whole sequence.
 */
using UnityEngine;
using MBelvotecLibrary;
using System.Collections;

public class SFadePrefabMng : HSingleton<SFadePrefabMng> 
{
	/// <summary>
	/// The image.
	/// </summary>
	public UISprite pUISprite;                // The black texture.           
	/// <summary>
	/// The collider.
	/// </summary>
	public BoxCollider pBoxCollider;         // The collider that takes no input            
	/// <summary>
	/// Fades the in.
	/// </summary>
	public void FadeIn(float fExcutionTime, bool bEnterCol, bool bEndCol, float fFrom = 1, float fTo = 0)
	{
		StartCoroutine(CorFadeIn(fExcutionTime, bEnterCol, bEndCol, fFrom, fTo));
	}
	
	/// <summary>
	/// Cors the fade in.
	/// </summary>
	/// <returns>The fade in.</returns>
	private IEnumerator CorFadeIn(float fExcutionTime, bool bEnterCol, bool bEndCol, float fFrom = 1, float fTo = 0)          // Fade image to transparent.
	{
		float fTime = 0.0f;
		
		// The collider state is applied before the first yield, so blocking or unblocking input
		// takes effect in the same frame as the call.
		pBoxCollider.enabled = bEnterCol;
		
		while(true)
		{
			// Yielding before the time check means a zero or negative duration breaks on the first
			// resumed frame without ever touching alpha; only the collider flags change.
			yield return null;
			if(fTime >= fExcutionTime)
				break;
			
			// When Time.timeScale is 0, Time.deltaTime is 0 as well, so unscaled
			// RealTime.deltaTime is used to let the fade still finish during a pause.
			fTime += Time.timeScale.Equals(0) ? RealTime.deltaTime : Time.deltaTime;
			
			// InverseLerp clamps to 0..1, so the frame where fTime passes the duration lands
			// exactly on fTo. For example, with a duration of 0.5, an fTime of 0.25 and a 1→0
			// fade, alpha is 0.5.
			pUISprite.alpha = Mathf.Lerp(fFrom, fTo, Mathf.InverseLerp(0.0f, fExcutionTime, fTime));
		}
		
		// Applied only after the loop exits, which is one frame after alpha reaches its end value.
		pBoxCollider.enabled = bEndCol;
	}
	
	/// <summary>
	/// Fades the out.
	/// </summary>
	public void FadeOut(float fExcutionTime, bool bEnterCol, bool bEndCol, float fFrom = 0, float fTo = 1)
	{
		StartCoroutine(CorFadeOut(fExcutionTime, bEnterCol, bEndCol, fFrom, fTo));
	}
	
	/// <summary>
	/// Cors the fade out.
	/// </summary>
	/// <returns>The fade out.</returns>
	private IEnumerator CorFadeOut(float fExcutionTime, bool bEnterCol, bool bEndCol, float fFrom = 0, float fTo = 1)		// Fade image to opaque.
	{
		float fTime = 0.0f;

		pBoxCollider.enabled = bEnterCol;

		while(true)
		{
			yield return null;
			if(fTime >= fExcutionTime)
				break;
			
			fTime += Time.timeScale.Equals(0) ? RealTime.deltaTime : Time.deltaTime;
			
			pUISprite.alpha = Mathf.Lerp(fFrom, fTo, Mathf.InverseLerp(0.0f, fExcutionTime, fTime));
		}
		
		pBoxCollider.enabled = bEndCol;
	}
	
	public void FadeOutAndInStage(float fFadeStayTime, float fFadeOutTime, float fFadeInTime, bool bOutEnterCol, bool bOutEndCol, bool bInEnterCol, bool bInEndCol, float fOutFrom, float fOutTo, float fInFrom, float fInTo)
	{
		StartCoroutine(CorFadeOutAndInStage(fFadeStayTime, fFadeOutTime, fFadeInTime, bOutEnterCol, bOutEndCol, bInEnterCol, bInEndCol, fOutFrom, fOutTo, fInFrom, fInTo));
	}
	
	private IEnumerator CorFadeOutAndInStage(float fFadeStayTime, float fFadeOutTime, float fFadeInTime, bool bOutEnterCol, bool bOutEndCol, bool bInEnterCol, bool bInEndCol, float fOutFrom, float fOutTo, float fInFrom, float fInTo)
	{
		// Raised before the fade-out and cleared only after the fade-in completes, so the flag
		// covers the whole out–hold–in sequence.
		SCharacterStateMng.I.bRelayCheck = true;	// 입력처리 않음
		
		// Yielding on a nested StartCoroutine waits for it to finish, so fade-out, hold and
		// fade-in run strictly one after another.
		yield return StartCoroutine(CorFadeOut(fFadeOutTime, bOutEnterCol, bOutEndCol, fOutFrom, fOutTo));
		// The hold runs as a coroutine on the scene singleton and counts unscaled time, so it
		// still elapses when timeScale is 0.
		yield return StartCoroutine(SGameSceneSingletonMng.I.CorWaitForTargetTime(fFadeStayTime));
		yield return StartCoroutine(CorFadeIn(fFadeInTime, bInEnterCol, bInEndCol, fInFrom, fInTo));
		
		SCharacterStateMng.I.bRelayCheck = false;	// 입력처리 않음 푼다.
	}
	
	public void FadeOutAndIn(float fFadeStayTime, float fFadeOutTime, float fFadeInTime, bool bOutEnterCol, bool bOutEndCol, bool bInEnterCol, bool bInEndCol, float fOutFrom, float fOutTo, float fInFrom, float fInTo)
	{
		StartCoroutine(CorFadeOutAndIn(fFadeStayTime, fFadeOutTime, fFadeInTime, bOutEnterCol, bOutEndCol, bInEnterCol, bInEndCol, fOutFrom, fOutTo, fInFrom, fInTo));
	}
	
	private IEnumerator CorFadeOutAndIn(float fFadeStayTime, float fFadeOutTime, float fFadeInTime, bool bOutEnterCol, bool bOutEndCol, bool bInEnterCol, bool bInEndCol, float fOutFrom, float fOutTo, float fInFrom, float fInTo)
	{
		// This is the same out–hold–in chain as the staged version, but it leaves bRelayCheck
		// untouched.
		yield return StartCoroutine(CorFadeOut(fFadeOutTime, bOutEnterCol, bOutEndCol, fOutFrom, fOutTo));
		yield return StartCoroutine(SGameSceneSingletonMng.I.CorWaitForTargetTime(fFadeStayTime));
		yield return StartCoroutine(CorFadeIn(fFadeInTime, bInEnterCol, bInEndCol, fInFrom, fInTo));
	}
	// 레퍼런스 검사 실시
	void OnDestroy()
	{
		pUISprite = null;
		pBoxCollider = null;
	}
}
