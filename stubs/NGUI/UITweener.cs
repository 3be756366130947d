// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenScale, TweenPosition, TweenColor,
// TweenRotation), not NGUI itself: each runs on unscaled time, applies the lerp from `from` to `to`
// to its own object, and is enabled only while playing.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	private float fFactor;
	private float fDirection = 1f;

	public float duration = 1f;

	protected UITweener()
	{
		enabled = false;
	}

	public void PlayForward()
	{
		fDirection = 1f;
		enabled = true;
	}

	public void PlayReverse()
	{
		fDirection = -1f;
		enabled = true;
	}

	/// <summary>
	/// Back to the start of the current direction: `from` forward, `to` in reverse.
	/// </summary>
	public void ResetToBeginning()
	{
		fFactor = fDirection > 0f ? 0f : 1f;
		Sample(fFactor);
	}

	void Update()
	{
		fFactor = Mathf.Clamp01(fFactor + fDirection * (duration > 0f ? RealTime.deltaTime / duration : 1f));
		Sample(fFactor);
		if ((fDirection > 0f && fFactor >= 1f) || (fDirection < 0f && fFactor <= 0f))
			enabled = false;
	}

	protected abstract void Sample(float fFactor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float fFactor)
	{
		UIWidget pWidget = GetComponent<UIWidget>();
		if (pWidget != null)
			pWidget.alpha = Mathf.Lerp(from, to, fFactor);
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float fFactor)
	{
		UIWidget pWidget = GetComponent<UIWidget>();
		if (pWidget != null)
			pWidget.color = new Color(Mathf.Lerp(from.r, to.r, fFactor), Mathf.Lerp(from.g, to.g, fFactor), Mathf.Lerp(from.b, to.b, fFactor), Mathf.Lerp(from.a, to.a, fFactor));
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float fFactor)
	{
		transform.localScale = Vector3.Lerp(from, to, fFactor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float fFactor)
	{
		transform.localPosition = Vector3.Lerp(from, to, fFactor);
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float fFactor)
	{
		transform.localEulerAngles = Vector3.Lerp(from, to, fFactor);
	}
}

/// <summary>
/// NGUI's clock that ignores Time.timeScale.
/// </summary>
public static class RealTime
{
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
