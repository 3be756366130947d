using UnityEngine;
using MBelvotecLibrary;

/// <summary>
/// The game's preferences: each int is kept in PlayerPrefs as the text DSecurityMng's AES gives.
/// </summary>
public class SSecurityPrefsMng : DSecurityMng<SSecurityPrefsMng>
{
	protected SSecurityPrefsMng() { }

	void Awake()
	{
		Initialize("SecurityPrefsKey", "SecurityPrefsIV0");
	}

	/// <summary>
	/// A key never stored gives nDefault.
	/// </summary>
	public static int GetInt(string sKey, int nDefault = -1)
	{
		if (!PlayerPrefs.HasKey(sKey))
			return nDefault;
		return int.Parse(I.Decrypt(PlayerPrefs.GetString(sKey)));
	}

	public static void SetInt(string sKey, int nValue)
	{
		PlayerPrefs.SetString(sKey, I.Encrypt(nValue.ToString()));
	}
}
