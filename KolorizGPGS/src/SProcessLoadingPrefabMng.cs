/*
 * Shows a loading overlay whose label is a settable string followed by a cycling run of dots, and
 * fades it out on request. Awake moves the listed objects onto the PopupOffset layer and starts
 * the label loop. DestroyLoadingPrefab stops that loop, reverses the three fades and, after 0.7 s,
 * passes the object to HPrefabMng for destruction.
 */
using UnityEngine;
using System.Collections;

using MBelvotecLibrary;

public class SProcessLoadingPrefabMng : HSingleton<SProcessLoadingPrefabMng> {

	public string			sLoadingStr;
	public GameObject[] 	pGameObjectArray;
	public UILabel			pLoadingLabel;
	public Transform		pTransform;
	public TweenAlpha		pBackTAlpha;
	public TweenAlpha		pIconTAlpha;
	public TweenRotation	pIconTRotation;
	public TweenAlpha		pLabelTAlpha;



	void Awake() {
		int layer	= GameObject.Find("PopupOffset").layer;
		for(int i=0; i<this.pGameObjectArray.Length; i++) {
			this.pGameObjectArray[i].layer	= layer;	
		}

		StartCoroutine(CorLabelUpdate());
	}



	private IEnumerator CorLabelUpdate(){
		int count	= 0;
		while(true){
			if(count >= 4) {
				count					= 0;
				this.pLoadingLabel.text	= this.sLoadingStr;
			}

			yield return new WaitForSeconds(0.3f);
			// The text is rebuilt from sLoadingStr on every pass, so it shows zero to three dots
			// for 0.3 s each, and a SetLoadingString change appears on the next pass.
			this.pLoadingLabel.text			 = this.sLoadingStr;

			for(int i=0; i<count; i++){
				this.pLoadingLabel.text	+= ".";
			}
			count++;
		}
	}



	// Transition.
	public void DestroyLoadingPrefab() {
		this.StopAllCoroutines();

		StartCoroutine(CorDestroyLoadingPrefab());
	}



	private IEnumerator CorDestroyLoadingPrefab() {
		this.pBackTAlpha.PlayReverse();
		this.pIconTAlpha.PlayReverse();
		this.pLabelTAlpha.PlayReverse();
		
		yield return new WaitForSeconds(0.7f);
		HSingleton<HPrefabMng>.I.DestroyPrefab(this.gameObject);
	}



	public void SetLoadingString(string sStr) {
		this.sLoadingStr	= sStr;
	}



	private void OnDestroy(){
		this.pGameObjectArray		= null;
		this.pTransform				= null;
		this.pLoadingLabel			= null;
	}

}
