/*
 * Most play and volume calls forward to the base class's Play or SetVolume, whose last flag is
 * true for music and false for effects. Music fades run as a coroutine, one at a time, held in
 * pVolumeFade.
 */
using UnityEngine;
using System.Collections;

public class SAudioControlMng : MBelvotecLibrary.MGameSoundMng<SAudioControlMng>
{

#region Event Functions

#endregion
#region Common Function(s)
	public void PlayEffectSound(string sSoundName, bool bLoop = false)
	{
		Play(sSoundName, bLoop, false);
	}

	/// <summary>
	/// This overload always loops. The two-argument overload lets the caller choose.
	/// </summary>
	public void PlayBGM(string sSoundName)
	{
		Play(sSoundName, true, true);
	}

	public void SetEffectVolume(float fValue)
	{
		SetVolume(fValue, false);
	}

	public void SetBGMVolume(float fValue)
	{
		SetVolume(fValue, true);
	}

	public void PlayFX(string sSoundName, bool bLoop = false)
	{
		PlayEffectSound(sSoundName, bLoop);
	}

	public void PlayBGM(string sSoundName, bool bLoop)
	{
		Play(sSoundName, bLoop, true);
	}

	public void SetFXVolume(float fValue)
	{
		SetEffectVolume(fValue);
	}

	/// <summary>
	/// Music volume from fFrom to fTo over fTime seconds of scaled time; a new fade replaces the
	/// running one.
	/// </summary>
	public void LerpBGMVolume(float fFrom, float fTo, float fTime)
	{
		StartVolumeFade(CorLerpBGMVolume(fFrom, fTo, fTime, false));
	}

	/// <summary>
	/// The same over real time, so it runs while the game is paused.
	/// </summary>
	public void LerpRealTimeBGMVolume(float fFrom, float fTo, float fTime)
	{
		StartVolumeFade(CorLerpBGMVolume(fFrom, fTo, fTime, true));
	}

	public void SetBGMSpeed(float fSpeed)
	{
		Bgm_Audio.pitch = fSpeed;
	}

	public void PauseBGM()
	{
		Bgm_Audio.Pause();
	}

	public void ResumeBGM()
	{
		Bgm_Audio.UnPause();
	}
#endregion // Function(s)

#region Private Function(s)
	private IEnumerator pVolumeFade;

	/// <summary>
	/// Stopping the running fade first keeps two coroutines from writing the music volume on the
	/// same frames.
	/// </summary>
	private void StartVolumeFade(IEnumerator pFade)
	{
		if (pVolumeFade != null)
			StopCoroutine(pVolumeFade);
		pVolumeFade = pFade;
		StartCoroutine(pVolumeFade);
	}

	private IEnumerator CorLerpBGMVolume(float fFrom, float fTo, float fTime, bool bRealTime)
	{
		float fElapsed = 0f;
		// The volume jumps to fFrom at once. If fTime is zero or less, the loop never runs and the
		// volume stays at fFrom.
		SetBGMVolume(fFrom);
		while (fElapsed < fTime)
		{
			yield return null;
			fElapsed += bRealTime ? RealTime.deltaTime : Time.deltaTime;
			// InverseLerp clamps to 0..1, so the last frame lands exactly on fTo. For example,
			// fFrom 1, fTo 0, fTime 2 and 1 second elapsed give 0.5.
			SetBGMVolume(Mathf.Lerp(fFrom, fTo, Mathf.InverseLerp(0f, fTime, fElapsed)));
		}
	}
#endregion // Private Function(s)
}
