/*
 * Button handler that moves the title menu selection down one item.
 */
using UnityEngine;

public class STitleCursorDownBtn : MonoBehaviour {

	public STitleMenuSlideCtrl pMainCtrl;
	
	public void OnReleaseEvent() {
		pMainCtrl.CurserDown();
	}
	
}
