using UnityEngine;

public class MAudioPlayMng : MBelvotecLibrary.MGameSoundMng<MAudioPlayMng>
{

#region Event Functions

#endregion
#region Common Function(s)
	public void PlayEffectSound(string sSoundName, bool bLoop = false)
	{
		Play(sSoundName, bLoop, false);
	}

	/// <summary>
	/// Background music always loops, and it passes true where effect sounds pass false, as the
	/// volume setters do.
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
#endregion // Function(s)
}
