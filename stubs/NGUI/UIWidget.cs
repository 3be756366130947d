// Stand-in for NGUI's widgets (UIWidget, UISprite, UILabel, UIInput), not NGUI itself: nothing is
// drawn; widgets keep colour, size and depth; sprite art is a blank placeholder of one default
// size; a label grows with its text.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum AspectRatioSource
	{
		Free,
		BasedOnWidth,
		BasedOnHeight
	}

	private int nWidth = 100;
	private int nHeight = 100;

	public Color color = Color.white;
	public int depth;
	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public virtual int width
	{
		get { return nWidth; }
		set
		{
			nWidth = value;
			if (keepAspectRatio == AspectRatioSource.BasedOnWidth)
				nHeight = Mathf.RoundToInt(value / aspectRatio);
			else if (keepAspectRatio == AspectRatioSource.Free)
				aspectRatio = (float)nWidth / nHeight;
		}
	}

	/// <summary>
	/// With BasedOnHeight the width follows, keeping the ratio.
	/// </summary>
	public int height
	{
		get { return nHeight; }
		set
		{
			nHeight = value;
			if (keepAspectRatio == AspectRatioSource.BasedOnHeight)
				nWidth = Mathf.RoundToInt(value * aspectRatio);
			else if (keepAspectRatio == AspectRatioSource.Free)
				aspectRatio = (float)nWidth / nHeight;
		}
	}

	public virtual void MakePixelPerfect()
	{
	}
}

public class UISpriteData
{
	public int width = UISprite.nPlaceholderSize;
	public int height = UISprite.nPlaceholderSize;
}

public class UISprite : UIWidget
{
	internal const int nPlaceholderSize = 90;

	private float fFill = 1f;

	public string spriteName;
	public bool invert;

	public float fillAmount
	{
		get { return fFill; }
		set { fFill = Mathf.Clamp01(value); }
	}

	public UISpriteData GetAtlasSprite()
	{
		return new UISpriteData();
	}

	/// <summary>
	/// Takes the placeholder art's native size.
	/// </summary>
	public override void MakePixelPerfect()
	{
		UISpriteData pSprite = GetAtlasSprite();
		AspectRatioSource eKeep = keepAspectRatio;
		keepAspectRatio = AspectRatioSource.Free;
		width = pSprite.width;
		height = pSprite.height;
		keepAspectRatio = eKeep;
	}
}

public class UILabel : UIWidget
{
	private const int nGlyphWidth = 20;

	private string sText = string.Empty;

	public Color effectColor = Color.black;

	public string text
	{
		get { return sText; }
		set
		{
			sText = value ?? string.Empty;
			base.width = Mathf.Max(1, sText.Length) * nGlyphWidth;
		}
	}
}

public class UIInput : MonoBehaviour
{
}
