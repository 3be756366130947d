/*
 * Keeps at most one WebViewObject. OpenWebView closes any existing one, then creates a new object,
 * initialises it, sets its margins, loads the URL and shows it. CloseWebView destroys it and
 * clears the reference.
 */
using UnityEngine;

using MBelvotecLibrary;

public class SWebViewMng : HSingleton<SWebViewMng> {

	// Moile Webpage.
	private WebViewObject	pWebViewObject;



	public void OpenWebView(string sURL, int nLeft, int nTop, int nRight, int nBottom) {
		if(pWebViewObject != null) {
			this.CloseWebView();
		}
		
		string sNewURL = string.Format("{0}", sURL);
		Debug.Log(sNewURL);

		pWebViewObject						= new GameObject("WebViewObject").AddComponent<WebViewObject>();
		pWebViewObject.gameObject.name		= "WebView";
		pWebViewObject.Init(null, false, "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53", null, null, true);
		pWebViewObject.SetMargins(nLeft, nTop, nRight, nBottom);
		pWebViewObject.LoadURL(sNewURL);
		pWebViewObject.SetVisibility(true);
	}	



	public void CloseWebView() {
		if(pWebViewObject != null) {
			Destroy(pWebViewObject.gameObject);
		}
		// The reference is cleared even when already null, so closing twice does nothing the
		// second time.
		pWebViewObject	= null;
	}

}
