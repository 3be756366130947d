/*
 * Shows a stage sprite by name. It sets the sprite, resizes it to pixel-perfect and restarts both
 * alpha tweens from their beginning.
 */
using UnityEngine;
using MBelvotecLibrary;

public class SStageSpriteMng : HSingleton<SStageSpriteMng>
{
	public UISprite pStageSprite;
	public TweenAlpha pStageSpriteTAlpha;
	public TweenAlpha pFadeSpriteTAlpha;
	
	public void PlayStageSprite(string sSpriteName)
	{
		pStageSprite.spriteName = sSpriteName;
		pStageSprite.MakePixelPerfect();
		pStageSpriteTAlpha.ResetToBeginning();
		pStageSpriteTAlpha.PlayForward();
		pFadeSpriteTAlpha.ResetToBeginning();
		pFadeSpriteTAlpha.PlayForward();
	}
}
