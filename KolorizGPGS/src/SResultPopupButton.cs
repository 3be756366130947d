using UnityEngine;

/// <summary>
/// A button of the result popup. Its collider turns on once the button has appeared; a release
/// turns it off again, so a second release does nothing, and revives or exits through the popup.
/// </summary>
public class SResultPopupButton : MonoBehaviour
{
	public SResultPopupPrefab pPopup;
	public BoxCollider pCollider;
	public bool bIsReviveButton;

	public void OnReleaseEvent()
	{
		pCollider.enabled = false;

		if (bIsReviveButton)	pPopup.OnReviveReleaseEvent();
		else					pPopup.OnExitReleaseEvent();
	}

	void OnDestroy()
	{
		pCollider = null;
		pPopup = null;
	}
}
