/*
 * Resume button: it turns off its collider so repeat presses do nothing, then closes the popup.
 */
using UnityEngine;

public class SPauseResumeButton : MonoBehaviour
{
	public SPausePopupPrefab pPopup;
	public BoxCollider pCollider;
	
	public void OnReleaseEvent()
	{
		pCollider.enabled = false;

		this.pPopup.DisappearPausePopup();
	}

	void OnDestroy()
	{
		pCollider = null;
		pPopup = null;
	}
}
