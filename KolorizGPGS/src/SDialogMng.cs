using UnityEngine;
using MBelvotecLibrary;

/// <summary>
/// The engine has no dialog of its own, and the phone's confirm dialog is a device service that is
/// left out, so leaving the game quits at once.
/// </summary>
public class SDialogMng : HSingleton<SDialogMng>
{
	protected SDialogMng() { }

	public void ShowExitDialog()
	{
		Application.Quit();
	}
}
