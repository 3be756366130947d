/*
 * Button handler that asks the HEtcMng singleton to load, asynchronously, the scene named in
 * sLoadLevelName.
 */
using UnityEngine;

using MBelvotecLibrary;

public class SChangeSceneBtn : MonoBehaviour {

	public string sLoadLevelName;
	


	public void OnReleaseEvent() {
		HSingleton<HEtcMng>.I.LoadLevelAsync(sLoadLevelName);	
	}



	private void OnDestroy() {
		this.sLoadLevelName	= null;
	}
}
