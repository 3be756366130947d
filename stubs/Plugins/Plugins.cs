// Stand-ins for small plug-ins the game uses (WebViewObject, ShockWave, NcCurveAnimation,
// NsRenderManager, AspectRatios and the namespace Prime31), not the plug-ins themselves: nothing is
// drawn or opened; each keeps its state, and the web view and the shock wave print what they are
// asked to do.
using System;
using UnityEngine;

/// <summary>
/// A native web view over the game: keeps its URL, margins and visibility.
/// </summary>
public class WebViewObject : MonoBehaviour
{
	public string sUrl { get; private set; }
	public int[] nMarginArray { get; private set; }
	public bool bVisible { get; private set; }

	public void Init(Action<string> pCallback, bool bTransparent, string sUserAgent, Action<string> pError, Action<string> pLoaded, bool bEnableWKWebView)
	{
	}

	public void SetMargins(int nLeft, int nTop, int nRight, int nBottom)
	{
		nMarginArray = new[] { nLeft, nTop, nRight, nBottom };
	}

	public void LoadURL(string sNewUrl)
	{
		sUrl = sNewUrl;
		Debug.Log("[WebView] " + sNewUrl);
	}

	public void SetVisibility(bool bNewVisible)
	{
		bVisible = bNewVisible;
		Debug.Log("[WebView] " + (bNewVisible ? "shown" : "hidden"));
	}

	void OnDestroy()
	{
		Debug.Log("[WebView] closed");
	}
}

/// <summary>
/// The screen-space shock wave effect.
/// </summary>
public class ShockWave
{
	private static readonly ShockWave pInstance = new ShockWave();

	public static ShockWave Get()
	{
		return pInstance;
	}

	public void StartIt(Vector3 pScreenPosition, bool bAutoDestroy, float fSize, float fSpeed, float fDuration)
	{
		Debug.Log("[ShockWave] at " + pScreenPosition + " size " + fSize);
	}
}

/// <summary>
/// A curve-driven effect animation; resetting starts it again from its first frame.
/// </summary>
public class NcCurveAnimation : MonoBehaviour
{
	public float fStartTime;

	public void ResetAnimation()
	{
		fStartTime = Time.time;
	}
}

public class NsRenderManager : MonoBehaviour
{
}

public enum AspectRatio
{
	AspectOthers,
	Aspect4by3,
	Aspect3by2,
	Aspect16by10,
	Aspect16by9
}

public static class AspectRatios
{
	/// <summary>
	/// From Screen.width and Screen.height, whichever way the screen is turned.
	/// </summary>
	public static AspectRatio GetAspectRatio()
	{
		float fRatio = (float)Math.Max(Screen.width, Screen.height) / Math.Min(Screen.width, Screen.height);
		if (Math.Abs(fRatio - 16f / 9f) < 0.01f) return AspectRatio.Aspect16by9;
		if (Math.Abs(fRatio - 16f / 10f) < 0.01f) return AspectRatio.Aspect16by10;
		if (Math.Abs(fRatio - 3f / 2f) < 0.01f) return AspectRatio.Aspect3by2;
		if (Math.Abs(fRatio - 4f / 3f) < 0.01f) return AspectRatio.Aspect4by3;
		return AspectRatio.AspectOthers;
	}
}

namespace Prime31
{
	internal static class Prime31Namespace
	{
	}
}
