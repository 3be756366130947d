/*
 * Shows a loading overlay with a random tip and an animated Loading label, and fades it away on
 * request. Awake sets the listed objects to the PopupOffset layer, picks a tip and starts the
 * label loop, which also shows the title banner. DestroyLoadingPrefab stops that loop and hides
 * the banner. It then reverses the five fades and, after 0.7 s, hands the object to HPrefabMng for
 * destruction.
 */
using UnityEngine;
using System.Collections;

using MBelvotecLibrary;

public class SLoadingPrefabMng : HSingleton<SLoadingPrefabMng> {

	public GameObject[] 	pGameObjectArray;
	public Transform		pTransform;
	public UILabel			pLoadingLabel;
	public UILabel			pTipLabel;
	public TweenAlpha		pBackTAlpha;
	public TweenAlpha		pIconTAlpha;
	public TweenRotation	pIconTRotation;
	public TweenAlpha		pLabelTAlpha;
	public TweenAlpha		pTipTAlpha;
	public TweenAlpha		pSummaryTAlpha;
	public string[]			sTipText;


	
	private void Awake() {
		int layer	= GameObject.Find("PopupOffset").layer;
		for(int i=0; i<this.pGameObjectArray.Length; i++) {
			this.pGameObjectArray[i].layer	= layer;	
		}

		// Turns literal backslash-n pairs into line breaks; sTipText needs at least one entry,
		// since Random.Range(0, 0) gives 0 and indexing an empty array throws.
		this.pTipLabel.text	= this.sTipText[Random.Range(0, this.sTipText.Length)].Replace("\\n", "\n");
		StartCoroutine(this.CorLabelUpdate());
	}



	private IEnumerator CorLabelUpdate() {
		HSingleton<SAdMobMng>.I.ShowTitleBanner(true);

		int count	= 0;
		while(true){
			// After the fourth dot the text resets to Loading, so the label shows zero to four
			// dots, each step lasting 0.3 s.
			if(count >= 4) {
				count					= 0;
				pLoadingLabel.text	= "Loading";
			} 
			yield return new WaitForSeconds(0.3f);
			pLoadingLabel.text			+= ".";
			count++;
		}
	}



	public void DestroyLoadingPrefab() {
		// Stops the label loop first so it no longer writes to the label during the fade-out.
		this.StopAllCoroutines();

		StartCoroutine(CorDestroyLoadingPrefab());
	}



	private IEnumerator CorDestroyLoadingPrefab() {
		HSingleton<SAdMobMng>.I.ShowTitleBanner(false);
		
		pBackTAlpha.PlayReverse();
		pIconTAlpha.PlayReverse();
		pLabelTAlpha.PlayReverse();
		pTipTAlpha.PlayReverse();
		pSummaryTAlpha.PlayReverse();

		yield return new WaitForSeconds(0.7f);
		HSingleton<HPrefabMng>.I.DestroyPrefab(gameObject);
	}



	private void OnDestroy(){
		this.pGameObjectArray		= null;
		this.pTransform				= null;
		this.pLoadingLabel			= null;
	}

}
