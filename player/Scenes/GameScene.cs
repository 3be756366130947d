/*
 * Builds 4_GameScene by hand. Build makes the UI root and the scene's state with its manager,
 * calls Field, and then configures the pattern manager that Field created last: which groups to
 * spawn, when the music changes and the stage banners. Field, Center, Joystick and the gauge and
 * particle builders are public so that other scenes can build the same play field. RegisterPrefabs
 * maps paths under 4_GameScene/1_Prefabs to builders that fill a fresh root object. The group
 * names set in Build match the last part of the two registered group paths.
 */
using KolorizGPGS;
using MBelvotecLibrary;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// 4_GameScene, whose play field the tutorial shares, and the prefabs under
	/// Resources/4_GameScene/1_Prefabs.
	/// </summary>
	public static class GameScene
	{
		public static void Build()
		{
			GameObject pRoot = Common.UIRoot();
			SGameScene pScene = Add<SGameScene>(pRoot);
			// The scene state is the only entry in its manager's list.
			Add<SGameSceneMng>(pRoot).StateList.Add(pScene);
			GameObject pGame = Field(pRoot);

			// This is the manager made at the end of Field, so it must be filled after Field
			// returns.
			SPatternGameMng pPatternMng = pGame.GetComponentsInChildren<SPatternGameMng>()[0];
			pPatternMng.sCreateGroupName = new[] { "SPatternGroup_1", "SPatternGroup_2" };
			// Game_Stage1 plays from 0 s and Game_Stage2 from 60 s of play.
			pPatternMng.pBGMSoundCheck = new[]
			{
				new SBGMSoundCheck { fStartTime = 0f, sSoundName = "Game_Stage1" },
				new SBGMSoundCheck { fStartTime = 60f, sSoundName = "Game_Stage2" }
			};
			pPatternMng.pStageSpriteCheck = StageSpriteChecks();
			pPatternMng.fFallBackTime = 120f;
			pPatternMng.fFallBackAmount = 60f;
		}

		/// <summary>
		/// The four stage banners, each with its achievement, by play time.
		/// </summary>
		public static SStageSpriteCheck[] StageSpriteChecks()
		{
			// Index i pairs an achievement with a start time and sprite "Stage_(i+1)". For
			// example, at 30 s the banner is Stage_2 with the level 2 achievement.
			string[] sAchievementArray = { KolorizClass.achievement_level_1_clear, KolorizClass.achievement_level_2_clear, KolorizClass.achievement_level_3_clear, KolorizClass.achievement_wecome_to_our_last_level };
			float[] fStartTimeArray = { 0.5f, 30f, 60f, 90f };
			return Many(4, i => new SStageSpriteCheck { fStartTime = fStartTimeArray[i], sSpriteName = "Stage_" + (i + 1), sAchievementName = sAchievementArray[i] });
		}

		/// <summary>
		/// The play field: managers, the game states, the character with its HP gauge and effects,
		/// the joystick, the focus mode, score, combos, pools and the pattern manager.
		/// </summary>
		public static GameObject Field(GameObject pRoot)
		{
			Common.Fade(pRoot);
			Common.GameSingleton(pRoot);
			GameObject pGame = Make("Game", pRoot);
			// The camera UIRoot made, used below for the zoom, the render manager and the
			// viewport.
			Camera pCamera = pRoot.GetComponentsInChildren<Camera>()[0];

			// The character is built before the state manager, whose pCharacterMngArray needs it.
			SCharacterStateMng pCharacter = Character(pGame);
			SGameStateMng pStateMng = Add<SGameStateMng>(pRoot);
			// States are added in play order: enter, ready, start, normal, pause, over, exit.
			pStateMng.StateList.Add(Add<SGameEnterState>(pRoot));
			pStateMng.StateList.Add(Add<SGameReadyState>(pRoot));
			pStateMng.StateList.Add(Add<SGameStartState>(pRoot));
			pStateMng.StateList.Add(Add<SGameNormalState>(pRoot));
			pStateMng.StateList.Add(Add<SGamePauseState>(pRoot));
			pStateMng.StateList.Add(Add<SGameOverState>(pRoot));
			pStateMng.StateList.Add(Add<SGameExitState>(pRoot));
			pStateMng.fColorChangeTimeArray = new[] { 5f, 10f };
			pStateMng.fColorChangeTimeLoopArray = new[] { 6f, 4f };
			pStateMng.pCharacterMngArray = new[] { pCharacter };

			Joystick(pGame);
			Effects(pGame);

			// The background sprite is the one widget that the focus mode tints.
			Center(pRoot, pCamera, pCharacter.transform, Sprite(pGame, "Background", "Game_Background"));

			Add<SKillNSRenderManager>(pRoot).pCameraArray = new[] { pCamera };
			UIViewport pViewport = Add<UIViewport>(pRoot);
			// The viewport gets its own camera and copies the scene camera. Its corners are
			// (213,240) and (426.5,120) in Game's local units.
			pViewport.gameObject.AddComponent<Camera>();
			pViewport.sourceCamera = pCamera;
			pViewport.topLeft = At(Make("ViewportTopLeft", pGame), 213f, 240f).transform;
			pViewport.bottomRight = At(Make("ViewportBottomRight", pGame), 426.5f, 120f).transform;

			SGameBackgroundParticlePrefab pParticle = Add<SGameBackgroundParticlePrefab>(pGame);
			pParticle.pObject = pParticle.gameObject;
			pParticle.pRenderer = Renderer(pParticle.gameObject);
			// Sorting orders used on this field: background particle -2, shapes -1, radar 3,
			// change particles 4 and 5, bullet start particle 5, damage particle 4, die particle
			// 6.
			pParticle.nSortingOrder = -2;
			SGameBackgroundShapeParticlePrefab pShape = Add<SGameBackgroundShapeParticlePrefab>(pGame);
			pShape.pObject = pShape.gameObject;
			pShape.pRendererArray = new[] { Renderer(Make("Triangle", pShape.gameObject)), Renderer(Make("Square", pShape.gameObject)) };
			pShape.nSortingOrder = -1;

			// Made last, with a Game_Enemy child under it.
			Make("Game_Enemy", Add<SPatternGameMng>(pGame).gameObject);
			return pGame;
		}

		/// <summary>
		/// The focus mode: hit animation, camera zoom, slower time and music, tinted widgets.
		/// </summary>
		public static void Center(GameObject pRoot, Camera pCamera, Transform pCharacter, UIWidget pAffected)
		{
			SGameCenterMng pCenter = Add<SGameCenterMng>(pRoot);
			// Each from/to pair holds the normal value and the focused one. For example, the
			// camera value goes from 1 to 0.7 and the tint goes from white to light blue.
			pCenter.pGameCenterAnimation = Anim(pCenter.gameObject, 0.5f, "Game_HitAnimation");
			pCenter.pCameraTransformArray = new[] { pCamera.transform };
			pCenter.pCameraArray = new[] { pCamera };
			pCenter.pCharacterTransform = pCharacter;
			pCenter.fCameraFrom = 1f;
			pCenter.fCameraTo = 0.7f;
			pCenter.fTSFrom = 1f;
			pCenter.fTSTo = 0.5f;
			pCenter.fSoundFrom = 1f;
			pCenter.fSoundTo = 0.8f;
			pCenter.pFromColor = Color.white;
			pCenter.pToColor = new Color(0.6f, 0.8f, 1f);
			pCenter.pAffectSpriteArray = new[] { pAffected };

		}

		private static SCharacterStateMng Character(GameObject pGame)
		{
			SCharacterStateMng pCharacter = Add<SCharacterStateMng>(pGame);
			pCharacter.pUISprite = Sprite(pCharacter.gameObject, "CharacterSprite", "Character_Blue");
			pCharacter.pSpriteTransform = pCharacter.pUISprite.transform;
			UISprite pArrow = Sprite(pCharacter.gameObject, "CharacterArrow", "Character_Arrow");
			pCharacter.pArrowUISpriteArray = new[] { pArrow };
			// The collider sits on its own child tagged "Character", not on the character object.
			pCharacter.pCollider = Make("CharacterCollider", pCharacter.gameObject, "Character").AddComponent<Collider2D>();
			pCharacter.nCharacterMaxHealth = 100;
			pCharacter.fCharacterRotationSpeed = 3f;
			// A box 800 units wide and 440 high around the centre.
			pCharacter.sCharacterBorder = new SCharacterMovementBorder { fTop = 220f, fBottom = -220f, fRight = 400f, fLeft = -400f };
			// The current speed starts equal to the normal speed of (4,4). The additional speed is
			// (8,8).
			pCharacter.pCharacterNormalSpeedVec3 = pCharacter.pCharacterSpeedVec3 = V(4f, 4f);
			pCharacter.pCharacterAdditionalSpeedVec3 = V(8f, 8f);
			pCharacter.nAchieveSoundTrack = 1;

			// The four states each point back to the character manager and are listed as show up,
			// normal, dead, revive.
			SCharacterShowUpState pShowUp = Add<SCharacterShowUpState>(pCharacter.gameObject);
			pShowUp.pCharacterStateMng = pCharacter;
			SCharacterNormalState pNormal = Add<SCharacterNormalState>(pCharacter.gameObject);
			pNormal.pCharacterStateMng = pCharacter;
			// Made under Game rather than the character, so it does not move with the character.
			pNormal.pCharFollowTransform = Make("CharacterFollow", pGame).transform;
			pNormal.pCharArrowTransform = pArrow.transform;
			SCharacterDeadState pDead = Add<SCharacterDeadState>(pCharacter.gameObject);
			pDead.pCharacterStateMng = pCharacter;
			SCharacterReviveState pRevive = Add<SCharacterReviveState>(pCharacter.gameObject);
			pRevive.pCharacterStateMng = pCharacter;
			pCharacter.StateList.AddRange(new HState[] { pShowUp, pNormal, pDead, pRevive });

			pCharacter.pCharacterHPMng = HPGauge(pGame, pCharacter.transform);
			pCharacter.pCharacterRaderParticlePrefab = Rader(pGame, pCharacter.transform);
			pCharacter.pCharacterChangeParticlePrefabMng = ChangeParticle(pGame, pCharacter.transform);
			return pCharacter;
		}

		public static SCharacterHPMng HPGauge(GameObject pParent, Transform pCharacter)
		{
			SCharacterHPMng pGauge = Add<SCharacterHPMng>(pParent);
			pGauge.pCharTransform = pCharacter;
			pGauge.pFadeSprite = Sprite(pGauge.gameObject, "HPFade", "HP_Fade");
			pGauge.pBaseSprite = Sprite(pGauge.gameObject, "HPBase", "HP_Base");
			pGauge.pIconSprite = Sprite(pGauge.gameObject, "HPIcon", "HP_Icon");
			// The square starts invisible and fades in over 0.2 s.
			pGauge.pSquareSprite = Sprite(pGauge.gameObject, "HPSquare", "HP_Square", 0f);
			pGauge.pSquareTAlpha = Alpha(pGauge.pSquareSprite, 0f, 1f, 0.2f);
			// Starts at "100", matching the maximum health set above.
			pGauge.pNumLabel = Label(pGauge.gameObject, "HPLabel", "100");
			pGauge.fFadeOpenSpeed = 4f;
			pGauge.fOpenTimer = 2f;
			pGauge.nSquareEnlightCount = 2;
			return pGauge;
		}

		public static SCharacterRaderParticlePrefab Rader(GameObject pParent, Transform pCharacter)
		{
			SCharacterRaderParticlePrefab pRader = Add<SCharacterRaderParticlePrefab>(pParent);
			pRader.pFollowTransform = pCharacter;
			pRader.pCurveAnimation = pRader.gameObject.AddComponent<NcCurveAnimation>();
			pRader.pRenderer = Renderer(pRader.gameObject, 3);
			pRader.pScaleVec3 = V(1.5f, 1.5f, 1f);
			pRader.fWaitingTime = 1f;
			pRader.fAlphaAmend = 128f;
			return pRader;
		}

		public static SCharacterChangeParticlePrefabMng ChangeParticle(GameObject pParent, Transform pCharacter)
		{
			SCharacterChangeParticlePrefabMng pChange = Add<SCharacterChangeParticlePrefabMng>(pParent);
			pChange.pParentObject = pChange.gameObject;
			pChange.pParentTransform = pChange.transform;
			pChange.pFollowTransform = pCharacter;
			// Parallel arrays of two: index i in each array belongs to ChangeParticle_i.
			pChange.pParticleGameObject = Many(2, i => Make("ChangeParticle_" + i, pChange.gameObject));
			pChange.pParticleTransform = Many(2, i => pChange.pParticleGameObject[i].transform);
			pChange.pCurveAnimation = Many(2, i => pChange.pParticleGameObject[i].AddComponent<NcCurveAnimation>());
			pChange.pRenderer = Many(2, i => Renderer(pChange.pParticleGameObject[i]));
			pChange.pScaleVec3 = new[] { V(1f, 1f, 1f), V(2f, 2f, 1f) };
			pChange.nSortingOrder = new[] { 4, 5 };
			pChange.fAlphaAmend = 200f;
			// Both particles start inactive.
			foreach (GameObject pParticle in pChange.pParticleGameObject)
				pParticle.SetActive(false);
			return pChange;
		}

		/// <summary>
		/// The joystick: four sprites that grow and fade in while pressed, and the touch area whose
		/// collider is small until a touch begins.
		/// </summary>
		public static void Joystick(GameObject pGame)
		{
			SJoystickMng pJoystick = Add<SJoystickMng>(pGame);
			// Each sprite grows from its From size to its To size. For example, the background
			// goes from 100 to 160.
			pJoystick.pBackgroundUISprite = Sprite(pJoystick.gameObject, "JoystickBackground", "Joystick_Background", 0.01f);
			pJoystick.pLineUISprite = Sprite(pJoystick.gameObject, "JoystickLine", "Joystick_Line", 0.01f);
			pJoystick.pGradientBaseUISprite = Sprite(pJoystick.gameObject, "JoystickGradient", "Joystick_Gradient", 0.01f);
			pJoystick.pBackgroundFromVec2 = new Vector2(100f, 100f);
			pJoystick.pBackgroundToVec2 = new Vector2(160f, 160f);
			pJoystick.pLineFromVec2 = new Vector2(90f, 90f);
			pJoystick.pLineToVec2 = new Vector2(150f, 150f);
			pJoystick.pGradientBaseFromVec2 = new Vector2(80f, 80f);
			pJoystick.pGradientBaseToVec2 = new Vector2(140f, 140f);
			pJoystick.pStablePositionVec3 = V(-330f, -150f);
			// The touch area is 900 by 500 while pressed and 160 by 160 when released.
			pJoystick.pPressedVec3 = V(900f, 500f);
			pJoystick.pReleasedVec3 = V(160f, 160f);

			SJoystick pTouchArea = Add<SJoystick>(pJoystick.gameObject);
			pJoystick.pMainUISprite = Sprite(pTouchArea.gameObject, "JoystickThumb", "Joystick_Main", 0.01f);
			pTouchArea.pThumbTransform = pJoystick.pMainUISprite.transform;
			pTouchArea.fRadius = 60f;
			pJoystick.pJoystickCtrl = pTouchArea;
			pJoystick.pBoxCollider = Box(pTouchArea.gameObject);
			// The collider starts at the released size.
			pJoystick.pBoxCollider.size = pJoystick.pReleasedVec3;
		}

		public static void Effects(GameObject pGame)
		{
			SHitEffectMng pHit = Add<SHitEffectMng>(pGame);
			// The hit flash fades from 0.6 to 0 in 0.3 s.
			pHit.pTAlpha = Alpha(pHit.gameObject.AddComponent<UISprite>(), 0.6f, 0f, 0.3f);

			SScoreIndicatorMng pScore = Add<SScoreIndicatorMng>(pGame);
			// Six digits, each with a label, a transform and an animation at the same index. They
			// start disabled.
			pScore.pScoreLabel = Many(6, i => Label(pScore.gameObject, "ScoreDigit_" + i, "0"));
			pScore.pScoreTransform = Many(6, i => pScore.pScoreLabel[i].transform);
			pScore.pScoreAnimation = Many(6, i => Anim(pScore.pScoreLabel[i].gameObject, 0.3f, "Score_ZoomInAndOut"));
			foreach (UILabel pDigit in pScore.pScoreLabel)
				pDigit.enabled = false;
			pScore.fUpdateInterval = 0.05f;
			pScore.fLabelInterval = 30f;
			// These colours use 0-255 per channel, not 0-1.
			pScore.pBaseColor = new Vector4(255f, 255f, 255f, 255f);
			pScore.pChangeColor = new Vector4(255f, 220f, 0f, 255f);

			SGameComboMng pCombo = Add<SGameComboMng>(pGame);
			UISprite[] pComboSpriteArray = Many(5, i => Sprite(pCombo.gameObject, "Combo_" + (i + 1), "Combo_" + (i + 1), 0f));
			pCombo.pComboTransformArray = Many(5, i => pComboSpriteArray[i].transform);
			pCombo.pComboTScaleArray = Many(5, i => Scale(pComboSpriteArray[i], Vector3.one, Vector3.one, 0.2f));
			pCombo.pComboTAlphaArray = Many(5, i => Alpha(pComboSpriteArray[i], 0f, 1f, 0.3f));
			// Combo sprite i gets colour kind i, from 0 to 4.
			pCombo.eColorArray = Many(5, i => (E_S_GAME_OBJECT_COLOR_KIND)i);
			pCombo.nComboInterval = 10;
			pCombo.nComboSort = 5;
			pCombo.fComboScaleTime = 0.2f;
			pCombo.fComboAlphaTime = 0.3f;
			pCombo.fComboExistTime = 0.5f;
			pCombo.pFirstScaleFrom = V(0.5f, 0.5f, 1f);
			pCombo.pFirstScaleTo = V(1.2f, 1.2f, 1f);
			pCombo.pSecondScaleFrom = V(1.2f, 1.2f, 1f);
			pCombo.pSeconScaleTo = V(1.6f, 1.6f, 1f);

			Add<SBulletStartParticleMng>(pGame);
			Add<SCharacterDamageParticleMng>(pGame);
			Add<SCharacterDieParticlePrefabMng>(pGame);
			Add<SLabelETCMng>(pGame);
			Make("0_HPIncreaseContent", pGame);
			Make("1_HPDecreaseContent", pGame);

			SStageSpriteMng pStage = Add<SStageSpriteMng>(pGame);
			pStage.pStageSprite = pStage.gameObject.AddComponent<UISprite>();
			pStage.pStageSprite.alpha = 0f;
			pStage.pStageSpriteTAlpha = Alpha(pStage.pStageSprite, 0f, 1f, 1f);
			// The stage fade goes from 0.5 to 0 over 1 s while the banner goes from 0 to 1.
			pStage.pFadeSpriteTAlpha = Alpha(Sprite(pStage.gameObject, "StageFade", "Stage_Fade", 0f), 0.5f, 0f, 1f);
		}

		#region Prefabs
		public static void RegisterPrefabs()
		{
			const string sPath = "4_GameScene/1_Prefabs/";
			// Each group is built by Patterns.Group with its own pair of numbers.
			EngineHost.RegisterPrefab(sPath + "0_Enemy/5_Group/SPatternGroup_1", pRoot => Patterns.Group(pRoot, 0f, 60f));
			EngineHost.RegisterPrefab(sPath + "0_Enemy/5_Group/SPatternGroup_2", pRoot => Patterns.Group(pRoot, 30f, 120f));
			EngineHost.RegisterPrefab(sPath + "1_Popup/SPausePopupPrefab", PausePopup);
			// The revive version gets Revive and Exit buttons; the single version gets only Exit.
			EngineHost.RegisterPrefab(sPath + "1_Popup/SResultPopupPrefab", pRoot => ResultPopup(pRoot, true));
			EngineHost.RegisterPrefab(sPath + "1_Popup/SResultPopupSinglePrefab", pRoot => ResultPopup(pRoot, false));
			// Increases are tinted green and decreases red.
			EngineHost.RegisterPrefab(sPath + "2_Common/SHPIncreaseLabelPrefab", pRoot => HPLabel(pRoot, new Color(0.3f, 1f, 0.3f)));
			EngineHost.RegisterPrefab(sPath + "2_Common/SHPDecreaseLabelPrefab", pRoot => HPLabel(pRoot, new Color(1f, 0.3f, 0.3f)));
			EngineHost.RegisterPrefab(sPath + "3_Particle/SBulletStartParticlePrefab", BulletStartParticle);
			EngineHost.RegisterPrefab(sPath + "3_Particle/SCharacterDamageParticlePrefab", DamageParticle);
			EngineHost.RegisterPrefab(sPath + "3_Particle/SCharacterDieParticlePrefab", DieParticle);
		}

		/// <summary>
		/// A popup button that appears by its animations, in real time, and is tappable at the end.
		/// </summary>
		private static Animation Button(GameObject pParent, string sName, out BoxCollider pCollider)
		{
			GameObject pButton = Make(sName, pParent);
			Animation pAnimation = Anim(pButton, 0.3f, "Button_BaseAfter", "Button_LineAppearance", "Button_IconAppearance", "Button_AllStationary", "Button_AllDisappear");
			SButtonAppearanceCtrl pAppearance = pButton.AddComponent<SButtonAppearanceCtrl>();
			// The collider starts switched off, so tapping the button before it is enabled prints
			// that it takes no tap now.
			pAppearance.pCollider = pCollider = Box(pButton, false);
			// One Animation serves all four fields and holds all five clips, each 0.3 s long.
			pAppearance.pAllAnimation = pAppearance.pBaseAnimation = pAppearance.pLineAnimation = pAppearance.pIconAnimation = pAnimation;
			pAppearance.fStartDelay = 0.1f;
			pAppearance.bDoRealtimeAnimation = true;
			return pAnimation;
		}

		private static void PausePopup(GameObject pRoot)
		{
			SPausePopupPrefab pPopup = Own(pRoot.AddComponent<SPausePopupPrefab>());
			pPopup.pBackAnimation = Anim(Make("Back", pRoot), 0.4f, "Back_Appearance", "Back_Disappear");
			BoxCollider pCollider;
			// pCollider is reused for each button. It sits on the button object, so the button
			// script goes there too.
			pPopup.pResumeButtonAnimation = Button(pRoot, "SPauseResumeButton", out pCollider);
			SPauseResumeButton pResume = pCollider.gameObject.AddComponent<SPauseResumeButton>();
			pResume.pPopup = pPopup;
			pResume.pCollider = pCollider;
			pPopup.pRetryButtonAnimation = Button(pRoot, "SPauseRetryButton", out pCollider);
			pCollider.gameObject.AddComponent<SPauseRetryButton>();
			pPopup.pSettingButtonAnimation = Button(pRoot, "SPauseSettingButton", out pCollider);
			pCollider.gameObject.AddComponent<SPauseSettingButton>();
			pPopup.pMenuButtonAnimation = Anim(Make("Menu", pRoot), 0.3f, "Button_AllDisappear");
			pPopup.pResumeObject = pResume.gameObject;
			pPopup.pRetryResumeObject = pPopup.pRetryButtonAnimation.gameObject;
			pPopup.pSettingObject = pPopup.pSettingButtonAnimation.gameObject;
			pPopup.pMenuObject = pPopup.pMenuButtonAnimation.gameObject;
		}

		private static void ResultPopup(GameObject pRoot, bool bRevive)
		{
			SResultPopupPrefab pPopup = pRoot.AddComponent<SResultPopupPrefab>();
			pPopup.pScoreLabel = Label(pRoot, "ScoreLabel");
			foreach (string sButton in bRevive ? new[] { "ReviveButton", "ExitButton" } : new[] { "ExitButton" })
			{
				BoxCollider pCollider;
				Button(pRoot, sButton, out pCollider);
				SResultPopupButton pButton = pCollider.gameObject.AddComponent<SResultPopupButton>();
				pButton.pPopup = pPopup;
				pButton.pCollider = pCollider;
				// The flag is true only for ReviveButton.
				pButton.bIsReviveButton = sButton == "ReviveButton";
			}
		}

		private static void HPLabel(GameObject pRoot, Color pColor)
		{
			SIncLabelCtrl pLabel = pRoot.AddComponent<SIncLabelCtrl>();
			pLabel.pIncTransform = pRoot.transform;
			pLabel.pIncLabel = Label(pRoot, "HPLabel");
			// Over 0.8 s the label fades from 1 to 0 and rises from y 40 to 80. Its scale goes
			// from 1.3 to 1 and its colour from white to the tint, each in 0.3 s.
			pLabel.pIncTAlpha = Alpha(pLabel.pIncLabel, 1f, 0f, 0.8f);
			pLabel.pIncTScale = Scale(pLabel.pIncLabel, V(1.3f, 1.3f, 1f), Vector3.one, 0.3f);
			pLabel.pIncTPosition = Position(pLabel.pIncLabel, V(0f, 40f), V(0f, 80f), 0.8f);
			pLabel.pIncTColor = pLabel.pIncLabel.gameObject.AddComponent<TweenColor>();
			pLabel.pIncTColor.from = Color.white;
			pLabel.pIncTColor.to = pColor;
			pLabel.pIncTColor.duration = 0.3f;
		}

		private static void BulletStartParticle(GameObject pRoot)
		{
			SBulletStartParticlePrefab pParticle = Own(pRoot.AddComponent<SBulletStartParticlePrefab>());
			GameObject pChild = Make("Particle", pRoot);
			pParticle.pParticleObjectArray = new[] { pChild };
			pParticle.pEmitterArray = new[] { pChild.AddComponent<ParticleEmitter>() };
			pParticle.pRendererArray = new[] { Renderer(pChild) };
			pParticle.nSortingOrder = 5;
			pParticle.fAlphaAmend = 200f;
		}

		private static void DamageParticle(GameObject pRoot)
		{
			SCharacterDamageParticlePrefab pParticle = Own(pRoot.AddComponent<SCharacterDamageParticlePrefab>());
			pParticle.pParticleEmitter = pRoot.AddComponent<ParticleEmitter>();
			// The renderer and the script both get sorting order 4.
			pParticle.pRenderer = Renderer(pRoot, 4);
			pParticle.nSortingOrder = 4;
			pParticle.fAlphaAmend = 255f;
			pParticle.fPlayTime = 0.5f;
		}

		private static void DieParticle(GameObject pRoot)
		{
			SCharacterDieParticlePrefab pParticle = Own(pRoot.AddComponent<SCharacterDieParticlePrefab>());
			pParticle.pRenderer = Renderer(pRoot, 6);
			pParticle.nSortingOrder = 6;
		}
		#endregion
	}
}
