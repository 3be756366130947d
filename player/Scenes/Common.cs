/*
 * Builds by hand the objects that several scenes share. UIRoot makes the root with its camera, the
 * PopupOffset object and an HGotoStart object. Fade and GameSingleton attach managers under a
 * given root. RegisterPrefabs links three Resources paths to builders, which EngineHost calls with
 * a fresh root object. The popup and overlay builders fill their scripts' fields either directly
 * or by name through Kit.Set, which only writes public fields that are still null.
 */
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// What several scenes hold: the UI root with its camera and popup layer, the fade, the marker
	/// that sends a scene opened without the managers to the logo, and the overlays and popups
	/// under Resources/0_Common.
	/// </summary>
	public static class Common
	{
		/// <summary>
		/// Unity's built-in UI layer. Kit.Make gives children their parent's layer, so everything
		/// under the root gets it.
		/// </summary>
		public const int nUILayer = 5;

		/// <summary>
		/// NGUI's root: 480 units of UI over the screen height, seen by "2D Camera_II".
		/// </summary>
		public static GameObject UIRoot()
		{
			GameObject pRoot = Make("UI Root");
			pRoot.layer = nUILayer;
			// For example, a widget at local y 240 sits at world y 1.
			pRoot.transform.localScale = V(2f / 480f, 2f / 480f, 2f / 480f);
			// GameScene.Field takes the first Camera under the root, which is this one.
			Make("2D Camera_II", pRoot, "MainCamera").AddComponent<Camera>();
			Make("PopupOffset", pRoot);
			// A null parent leaves the marker at the top level rather than under the root.
			Add<HGotoStart>(null);
			return pRoot;
		}

		public static SFadePrefabMng Fade(GameObject pRoot)
		{
			SFadePrefabMng pFade = Add<SFadePrefabMng>(pRoot);
			pFade.pUISprite = pFade.gameObject.AddComponent<UISprite>();
			pFade.pUISprite.spriteName = "Fade_Black";
			pFade.pBoxCollider = Box(pFade.gameObject);
			return pFade;
		}

		/// <summary>
		/// Colours are 0-255 per channel, in the order of sColorNameArray.
		/// </summary>
		public static SGameSceneSingletonMng GameSingleton(GameObject pRoot)
		{
			SGameSceneSingletonMng pMng = Add<SGameSceneSingletonMng>(pRoot);
			pMng.nGameScorePerSec = 1;
			pMng.nGameScorePerHit = 10;
			// For example, the first colour is (0,120,255). Kit.V sets z to 0.
			pMng.pGameObjectColorArray = new[] { V(0, 120, 255), V(0, 200, 80), V(255, 150, 0), V(160, 60, 220), V(230, 30, 40) };
			return pMng;
		}

		public static void RegisterPrefabs()
		{
			// Each path is the one the game loads through Resources, and the builder runs on the
			// new object.
			EngineHost.RegisterPrefab("0_Common/1_Prefabs/SErrorPopupPrefabMng", ErrorPopup);
			EngineHost.RegisterPrefab("0_Common/1_Prefabs/SLoadingPrefabMng", LoadingOverlay);
			EngineHost.RegisterPrefab("0_Common/1_Prefabs/SProcessLoadingPrefabMng", ProcessLoadingOverlay);
		}

		/// <summary>
		/// The parts both popups open with, which their scripts keep under the same names: a fade,
		/// and a back, title, cursor and underline that each fade in and play an animation.
		/// </summary>
		public static GameObject[] PopupParts(MonoBehaviour pPopup, string sTitleSprite)
		{
			GameObject pRoot = pPopup.gameObject;
			// The fade goes from alpha 0 to 0.7 in 0.4 s.
			Set(pPopup, "pFadeTAlpha", Alpha(Sprite(pRoot, "Fade", "Popup_Fade", 0f), 0f, 0.7f, 0.4f));
			string[] sPartArray = { "Back", "Title", "Cursor", "Line" };
			string[] sSpriteArray = { "Popup_Back", sTitleSprite, "Popup_Cursor", "Popup_Line" };
			string[] sAnimationArray = { "pBackAnimation", "pTitleAnimation", "pCursorAnimation", "pUnderLineAnimation" };
			float[] fLengthArray = { 0.4f, 0.3f, 0.6f, 0.35f };
			// Index i picks from every array. For example, i=1 makes the "Title" sprite and sets
			// pTitleTAlpha, fading in over 0.3 s, and pTitleAnimation, holding
			// "Popup_TitleAppearance" of 0.3 s. Only Back fades in over 0.4 s.
			return Many(4, i =>
			{
				UISprite pPart = Sprite(pRoot, sPartArray[i], sSpriteArray[i], 0f);
				Set(pPopup, "p" + sPartArray[i] + "TAlpha", Alpha(pPart, 0f, 1f, i == 0 ? 0.4f : 0.3f));
				Set(pPopup, sAnimationArray[i], Anim(pPart.gameObject, fLengthArray[i], "Popup_" + sPartArray[i] + "Appearance"));
				return pPart.gameObject;
			});
		}

		private static void ErrorPopup(GameObject pRoot)
		{
			SErrorPopupPrefabMng pPopup = Own(pRoot.AddComponent<SErrorPopupPrefabMng>());
			pPopup.pGameObjectArray = PopupParts(pPopup, "Popup_Title");
			pPopup.pLabel = Label(pRoot, "Text", "Connection failed");
			pPopup.pTextTAlpha = Alpha(pPopup.pLabel, 0f, 1f, 0.3f);
			pPopup.pOkTAlpha = Alpha(Sprite(pRoot, "Ok", "Popup_Ok", 0f), 0f, 1f, 0.3f);
			pPopup.pFadeCloseTAlpha = Alpha(Sprite(pRoot, "FadeClose", "Fade_Black", 0f), 0f, 1f, 0.7f);
			// The Ok collider starts switched off, so tap Ok is refused until the popup enables
			// it.
			pPopup.pOkCol = Box(pRoot, false);
		}

		private static void LoadingOverlay(GameObject pRoot)
		{
			SLoadingPrefabMng pLoading = Own(pRoot.AddComponent<SLoadingPrefabMng>());
			UISprite pBack = Sprite(pRoot, "Back", "Loading_Back");
			UISprite pIcon = Sprite(pRoot, "Icon", "Loading_Icon");
			pLoading.pBackTAlpha = Alpha(pBack, 0f, 1f, 0.7f);
			pLoading.pIconTAlpha = Alpha(pIcon, 0f, 1f, 0.7f);
			pLoading.pIconTRotation = pIcon.gameObject.AddComponent<TweenRotation>();
			pLoading.pLoadingLabel = Label(pRoot, "LoadingLabel", "Loading");
			pLoading.pLabelTAlpha = Alpha(pLoading.pLoadingLabel, 0f, 1f, 0.7f);
			pLoading.pTipLabel = Label(pRoot, "TipLabel");
			pLoading.pTipTAlpha = Alpha(pLoading.pTipLabel, 0f, 1f, 0.7f);
			pLoading.pSummaryTAlpha = Alpha(Label(pRoot, "SummaryLabel", "TIP"), 0f, 1f, 0.7f);
			// Each "\\n" is a backslash and an n in the text, not a line break.
			pLoading.sTipText = new[] { "Catch the bullets of your own colour.\\nThey heal you.", "Two fingers slow time down,\\nbut it costs health." };
			pLoading.pGameObjectArray = new[] { pBack.gameObject, pIcon.gameObject };
			// Starts every tween under the root, the root included, so the overlay fades in as
			// soon as it is made.
			foreach (UITweener pTween in pRoot.GetComponentsInChildren<UITweener>())
				pTween.PlayForward();
		}

		private static void ProcessLoadingOverlay(GameObject pRoot)
		{
			SProcessLoadingPrefabMng pLoading = Own(pRoot.AddComponent<SProcessLoadingPrefabMng>());
			UISprite pBack = Sprite(pRoot, "Back", "Loading_Back");
			UISprite pIcon = Sprite(pRoot, "Icon", "Loading_Icon");
			pLoading.sLoadingStr = "Loading";
			pLoading.pBackTAlpha = Alpha(pBack, 0f, 1f, 0.7f);
			pLoading.pIconTAlpha = Alpha(pIcon, 0f, 1f, 0.7f);
			pLoading.pIconTRotation = pIcon.gameObject.AddComponent<TweenRotation>();
			pLoading.pLoadingLabel = Label(pRoot, "LoadingLabel", "Loading");
			pLoading.pLabelTAlpha = Alpha(pLoading.pLoadingLabel, 0f, 1f, 0.7f);
			pLoading.pGameObjectArray = new[] { pBack.gameObject, pIcon.gameObject };
			foreach (UITweener pTween in pRoot.GetComponentsInChildren<UITweener>())
				pTween.PlayForward();
		}
	}
}
