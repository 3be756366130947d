/*
 * Button handler that moves the title menu selection up one item.
 */
using UnityEngine;

public class STitleCursorUpBtn : MonoBehaviour {

	public STitleMenuSlideCtrl pMainCtrl;
	
	public void OnReleaseEvent() {
		pMainCtrl.CurserUp();
	}

}
