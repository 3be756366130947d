/*
 * Controls the look of the on-screen joystick. One per-frame coroutine grows the background, line
 * and gradient sprites toward their pressed sizes while the joystick is held. In flexible mode or
 * the tutorial, a second coroutine also fades all four sprites in and out. In stable mode, the
 * joystick instead sits at a fixed spot, fully visible, with its collider at pressed size.
 * SetJoystickColor tints the sprites from the scene's colour table.
 */
using UnityEngine;
using System.Collections;
using MBelvotecLibrary;

public class SJoystickMng : HSingleton<SJoystickMng>
{
	[Header("Developer Variables")]
	public UISprite pBackgroundUISprite;
	public UISprite pLineUISprite;
	public UISprite pGradientBaseUISprite;
	public UISprite pMainUISprite;
	
	public Vector2 pBackgroundFromVec2;
	public Vector2 pLineFromVec2;
	public Vector2 pGradientBaseFromVec2;
	public Vector2 pBackgroundToVec2;
	public Vector2 pLineToVec2;
	public Vector2 pGradientBaseToVec2;
	public Vector3 pStablePositionVec3;

	public SJoystick pJoystickCtrl;
	public Transform pTransform;
	public BoxCollider pBoxCollider;
	public Vector3 pPressedVec3;
	public Vector3 pReleasedVec3;

	[HideInInspector]public Color pJoystickColor;
	
	void Start()
	{
		StartCoroutine(CorJoystickScale());

		// If neither pref is 1 outside the tutorial, neither branch runs and the sprites keep the
		// alpha they have in the scene.
		if (SSecurityPrefsMng.GetInt(SStaticData.Controller.FlexibleJoystick).Equals(1) || 
		    Application.loadedLevelName.Equals("7_TutorialScene"))
		{
			StartCoroutine(CorJoystickSilhouette());
		}
		else if (SSecurityPrefsMng.GetInt(SStaticData.Controller.StableJoystick).Equals(1))
		{
			// On 16:10 screens the fixed spot is shifted 44 units right.
			if (AspectRatios.GetAspectRatio().Equals(AspectRatio.Aspect16by10))
				pStablePositionVec3 += Vector3.right * 44.0f;

			pTransform.localPosition = pStablePositionVec3;
			pBoxCollider.size = pPressedVec3;

			pBackgroundUISprite.alpha = 1.0f;
			pLineUISprite.alpha = 1.0f;
			pGradientBaseUISprite.alpha = 1.0f;
			pMainUISprite.alpha = 1.0f;
		}
	}
	
	IEnumerator CorJoystickScale()
	{
		float fAlphaValue = 0.0f;
		float fSpeed = 5.0f;

		while (true)
		{
			yield return null;
			if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused) 
				continue;
			
			// Holding raises the blend by fSpeed per second and releasing lowers it, so at 5 per
			// second a full change takes about 0.2 s. It uses NGUI's RealTime.deltaTime, which is
			// unscaled frame time.
			fAlphaValue += ((pJoystickCtrl.mPressed == true) ? fSpeed : -1.0f * fSpeed) * RealTime.deltaTime;
			// The lower bound of 0.01 means the sprites never sit exactly at their From size, and
			// in the silhouette loop never reach zero alpha.
			fAlphaValue = GetBetweenValue(fAlphaValue, 0.01f, 1.0f);
			
			// The int cast truncates the lerped size. For example, 100 to 200 at a blend of 0.505
			// gives 150.
			pBackgroundUISprite.width = (int)Mathf.Lerp(pBackgroundFromVec2.x, pBackgroundToVec2.x, fAlphaValue);
			pBackgroundUISprite.height = (int)Mathf.Lerp(pBackgroundFromVec2.y, pBackgroundToVec2.y, fAlphaValue);
			pLineUISprite.width = (int)Mathf.Lerp(pLineFromVec2.x, pLineToVec2.x, fAlphaValue);
			pLineUISprite.height = (int)Mathf.Lerp(pLineFromVec2.y, pLineToVec2.y, fAlphaValue);
			pGradientBaseUISprite.width = (int)Mathf.Lerp(pGradientBaseFromVec2.x, pGradientBaseToVec2.x, fAlphaValue);
			pGradientBaseUISprite.height = (int)Mathf.Lerp(pGradientBaseFromVec2.y, pGradientBaseToVec2.y, fAlphaValue);
		}
	}

	IEnumerator CorJoystickSilhouette()
	{
		float fAlphaValue = 0.0f;
		float fSpeed = 2.0f;
		
		while (true)
		{
			yield return null;
			if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused) 
				continue;
			
			fAlphaValue += ((pJoystickCtrl.mPressed == true) ? fSpeed : -1.0f * fSpeed) * RealTime.deltaTime;
			fAlphaValue = GetBetweenValue(fAlphaValue, 0.01f, 1.0f);
			
			pBackgroundUISprite.alpha = fAlphaValue;
			pLineUISprite.alpha = fAlphaValue;
			pGradientBaseUISprite.alpha = fAlphaValue;
			pMainUISprite.alpha = fAlphaValue;
		}
	}
	
	/// <summary>
	/// Clamps fValue into [fMin, fMax]. With 0.01 and 1, an input of -0.3 gives 0.01 and 1.2 gives
	/// 1.
	/// </summary>
	float GetBetweenValue(float fValue, float fMin, float fMax)
	{
		if (fValue <= fMin)
		{
			return fMin;
		}
		else if (fValue >= fMax)
		{
			return fMax;
		}
		return fValue;
	}

	public void SetJoystickColor(E_S_GAME_OBJECT_COLOR_KIND eColor)
	{
		// Dividing by byte.MaxValue (255) maps a 0-255 channel into Unity's 0-1 range, so 128
		// becomes about 0.502.
		pJoystickColor.r = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eColor].x / byte.MaxValue;
		pJoystickColor.g = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eColor].y / byte.MaxValue;
		pJoystickColor.b = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eColor].z / byte.MaxValue;
		// Alpha is copied from the background sprite so that tinting keeps the current fade level.
		pJoystickColor.a = pBackgroundUISprite.alpha;
		
		pBackgroundUISprite.color = pJoystickColor;
		pLineUISprite.color = pJoystickColor;
		pGradientBaseUISprite.color = pJoystickColor;
		pMainUISprite.color = pJoystickColor;
	}
	
	void OnDestroy()
	{
		pJoystickCtrl = null;
		pTransform = null;
		pBoxCollider = null;
		pBackgroundUISprite = null;
		pLineUISprite = null;
		pGradientBaseUISprite = null;
		pMainUISprite = null;
	}
}
