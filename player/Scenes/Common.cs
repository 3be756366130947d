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
		public const int nUILayer = 5;

		/// <summary>
		/// NGUI's root: 480 units of UI over the screen height, seen by "2D Camera_II".
		/// </summary>
		public static GameObject UIRoot()
		{
			GameObject pRoot = Make("UI Root");
			pRoot.layer = nUILayer;
			pRoot.transform.localScale = V(2f / 480f, 2f / 480f, 2f / 480f);
			Make("2D Camera_II", pRoot, "MainCamera").AddComponent<Camera>();
			Make("PopupOffset", pRoot);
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
			pMng.pGameObjectColorArray = new[] { V(0, 120, 255), V(0, 200, 80), V(255, 150, 0), V(160, 60, 220), V(230, 30, 40) };
			return pMng;
		}

		public static void RegisterPrefabs()
		{
			EngineHost.RegisterPrefab("0_Common/1_Prefabs/SErrorPopupPrefabMng", ErrorPopup);
			EngineHost.RegisterPrefab("0_Common/1_Prefabs/SLoadingPrefabMng", LoadingOverlay);
			EngineHost.RegisterPrefab("0_Common/1_Prefabs/SProcessLoadingPrefabMng", ProcessLoadingOverlay);
		}

		private static void ErrorPopup(GameObject pRoot)
		{
			SErrorPopupPrefabMng pPopup = Own(pRoot.AddComponent<SErrorPopupPrefabMng>());
			pPopup.pFadeTAlpha = Alpha(Sprite(pRoot, "Fade", "Popup_Fade", 0f), 0f, 0.7f, 0.4f);
			UISprite pBack = Sprite(pRoot, "Back", "Popup_Back", 0f);
			pPopup.pBackTAlpha = Alpha(pBack, 0f, 1f, 0.4f);
			pPopup.pBackAnimation = Anim(pBack.gameObject, 0.4f, "Popup_BackAppearance");
			UISprite pTitle = Sprite(pRoot, "Title", "Popup_Title", 0f);
			pPopup.pTitleTAlpha = Alpha(pTitle, 0f, 1f, 0.3f);
			pPopup.pTitleAnimation = Anim(pTitle.gameObject, 0.3f, "Popup_TitleAppearance");
			UISprite pCursor = Sprite(pRoot, "Cursor", "Popup_Cursor", 0f);
			pPopup.pCursorTAlpha = Alpha(pCursor, 0f, 1f, 0.3f);
			pPopup.pCursorAnimation = Anim(pCursor.gameObject, 0.6f, "Popup_CursorBlink");
			UISprite pLine = Sprite(pRoot, "Line", "Popup_Line", 0f);
			pPopup.pLineTAlpha = Alpha(pLine, 0f, 1f, 0.3f);
			pPopup.pUnderLineAnimation = Anim(pLine.gameObject, 0.35f, "Popup_UnderLineAppearance");
			pPopup.pLabel = Label(pRoot, "Text", "Connection failed");
			pPopup.pTextTAlpha = Alpha(pPopup.pLabel, 0f, 1f, 0.3f);
			pPopup.pOkTAlpha = Alpha(Sprite(pRoot, "Ok", "Popup_Ok", 0f), 0f, 1f, 0.3f);
			pPopup.pFadeCloseTAlpha = Alpha(Sprite(pRoot, "FadeClose", "Fade_Black", 0f), 0f, 1f, 0.7f);
			pPopup.pOkCol = Box(pRoot, false);
			pPopup.pGameObjectArray = new[] { pBack.gameObject, pTitle.gameObject, pCursor.gameObject, pLine.gameObject };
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
			pLoading.sTipText = new[] { "Catch the bullets of your own colour.\\nThey heal you.", "Two fingers slow time down,\\nbut it costs health." };
			pLoading.pGameObjectArray = new[] { pBack.gameObject, pIcon.gameObject };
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
		}
	}
}
