/*
 * Plays a title button's appear animation after fStartDelay seconds. The base, line and icon
 * animations start together, and once the base clip's length has elapsed the content animation
 * switches to its stationary clip.
 */
using UnityEngine;
using System.Collections;

public class STitleButtonAnimationCtrl : MonoBehaviour {

	[Header("Developer Variables")]
	public Animation 			pContentAnimation;
	public Animation			pBaseAnimation;
	public Animation			pLineAnimation;
	public Animation			pIconAnimation;
	public float 				fStartDelay;

	[Header("Developer Variables")]
	public E_S_SPRITE_ANCHOR	eSpriteAnchor;
	public UISprite[]			pSpriteArray;
	

	private void Start() {
		this.StartCoroutine(this.CorOpenButton());
	}

	

	private IEnumerator CorOpenButton() {
		yield return new WaitForSeconds(this.fStartDelay);
		this.pBaseAnimation.Play("Button_BaseAppearance");
		this.pLineAnimation.Play("Button_ContentAppearance");
		this.pIconAnimation.Play("Button_ContentAppearance");
		// The wait uses the base clip's own length, so retiming that clip moves the switch with
		// it; the clip must exist under this name.
		yield return new WaitForSeconds(this.pBaseAnimation.GetClip("Button_BaseAppearance").length);
		this.pContentAnimation.Play("Button_ContentStationary");
	}

	

	private void OnDestroy() {
		this.pSpriteArray		= null;
		this.pContentAnimation	= null;
		this.pBaseAnimation		= null;
		this.pLineAnimation		= null;
		this.pIconAnimation		= null;
	}

}
