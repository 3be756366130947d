/*
 * Loads the 1_LogoScene scene at start whenever no 0_Mngs object exists.
 */
using UnityEngine;

using MBelvotecLibrary;

public class HGotoStart : MonoBehaviour { // 구별용 오브젝트.

	private void Start(){
		GameObject obj	= GameObject.Find("0_Mngs");
		if(obj == null){
			Application.LoadLevel("1_LogoScene");
		}
	}

}
