/*
 * On release, asks SDialogMng to show the exit dialog.
 */
using UnityEngine;

using MBelvotecLibrary;

public class STitleExitBtn : MonoBehaviour {

	public void OnReleaseEvent() {
		HSingleton<SDialogMng>.I.ShowExitDialog();
	}
}
