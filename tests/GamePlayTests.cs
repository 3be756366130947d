/*
 * Plays the single-player game through the GameTest command layer. Scenes are loaded, and touches,
 * drags, key presses and bullet hits are typed as text commands. The assertions then read the live
 * components the game's managers updated. The tests cover the game start, the three movement
 * schemes chosen through encrypted preferences, hits and the slow-motion focus mode, death with
 * one revive, and pause with its three exits. They also cover animation running at a time scale of
 * zero, the viewport camera and the loading overlays. Most tests end with AssertClean, which fails
 * on any logged error or exception line.
 */
using System.Linq;
using MBelvotecLibrary;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class GamePlayTests : GameTest
	{
		/// <summary>
		/// Read through the singleton on every access, so after a reload, such as the retry in the
		/// pause test, it gives the new scene's manager.
		/// </summary>
		private static SGameStateMng StateMng { get { return MMultiplexSingletonScene<SGameStateMng>.I; } }

		[Fact]
		public void GameStart_LoadsTheGroupsFadesInAndPlaysAMovableCharacter()
		{
			// OpenGame waits for SGameNormalState. By then both pattern groups are instantiated
			// under Game_Enemy and the fade sprite has reached zero alpha.
			SCharacterStateMng pCharacter = OpenGame();
			Assert.Equal(new[] { "SPatternGroup_1(Clone)", "SPatternGroup_2(Clone)" }, Enumerable.Range(0, 2).Select(i => Commands.Find("Game_Enemy").transform.GetChild(i).name));
			Assert.Equal(0f, Commands.Find("SFadePrefabMng").GetComponent<UISprite>().alpha);
			Assert.True(HasState(pCharacter.GetCurrentState(), "SCharacterNormalState"));
			Wait(0.1f);
			Assert.Contains(GetAll<SPatternCtrl>(), pPattern => pPattern.bIsExcuting);

			// The joystick position fits a screen centre at 640,360 and a factor of 2/3 from
			// pixels to UI units: (300-640)*2/3 ≈ -226.67 and (200-360)*2/3 ≈ -106.67. After half
			// a second of a 30-unit drag, the character has moved 50 to 70 units along x.
			Do("touch 1 300 200", "drag SJoystick 30 0", "wait 0.5");
			Assert.True(Vector3.Distance(new Vector3(-226.67f, -106.67f), Get<SJoystickMng>().pTransform.localPosition) < 0.1f);
			Assert.InRange(pCharacter.pTransform.localPosition.x, 50f, 70f);
			// A full 100-unit drag held for three seconds leaves x at exactly 400, so movement
			// stops at that value.
			Do("drag SJoystick 100 0", "wait 3");
			Assert.Equal(400f, pCharacter.pTransform.localPosition.x);
			Do("release SJoystick", "touch 0");
			// Releasing the joystick and lifting the touch resets its x reading to zero.
			Assert.Equal(0f, Get<SJoystickMng>().pJoystickCtrl.joyStickPosX);

			// About 1.5 s later the colour has changed without any input. The sprite name follows
			// sColorNameArray, and the character is invincible with its collider off.
			E_S_GAME_OBJECT_COLOR_KIND eColor = pCharacter.eCharacterColor;
			Wait(1.5f);
			Assert.NotEqual(eColor, pCharacter.eCharacterColor);
			Assert.Equal("Character_" + Get<SGameSceneSingletonMng>().sColorNameArray[(int)pCharacter.eCharacterColor], pCharacter.pUISprite.spriteName);
			Assert.True(pCharacter.bIsInvincible);
			Assert.False(pCharacter.pCollider.enabled);
			AssertClean();
		}

		[Fact]
		public void Movement_FixedJoystickAndTouchFollow()
		{
			// The short first wait comes before the preferences are written, which the game scene
			// then reads on opening. Here the fixed joystick is on and the flexible one is off.
			Wait(0.1f);
			SSecurityPrefsMng.SetInt(SStaticData.Controller.FlexibleJoystick, 0);
			SSecurityPrefsMng.SetInt(SStaticData.Controller.StableJoystick, 1);
			OpenGame();
			SJoystickMng pJoystick = Get<SJoystickMng>();
			// A fixed joystick stays at its home position (-330,-150), with its collider at the
			// pressed size and full alpha. A touch far away at 900,600 does not move it, and
			// dragging down 60 moves the character down into the range -220 to -200.
			Assert.Equal(new Vector3(-330f, -150f), pJoystick.pTransform.localPosition);
			Assert.Equal(pJoystick.pPressedVec3, pJoystick.pBoxCollider.size);
			Assert.Equal(1f, pJoystick.pMainUISprite.alpha);
			Do("touch 1 900 600", "drag SJoystick 0 -60", "wait 1");
			Assert.Equal(new Vector3(-330f, -150f), pJoystick.pTransform.localPosition);
			Assert.InRange(Get<SCharacterStateMng>().pTransform.localPosition.y, -220f, -200f);
			Do("release SJoystick", "touch 0");

			// Touch-follow replaces the fixed joystick before the scene is reopened. Moving the
			// finger from the centre to 940,360 pulls the character to (200,0), which is 300
			// pixels times 2/3.
			SSecurityPrefsMng.SetInt(SStaticData.Controller.StableJoystick, 0);
			SSecurityPrefsMng.SetInt(SStaticData.Controller.TouchFollow, 1);
			SCharacterStateMng pCharacter = OpenGame();
			Do("touch 1 640 360", "touch 1 940 360", "wait 1");
			Assert.Equal(new Vector3(200f, 0f), pCharacter.pTransform.localPosition);
			// A new touch that is lifted straight away moves x only slightly below 200. The normal
			// state's follow transform ends exactly on the character.
			Do("touch 1 640 200", "touch 0", "wait 1");
			Assert.InRange(pCharacter.pTransform.localPosition.x, 194f, 198f);
			Assert.Equal(pCharacter.pTransform.localPosition, GetAll<SCharacterNormalState>()[0].pCharFollowTransform.localPosition);
		}

		[Fact]
		public void Hits_SameColourCuresAndScoresOthersDamageAndTheFocusModeDrains()
		{
			SCharacterStateMng pCharacter = OpenGame();
			SGameSceneSingletonMng pScene = Get<SGameSceneSingletonMng>();
			// By 0.6 s the first stage has begun: its sprite is shown, the level-1 achievement is
			// logged with 100, and the stage music plays on source 0.
			Wait(0.6f);
			Assert.Equal("Stage_1", Get<SStageSpriteMng>().pStageSprite.spriteName);
			Assert.Contains("[Social] achievement YOUR_ACHIEVEMENT_LEVEL_1_CLEAR_ID 100", Lines);
			Assert.Equal("Game_Stage1", GameObject.Find("AudioManager").GetComponents<AudioSource>()[0].clip.name);

			// SCircleBullet_Same shares the character's colour. Hitting it keeps health at 100,
			// adds 10 to the score, starts the combo at 1, disables the bullet and shows "+ 5" in
			// the increase label.
			SCircleBullet pSame = GetAll<SCircleBullet>().Single(pBullet => pBullet.name == "SCircleBullet_Same");
			Assert.Equal(pCharacter.eCharacterColor, pSame.eEnemyColor);
			int nScore = pScene.nGameScore;
			Do("hit SCircleBullet_Same CharacterCollider");
			Assert.Equal(100, pCharacter.nCharacterHealth);
			Assert.Equal(nScore + 10, pScene.nGameScore);
			Assert.Equal(1, pCharacter.nCombo);
			Assert.False(pSame.gameObject.activeSelf);
			Assert.Equal("+ 5", Commands.Find("0_HPIncreaseContent").GetComponentsInChildren<UILabel>()[0].text);

			// A bullet of another colour takes 20 health and resets the combo to 0. Both the
			// decrease label and the HP number show the change.
			Do("hit SCircleBullet_0 CharacterCollider");
			Assert.Equal(80, pCharacter.nCharacterHealth);
			Assert.Equal(0, pCharacter.nCombo);
			Assert.Equal("- 20", Commands.Find("1_HPDecreaseContent").GetComponentsInChildren<UILabel>()[0].text);
			Assert.Equal("80", Get<SCharacterHPMng>().pNumLabel.text);

			// Holding a second touch for 2.2 s turns on the focus mode. The time scale drops into
			// 0.5 to 0.7, the mode's timer tracks the held time, and health drains by one, from 80
			// to 79. Lifting every touch ends the mode and brings the scale back near 1.
			Do("touch 2 600 300", "wait 2.2");
			SGameCenterMng pCenter = Get<SGameCenterMng>();
			Assert.True(pCenter.bIsActive);
			Assert.InRange(Time.timeScale, 0.5f, 0.7f);
			Assert.InRange(pCenter.fTimerAll, 2.1f, 2.3f);
			Assert.Equal(79, pCharacter.nCharacterHealth);
			Do("touch 0", "wait 2");
			Assert.False(pCenter.bIsActive);
			Assert.InRange(Time.timeScale, 0.95f, 1f);
			AssertClean();
		}

		[Fact]
		public void Death_ShowsTheResultRevivesOnceThenExitsToTheTitle()
		{
			SCharacterStateMng pCharacter = OpenGame();
			// The popup is awaited after health reaches zero because it appears shortly after
			// death, not at once.
			HitUntil(() => pCharacter.nCharacterHealth <= 0);
			WaitUntil(() => Get<SResultPopupPrefab>() != null, 1f);
			Assert.True(HasState(StateMng.GetCurrentState(), "SGameOverState"));
			Assert.True(HasState(pCharacter.GetCurrentState(), "SCharacterDeadState"));
			Assert.False(pCharacter.pUISprite.enabled || pCharacter.pCollider.enabled);
			Assert.True(Get<SGameSceneSingletonMng>().bIsGameOver);
			Assert.Equal(Get<SGameSceneSingletonMng>().nGameScore.ToString(), Get<SResultPopupPrefab>().pScoreLabel.text);
			Assert.Single(GetAll<SCharacterDieParticlePrefab>());

			// Tapped straight after the popup appears, ReviveButton is refused, as the log line
			// shows. The accepted tap comes after a one-second wait.
			Do("tap ReviveButton");
			Assert.Contains("[Player] ReviveButton takes no tap now", Lines);
			// A forced erase of the gauge once it has closed, as a dead state does, leaves it free to open.
			SCharacterHPMng pGauge = Get<SCharacterHPMng>();
			WaitUntil(() => !pGauge.bIsOpened && !pGauge.bIsOpening, 2f);
			pGauge.ForceEraseHPIndicator();
			// The accepted revive closes the popup and sets health to 50. The gauge reopens with
			// its number, and both state machines leave their game-over and dead states.
			Do("wait 1", "tap ReviveButton", "wait 1");
			Assert.Null(Get<SResultPopupPrefab>());
			Assert.Equal(50, pCharacter.nCharacterHealth);
			Assert.True(pGauge.bIsOpened && pGauge.pNumLabel.enabled);
			Assert.True(HasState(pCharacter.GetCurrentState(), "SCharacterNormalState"));
			Assert.False(HasState(StateMng.GetCurrentState(), "SGameOverState"));
			Assert.False(Get<SGameSceneSingletonMng>().bIsGameOver);

			// A second death shows the single-button result popup with no ReviveButton, so the
			// revive is offered only once.
			HitUntil(() => pCharacter.nCharacterHealth <= 0);
			WaitUntil(() => Get<SResultPopupPrefab>() != null, 1f);
			Assert.Equal("SResultPopupSinglePrefab(Clone)", Get<SResultPopupPrefab>().name);
			Assert.Null(Commands.Find("ReviveButton"));
			// ExitButton is tapped twice, and the second tap is refused and logged. Exactly one
			// InGameData analytics line is sent, recording that stage 1 was reached and the revive
			// was used, before the title scene loads.
			Do("wait 1", "tap ExitButton", "tap ExitButton", "wait 1");
			Assert.Contains("[Player] ExitButton takes no tap now", Lines);
			Assert.Single(Lines, sLine => sLine.StartsWith("[Analytics] InGameData"));
			Assert.Contains(Lines, sLine => sLine.StartsWith("[Analytics] InGameData {PlayCountPerAll=0, Stage1Reached=True") && sLine.EndsWith("ReviveUsed=True}"));
			Assert.Equal("2_TitleScene", Application.loadedLevelName);
			AssertClean();
		}

		[Fact]
		public void Pause_FreezesTheGameAndResumesRetriesOrOpensTheSettings()
		{
			OpenGame();
			AudioSource pMusic = GameObject.Find("AudioManager").GetComponents<AudioSource>()[0];
			// Even after two Escape presses in a row there is exactly one pause popup. The time
			// scale is 0, and a second later the music has stopped.
			Do("key Escape", "key Escape");
			Assert.True(HasState(StateMng.GetCurrentState(), "SGamePauseState"));
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Get<SGameSceneSingletonMng>().bIsGamePaused);
			Assert.Single(GetAll<SPausePopupPrefab>());
			Wait(1f);
			Assert.False(pMusic.isPlaying);

			// Resume removes the popup, restores a time scale of 1 and restarts the music on the
			// same source.
			Do("tap SPauseResumeButton", "wait 1");
			Assert.Null(Get<SPausePopupPrefab>());
			Assert.Equal(1f, Time.timeScale);
			Assert.False(Get<SGameSceneSingletonMng>().bIsGamePaused);
			Assert.False(HasState(StateMng.GetCurrentState(), "SGamePauseState"));
			Assert.True(pMusic.isPlaying);

			SGameStateMng pOld = StateMng;
			// Retry reloads 4_GameScene, so the state manager singleton is a new object. The time
			// scale is back to 1 although the game was paused.
			Do("key Escape", "wait 1", "tap SPauseRetryButton", "wait 1");
			Assert.NotSame(pOld, StateMng);
			Assert.Equal("4_GameScene", Application.loadedLevelName);
			Assert.Equal(1f, Time.timeScale);

			// The test waits for the reloaded scene's normal state before pausing again. The
			// setting button then leaves for 3_SettingScene, again with a time scale of 1.
			WaitUntil(() => HasState(StateMng.GetCurrentState(), "SGameNormalState"));
			Do("key Escape", "wait 1", "tap SPauseSettingButton", "wait 1");
			Assert.Equal("3_SettingScene", Application.loadedLevelName);
			Assert.Equal(1f, Time.timeScale);
			AssertClean();
		}

		[Fact]
		public void RealTimeAnimation_PlaysWhileTimeIsStopped()
		{
			OpenGame();
			// 0.2 s after Escape, the appear animation is partway through (normalized time 0.2 to
			// 0.5) and the resume collider is still off. Both change later while Time.timeScale
			// stays 0, so the popup animates on real time.
			Do("key Escape", "wait 0.2");
			SPausePopupPrefab pPopup = Get<SPausePopupPrefab>();
			BoxCollider pResume = Commands.Find("SPauseResumeButton").GetComponent<BoxCollider>();
			Assert.False(pPopup.bIsOpenedSuccessfully || pResume.enabled);
			Assert.InRange(pPopup.pBackAnimation["Back_Appearance"].normalizedTime, 0.2f, 0.5f);
			Wait(0.6f);
			Assert.Equal(0f, Time.timeScale);
			Assert.True(pPopup.bIsOpenedSuccessfully && pResume.enabled);

			// The disappear animation also advances 0.2 s after the tap while the time scale is
			// still 0.
			Do("tap SPauseResumeButton", "wait 0.2");
			Assert.InRange(pPopup.pBackAnimation["Back_Disappear"].normalizedTime, 0.2f, 0.6f);
			Assert.Equal(0f, Time.timeScale);
		}

		[Fact]
		public void ViewportCamera_FollowsItsCornersOnTheSourceCamera()
		{
			// The viewport camera covers the top-right quarter of the screen, and its orthographic
			// size equals the rect height, 0.25.
			Open("4_GameScene", 0.1f);
			Camera pCamera = Commands.Find("UIViewport").GetComponent<Camera>();
			Assert.Equal(0.7496f, pCamera.rect.x, 3);
			Assert.Equal(0.75f, pCamera.rect.y, 3);
			Assert.Equal(0.2502f, pCamera.rect.width, 3);
			Assert.Equal(0.25f, pCamera.rect.height, 3);
			Assert.Equal(0.25f, pCamera.orthographicSize, 3);

			// Moving the bottom-right corner object to local y 0 makes the rect start halfway up,
			// at y 0.5. The height becomes 1 - 0.5 = 0.5, and the orthographic size follows it to
			// 0.5.
			Commands.Find("ViewportBottomRight").transform.localPosition = new Vector3(426.5f, 0f);
			Wait(0.1f);
			Assert.Equal(0.5f, pCamera.rect.y, 3);
			Assert.Equal(0.5f, pCamera.orthographicSize, 3);
		}

		[Fact]
		public void LoadingOverlays_ShowATipACountingLabelAndFadeAway()
		{
			// 0.1 s after loading, the overlay's back is fading in (alpha 0.05 to 0.3), the tip
			// spans more than one line, its objects sit on the UI layer, and the ad banner has
			// been shown.
			Open("4_GameScene", 0.1f);
			SLoadingPrefabMng pLoading = Get<SLoadingPrefabMng>();
			UIWidget pBack = pLoading.pBackTAlpha.GetComponent<UIWidget>();
			Assert.InRange(pBack.alpha, 0.05f, 0.3f);
			Assert.Contains("\n", pLoading.pTipLabel.text);
			Assert.Equal(Common.nUILayer, pLoading.pGameObjectArray[0].layer);
			Assert.Contains("[Log] [Ads] banner shown", Lines);
			// The label gains a dot on a timer: two dots after 0.65 s more, three 0.3 s later. By
			// then the back is fully opaque.
			Do("wait 0.65");
			Assert.Equal("Loading..", pLoading.pLoadingLabel.text);
			Do("wait 0.3");
			Assert.Equal("Loading...", pLoading.pLoadingLabel.text);
			Assert.Equal(1f, pBack.alpha);
			// Once pBackTAlpha is enabled again, the alpha is near half 0.35 s later. The overlay
			// then destroys itself, and the last banner log line reports it hidden.
			WaitUntil(() => pLoading.pBackTAlpha.enabled, 2f);
			Do("wait 0.35");
			Assert.InRange(pBack.alpha, 0.4f, 0.6f);
			WaitUntil(() => pLoading == null, 1f);
			Assert.Equal("[Log] [Ads] banner hidden", Lines.Last(sLine => sLine.Contains("banner")));

			// Asking CreatePrefab for the process overlay's path returns the existing object, so
			// only one copy lives. Its label adds dots to the given text. After
			// DestroySProcessLoadingPrefab it fades for about 0.8 s before the object is gone.
			HSingleton<HPrefabMng>.I.CreateSProcessLoadingPrefab();
			HSingleton<SProcessLoadingPrefabMng>.I.SetLoadingString("Creating Patterns");
			SProcessLoadingPrefabMng pProcess = Get<SProcessLoadingPrefabMng>();
			Assert.Same(pProcess.gameObject, HSingleton<HPrefabMng>.I.CreatePrefab("PopupOffset", E_H_RESOURCELOAD.E_0_Common, "SProcessLoadingPrefabMng"));
			Do("wait 0.95");
			Assert.Equal("Creating Patterns..", pProcess.pLoadingLabel.text);
			HSingleton<HPrefabMng>.I.DestroySProcessLoadingPrefab();
			Do("wait 0.35");
			Assert.InRange(pProcess.pBackTAlpha.GetComponent<UIWidget>().alpha, 0.4f, 0.6f);
			Do("wait 0.45");
			Assert.True(pProcess == null);
		}
	}
}
