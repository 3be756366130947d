/*
 * Runs the title menu. One per-frame loop reads swipes and the Escape key, another eases each
 * image's scale toward its target, and CurserDown or CurserUp move the selection. A move wraps
 * nTargetIndex around the item list and leaves only the selected item's collider enabled. It then
 * centres the list on that item, moves the ray, flashes pSuddenTAlpha and plays a cursor
 * animation. Swipes and Escape are ignored while STitleSceneMng reports a popup on the title.
 */
using UnityEngine;
using System.Collections;

using MBelvotecLibrary;

public class STitleMenuSlideCtrl : MonoBehaviour {

	public BoxCollider[]		pItemColliderArray;
	public Transform[]			pItemTransformArray;
	public Transform[]			pImageTransformArray;
	public UICenterOnChild		pCenterOnChild;
	public STitleRayCtrl		pRayCtrl;
	public Animation			pCurserAnimation;
	public TweenAlpha			pSuddenTAlpha;
	public Vector3				pSelectedVec3;
	public Vector3				pInputVec3;
	public Vector3				pOutputVec3;
	public int					nTargetIndex;
	public float				fChangeLimit;

	
	private void Start() {
		this.StartCoroutine(this.CorUpdate());
		this.StartCoroutine(this.CorScaleUpdate());
	}



	private IEnumerator CorUpdate() {
		while(true) {
			yield return null;

			if(MMultiplexSingletonScene<STitleSceneMng>.I.bIsPopupOnTitle) continue;

			// Exit Game.
			if(Input.GetKeyDown(KeyCode.Escape)) {
				HSingleton<SAdMobMng>.I.ShowResultInterstitial();
				HSingleton<SDialogMng>.I.ShowExitDialog();	
			}

			// Swipe.
			if(Input.GetMouseButtonDown(0)) {
				pInputVec3	= Input.mousePosition;
			}

			if(Input.GetMouseButtonUp(0)) {
				pOutputVec3	= Input.mousePosition;
				
				// The drag is press y minus release y; for example, with fChangeLimit 50, a press
				// at 300 and a release at 400 give -100, which moves down. A drop of more than 50
				// moves up, and drags within the limit do nothing.
				if(pInputVec3.y - pOutputVec3.y < -1*this.fChangeLimit) {
					this.CurserDown();
				} else if(pInputVec3.y - pOutputVec3.y > this.fChangeLimit) {
					this.CurserUp();
				} 
			}
		}
	}



	public void CurserDown() {
		nTargetIndex++;
		// Wraps past the last item back to 0; pItemTransformArray must be at least as long as
		// pItemColliderArray, since both are indexed by nTargetIndex.
		if(nTargetIndex > pItemColliderArray.Length-1) {
			nTargetIndex		= 0;
		}
		
		for(int i=0; i<pItemColliderArray.Length; i++) {
			pItemColliderArray[i].enabled	= (i.Equals(nTargetIndex) ? true : false);	
		}

		pCenterOnChild.CenterOn(pItemTransformArray[nTargetIndex]);
		pRayCtrl.MakeRayMove();
		this.StartCoroutine(this.CorExcuteSudden());
		pCurserAnimation.Stop();
		pCurserAnimation.Play("Title_CurserDown");
	}



	public void CurserUp() {
		nTargetIndex--;
		if(nTargetIndex < 0) {
			nTargetIndex		= pItemColliderArray.Length-1;
		}
		
		for(int i=0; i<pItemColliderArray.Length; i++) {
			pItemColliderArray[i].enabled	= (i.Equals(nTargetIndex) ? true : false);	
		}

		pCenterOnChild.CenterOn(pItemTransformArray[nTargetIndex]);
		pRayCtrl.MakeRayMove();
		this.StartCoroutine(this.CorExcuteSudden());
		pCurserAnimation.Stop();
		pCurserAnimation.Play("Title_CurserUp");
	}



	private IEnumerator CorScaleUpdate() {
		while(true) {
			yield return null;
			
			for(int i=0; i<pImageTransformArray.Length; i++) {
				if(this.nTargetIndex.Equals(i)) {
					// A Lerp factor of deltaTime*3 closes about 5% of the remaining gap per frame
					// at 60 fps, an ease-out that approaches the target without reaching it
					// exactly.
					pImageTransformArray[i].localScale	= Vector3.Lerp(pImageTransformArray[i].localScale, pSelectedVec3, Time.deltaTime*3.0f);
				} else {
					pImageTransformArray[i].localScale	= Vector3.Lerp(pImageTransformArray[i].localScale, Vector3.one, Time.deltaTime*3.0f);
				}
			}
		}
	}



	private IEnumerator CorExcuteSudden() {
		pSuddenTAlpha.PlayForward();
		yield return new WaitForSeconds(pSuddenTAlpha.duration);
		pSuddenTAlpha.PlayReverse();
	}



	private void OnDestroy() {
		pImageTransformArray	= null;
		pItemColliderArray		= null;
		pItemTransformArray		= null;
		pCenterOnChild			= null;
		pCurserAnimation		= null;
	}

}
