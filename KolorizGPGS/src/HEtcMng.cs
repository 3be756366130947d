/*
 * Starts a background scene load by name, ignoring its progress.
 */
using UnityEngine;
using MBelvotecLibrary;

public class HEtcMng : HSingleton<HEtcMng>
{
	protected HEtcMng() { }

	public void LoadLevelAsync(string sLevelName)
	{
		Application.LoadLevelAsync(sLevelName);
	}
}
