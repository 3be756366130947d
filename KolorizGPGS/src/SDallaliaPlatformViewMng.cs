/*
 * Opens and closes an overlay that hosts a web view, each as a coroutine on this singleton.
 * Opening hides the title banner and fades in the back. It then fades in the logo and button, and
 * finally opens the page and enables the button collider. Closing runs the reverse: it disables
 * the button and closes the page first, and shows the banner again only once the back has faded
 * out.
 */
using UnityEngine;
using System.Collections;

using MBelvotecLibrary;

public class SDallaliaPlatformViewMng : HSingleton<SDallaliaPlatformViewMng> {

	public BoxCollider	pBackCol;
	public BoxCollider	pBtnCol;

	public TweenAlpha	pBackAlpha;
	public TweenAlpha	pLogoAlpha;
	public TweenAlpha 	pBtnAlpha;
	
	

	public void OpenDallaliaPlatform() {
		StartCoroutine(this.CorOpenDallaliaPlatform());
	}



	public void CloseDallaliaPlatform() {
		StartCoroutine(this.CorCloseDallaliaPlatform());
	}



	private IEnumerator CorOpenDallaliaPlatform() {
		HSingleton<SAdMobMng>.I.ShowTitleBanner(false);

		this.pBackCol.enabled	= true;
		this.pBackAlpha.ResetToBeginning();
		this.pBackAlpha.PlayForward();
		yield return new WaitForSeconds(0.2f);

		this.pLogoAlpha.ResetToBeginning();
		this.pLogoAlpha.PlayForward();
		this.pBtnAlpha.ResetToBeginning();
		this.pBtnAlpha.PlayForward();
		yield return new WaitForSeconds(0.2f);
		
		HSingleton<SWebViewMng>.I.OpenWebView("https://moregames.kookiegames.com/", 565, 270, 565, 260);
		// The button collider is enabled only after the web view has been opened, so a close can't
		// begin while the open sequence is still running.
		this.pBtnCol.enabled	= true;
	}



	private IEnumerator CorCloseDallaliaPlatform() {
		this.pBtnCol.enabled	= false;
		HSingleton<SWebViewMng>.I.CloseWebView();

		this.pLogoAlpha.PlayReverse();
		this.pBtnAlpha.PlayReverse();
		yield return new WaitForSeconds(0.2f);

		this.pBackAlpha.PlayReverse();
		// The 0.6 s wait lets the back fade finish before its collider is switched off and the
		// banner returns.
		yield return new WaitForSeconds(0.6f);

		this.pBackCol.enabled	= false;
		HSingleton<SAdMobMng>.I.ShowTitleBanner(true);
	}
}
