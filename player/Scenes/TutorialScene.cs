/*
 * Builds the tutorial on top of the game's play field from GameScene.Field. It adds a tutorial
 * scene state in its manager, a text box that starts hidden and scales its panel open, two focus
 * rings at one spot, and a button whose target scene is 2_TitleScene. Unlike the title and
 * settings builds, no fade is added.
 */
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// 7_TutorialScene: the game's play field without patterns, a text box, a focus highlight and a
	/// button back to the title.
	/// </summary>
	public static class TutorialScene
	{
		public static void Build()
		{
			GameObject pRoot = Common.UIRoot();
			STutorialScene pScene = Add<STutorialScene>(pRoot);
			Add<STutorialSceneMng>(pRoot).StateList.Add(pScene);
			GameObject pGame = GameScene.Field(pRoot);

			STutorialTextBoxAnimation pText = Add<STutorialTextBoxAnimation>(pGame);
			pText.pObject = Make("TextBox", pText.gameObject);
			pText.pPanelSprite = Sprite(pText.pObject, "TextPanel", "Tutorial_Panel", 0f);
			pText.pStringSprite = Sprite(pText.pObject, "TextString", "Tutorial_Move", 0f);
			// The panel scales from (1, 0, 1) to full size over 0.5, so it opens vertically. The
			// text box stays inactive until something shows it.
			pText.pBoxTScale = Scale(pText.pPanelSprite, V(1f, 0f, 1f), Vector3.one, 0.5f);
			pText.fStartDelay = 0.3f;
			pText.pObject.SetActive(false);

			SFocusPrefab pFocus = Add<SFocusPrefab>(At(Make("FocusHolder", pGame), -330f, -150f));
			// Two rings share one holder and the same settings. The second starts 0.5 later, and
			// each grows from 60 to 140 while fading from 1 to 0.
			for (int i = 0; i < 2; i++)
			{
				STutorialFocusAnimation pAnimation = Add<STutorialFocusAnimation>(pFocus.gameObject, "STutorialFocusAnimation_" + i);
				pAnimation.pFocusPrefab = pFocus;
				pAnimation.pSprite = pAnimation.gameObject.AddComponent<UISprite>();
				pAnimation.pStartSizeVec3 = V(60f, 60f);
				pAnimation.pEndSizeVec3 = V(140f, 140f);
				pAnimation.fStartAlpha = 1f;
				pAnimation.fEndAlpha = 0f;
				pAnimation.fStartDelay = 0.5f * i;
			}

			Add<SChangeSceneBtn>(pRoot).sLoadLevelName = "2_TitleScene";
		}
	}
}
