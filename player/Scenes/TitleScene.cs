/*
 * Builds the title screen: a UI root with a fade and the game singleton, the title scene state
 * registered in its manager, and a title character sprite with a colour controller whose fInterval
 * is 2. It then adds the menu, the platform panel and the background. Menu lays out one item per
 * entry of pMenuTypeArray, adds that type as the item's component, and fills the slide
 * controller's parallel arrays of colliders, item transforms and image transforms at the same
 * index. The slide controller also gets the ray, the cursor animation and the sudden sprite, and
 * both cursor buttons point to it. NickNamePopup stands apart and builds its popup on whatever
 * root it is given.
 */
using System;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// 2_TitleScene: the menu with its cursor, the studio's platform panel, the title character
	/// whose colour changes, and background patterns.
	/// </summary>
	public static class TitleScene
	{
		/// <summary>
		/// The order sets each item's place in the menu and its index in the slide arrays. The
		/// type's Name also names the item object and its sprite, so STitleStartBtn uses
		/// Title_STitleStartBtn.
		/// </summary>
		public static readonly Type[] pMenuTypeArray =
		{
			typeof(STitleStartBtn), typeof(STitleTutorialBtn), typeof(STitleSettingBtn), typeof(STitleRankingBtn),
			typeof(STitleMultiPlayerBtn), typeof(STitle2PlayerBtn), typeof(STitleExitBtn)
		};

		public static void Build()
		{
			GameObject pRoot = Common.UIRoot();
			Common.Fade(pRoot);
			Common.GameSingleton(pRoot);

			STitleScene pTitle = Add<STitleScene>(pRoot);
			Add<STitleSceneMng>(pRoot).StateList.Add(pTitle);

			// The character starts on the Character_Blue sprite.
			Add<SCharacterStateMng>(pRoot).pUISprite = Sprite(pRoot, "TitleCharacter", "Character_Blue");
			Add<STitleCharacterColorChangeCtrl>(pRoot).fInterval = 2f;

			Menu(pRoot);
			Platform(pRoot);
			Background(pRoot);
		}

		/// <summary>
		/// The nickname popup that leads to the multiplayer lobby: the typed name is its label's text.
		/// </summary>
		public static void NickNamePopup(GameObject pRoot)
		{
			SNickNameSetPopupPrefab pPopup = pRoot.AddComponent<SNickNameSetPopupPrefab>();
			Common.PopupParts(pPopup, "Popup_NickName");
			GameObject pInput = Make("NickNameInput", pRoot);
			pPopup.pInput = pInput.AddComponent<UIInput>();
			// The input component and its collider are created switched off.
			pPopup.pInput.enabled = false;
			pPopup.pInputCol = Box(pInput, false);
			pPopup.pLabel = Label(pInput, "NickNameLabel");
			pPopup.pTextTAlpha = Alpha(pPopup.pLabel, 0f, 1f, 0.3f);
			pPopup.pOkTAlpha = Alpha(Sprite(pRoot, "Ok", "Popup_Ok", 0f), 0f, 1f, 0.3f);
			pPopup.pCancelTAlpha = Alpha(Sprite(pRoot, "Cancel", "Popup_Cancel", 0f), 0f, 1f, 0.3f);
			pPopup.pOkCol = Box(pRoot, false);
			pPopup.pCancelCol = Box(pRoot, false);
		}

		private static void Menu(GameObject pRoot)
		{
			STitleMenuSlideCtrl pSlide = Add<STitleMenuSlideCtrl>(pRoot);
			pSlide.pSelectedVec3 = V(1.2f, 1.2f, 1f);
			pSlide.fChangeLimit = 50f;

			GameObject pMenu = Make("Menu", pRoot);
			pSlide.pCenterOnChild = pMenu.AddComponent<UICenterOnChild>();
			// All three arrays are sized from pMenuTypeArray, so adding a type to that list needs
			// no change here.
			pSlide.pItemColliderArray = new BoxCollider[pMenuTypeArray.Length];
			pSlide.pItemTransformArray = new Transform[pMenuTypeArray.Length];
			pSlide.pImageTransformArray = new Transform[pMenuTypeArray.Length];
			for (int i = 0; i < pMenuTypeArray.Length; i++)
			{
				// Items stack 100 units apart from y 0, so the seventh, STitleExitBtn, sits at
				// -600.
				GameObject pItem = At(Make(pMenuTypeArray[i].Name, pMenu), 0f, -100f * i);
				pItem.AddComponent(pMenuTypeArray[i]);
				// Only the first item's collider is made with true.
				pSlide.pItemColliderArray[i] = Box(pItem, i == 0);
				pSlide.pItemTransformArray[i] = pItem.transform;
				pSlide.pImageTransformArray[i] = Sprite(pItem, "Image", "Title_" + pMenuTypeArray[i].Name).transform;

				STitleButtonAnimationCtrl pButton = pItem.AddComponent<STitleButtonAnimationCtrl>();
				Animation pAnimation = Anim(pItem, 0.5f, "Button_BaseAppearance", "Button_ContentAppearance", "Button_ContentStationary");
				// Only the stationary clip is set to loop; the two appearance clips keep their own
				// wrap mode.
				pAnimation.GetClip("Button_ContentStationary").wrapMode = WrapMode.Loop;
				// One Animation serves all four animation fields of the button controller.
				pButton.pContentAnimation = pButton.pBaseAnimation = pButton.pLineAnimation = pButton.pIconAnimation = pAnimation;
				// Items start 0.1 apart in index order, so the last one, index 6, waits 0.6.
				pButton.fStartDelay = 0.1f * i;
				pButton.pSpriteArray = new[] { pSlide.pImageTransformArray[i].GetComponent<UISprite>() };
			}

			STitleRayCtrl pRay = Add<STitleRayCtrl>(pRoot);
			pRay.pUISprite = pRay.gameObject.AddComponent<UISprite>();
			pRay.pInVec3 = V(1f, 1f, 1f);
			pRay.pOutVec3 = V(1.1f, 1.1f, 1f);
			pRay.fScaleTargetTimer = 1f;
			pRay.fScaleFactor = 1f;
			// The ray's two moves: from (-300, 0) to the origin, then from the origin to (300, 0),
			// each with a duration of 0.3.
			pRay.pFromVec3First = V(-300f, 0f);
			pRay.pFirstVec3 = V(0f, 0f);
			pRay.fFirstMoveDur = 0.3f;
			pRay.pFromVec3Second = V(0f, 0f);
			pRay.pSecondVec3 = V(300f, 0f);
			pRay.fSecondMoveDur = 0.3f;
			pSlide.pRayCtrl = pRay;
			pSlide.pCurserAnimation = Anim(Make("Curser", pRoot), 0.3f, "Title_CurserDown", "Title_CurserUp");
			pSlide.pSuddenTAlpha = Alpha(Sprite(pRoot, "Sudden", "Title_Sudden", 0f), 0f, 1f, 0.1f);

			// Both cursor buttons drive the same slide controller.
			Add<STitleCursorUpBtn>(pRoot).pMainCtrl = pSlide;
			Add<STitleCursorDownBtn>(pRoot).pMainCtrl = pSlide;
		}

		/// <summary>
		/// The panel of the studio's other games; its close button is its own collider.
		/// </summary>
		private static void Platform(GameObject pRoot)
		{
			SDallaliaPlatformViewMng pPlatform = Add<SDallaliaPlatformViewMng>(pRoot);
			// The close collider is on the platform object itself, and like the back's collider it
			// is made with false.
			pPlatform.pBtnCol = Box(pPlatform.gameObject, false);
			UISprite pBack = Sprite(pPlatform.gameObject, "PlatformBack", "Platform_Back", 0f);
			pPlatform.pBackCol = Box(pBack.gameObject, false);
			// The back fades up to 0.8 alpha, while the logo and close button go to 1.
			pPlatform.pBackAlpha = Alpha(pBack, 0f, 0.8f, 0.2f);
			pPlatform.pLogoAlpha = Alpha(Sprite(pPlatform.gameObject, "PlatformLogo", "Platform_Logo", 0f), 0f, 1f, 0.2f);
			pPlatform.pBtnAlpha = Alpha(Sprite(pPlatform.gameObject, "PlatformClose", "Platform_Close", 0f), 0f, 1f, 0.2f);
		}

		private static void Background(GameObject pRoot)
		{
			STitlePatternMng pPatternMng = Add<STitlePatternMng>(pRoot);
			// Five pattern colour names, kept as plain strings.
			pPatternMng.sPatternColorNameArray = new[] { "Blue", "Green", "Orange", "Purple", "Red" };
			Add<SBulletStartParticleMng>(pRoot);
			// The enemy pattern group is placed at the origin.
			Patterns.Group(Make("Title_Enemy", pRoot), 0f, 0f);
		}
	}
}
