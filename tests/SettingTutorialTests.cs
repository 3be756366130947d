/*
 * Drives the setting and tutorial scenes through the GameTest harness with scripted commands such
 * as tap, key, drag and wait. It then checks sprites, collider states, stored preferences and log
 * lines. The settings test follows one chosen value from the dropdown into the stored preferences,
 * then into the game scene's managers, and back into the settings label after the scene is
 * reopened. The tutorial test checks that the character starts in its normal state with input and
 * enemies held back, and that the scene can be left through its change-scene button.
 */
using System.Linq;
using MBelvotecLibrary;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SettingTutorialTests : GameTest
	{
		[Fact]
		public void Settings_TabsDropdownsOneStoredChoiceThatTheGameReads()
		{
			Open("3_SettingScene", 1f);
			Assert.Null(Commands.Find("GraphicPanel"));
			Do("tap SSettingSideBtn_Graphic");
			Assert.False(GameObject.Find("ControlPanel") != null);
			Assert.Equal("Setting_Graphic_Press", Commands.Find("SSettingSideBtn_Graphic").GetComponent<UISprite>().spriteName);
			Assert.Equal("Setting_Control_Normal", Commands.Find("SSettingSideBtn_Control").GetComponent<UISprite>().spriteName);

			// Before the dropdown is opened its menu items take no tap, and the player logs that
			// refusal instead of acting.
			Do("tap SDropDownMenu_QualityLow");
			Assert.Contains("[Player] SDropDownMenu_QualityLow takes no tap now", Lines);
			Do("tap SDropDownBtn_Quality");
			SDropDownMenu[] pMenuArray = Commands.Find("SDropDownBtn_Quality").GetComponentsInChildren<SDropDownMenu>();
			// On a fresh run only the first item, the stored default, carries a check mark.
			Assert.Equal(new[] { true, false, false, false }, pMenuArray.Select(pMenu => pMenu.pCheckSprite.enabled));
			Do("tap SDropDownBtn_ShockWave");
			// Opening a second dropdown turns off the first dropdown's item colliders.
			Assert.False(pMenuArray[0].pBoxCol.enabled);
			Do("tap SDropDownBtn_Quality", "tap SDropDownMenu_QualityLow");
			// The stored choice is one-hot, so choosing the low item sets only the last of the
			// four quality keys to 1.
			Assert.Equal(new[] { 0, 0, 0, 1 }, SStaticData.QualityStringArray.Select(Pref));
			Assert.Equal("Low", Commands.Find("QualityLabel").GetComponent<UILabel>().text);
			Assert.False(pMenuArray[3].pBoxCol.enabled);

			Do("tap SSettingSideBtn_Control", "tap SDropDownBtn_Controller", "tap SDropDownMenu_ControllerTouchFollow");
			Assert.Equal(new[] { 0, 0, 1 }, SStaticData.ControllerStringArray.Select(Pref));
			Do("tap SSettingSideBtn_Facebook");
			Assert.Contains("[OpenURL] https://www.facebook.com/Velnerel", Lines);

			Do("key Escape", "wait 1");
			Assert.Equal("2_TitleScene", Application.loadedLevelName);
			Open("4_GameScene", 0.5f);
			// The game scene reads the stored quality into its manager as enum value 3, the same
			// index that was set to 1 in the preferences.
			Assert.Equal((E_S_GAME_QUALITY)3, Get<SGameSceneSingletonMng>().eGameQuality);
			Assert.Equal(E_S_CHAR_MOVE_TYPE.E_BY_TOUCH_FOLLOW, Get<SCharacterStateMng>().eCharMoveType);
			Open("3_SettingScene", 1f);
			Do("tap SSettingSideBtn_Graphic");
			Assert.Equal("Low", Commands.Find("QualityLabel").GetComponent<UILabel>().text);
			Do("tap SSettingExitBtn", "key Escape", "wait 1");
			Assert.Equal("2_TitleScene", Application.loadedLevelName);
			AssertClean();
		}

		[Fact]
		public void Tutorial_TheCharacterPlaysWithoutPatternsAndTheTutorialParts()
		{
			Open("7_TutorialScene", 3f);
			SCharacterStateMng pCharacter = MMultiplexSingletonScene<SCharacterStateMng>.I;
			Assert.True(HasState(pCharacter.GetCurrentState(), "SCharacterNormalState"));
			Assert.Equal(E_S_CHAR_MOVE_TYPE.E_BY_JOYSTICK, pCharacter.eCharMoveType);
			// The tutorial starts with the joystick collider off and the game center locked, which
			// is why the drag below leaves the character where it was.
			Assert.False(Get<SJoystickMng>().pBoxCollider.enabled);
			Assert.True(Get<SGameCenterMng>().bIsTutorialLock);
			Assert.Equal(0, Commands.Find("Game_Enemy").transform.childCount);
			Assert.DoesNotContain(GetAll<UILabel>(), pLabel => pLabel.name.StartsWith("ScoreDigit") && pLabel.enabled);

			STutorialFocusAnimation pFocus = Get<STutorialFocusAnimation>();
			Assert.Equal("Game", pFocus.transform.parent.name);
			int nWidth = pFocus.pSprite.width;
			// The focus animation changes its sprite width over time, so the width must differ
			// after a 0.3 second wait.
			Wait(0.3f);
			Assert.NotEqual(nWidth, pFocus.pSprite.width);

			Assert.True(Commands.Find("TextBox").activeSelf);
			Assert.True(Commands.Find("TextPanel").GetComponent<UISprite>().alpha > 0.9f);
			Vector3 pPosition = pCharacter.pTransform.localPosition;
			Do("drag SJoystick 60 0", "wait 0.5");
			Assert.Equal(pPosition, pCharacter.pTransform.localPosition);

			// A two-finger touch held for one second and then released must leave the time scale
			// at 1.
			Do("touch 2 600 300", "wait 1", "touch 0");
			Assert.Equal(1f, Time.timeScale);
			Do("tap SChangeSceneBtn", "wait 1");
			Assert.Equal("2_TitleScene", Application.loadedLevelName);
			AssertClean();
		}
	}
}
