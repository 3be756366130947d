/*
 * Builds the networked game scene and registers the prefabs that players spawn over the network.
 * Build marks the game singleton as multiplayer and adds a state manager with a PhotonView and its
 * enter, ready and start states in that order. It then adds a disabled holder for the colour
 * schedule and reuses the joystick, effects and centring parts of the single-player game scene.
 * RegisterPrefabs links prefab paths to builders for the character, the pattern manager and two
 * pattern groups, each group with its own PhotonView.
 */
using MBelvotecLibrary;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// 6_MultiGameScene and its network prefabs. Photon instantiates the characters and the pattern
	/// manager at the root, so this scene counts in UI units: its root is not scaled and its camera
	/// shows 480 units of height.
	/// </summary>
	public static class MultiGameScene
	{
		private const string sPath = "6_MultiGameScene/1_Prefabs/";

		public static void Build()
		{
			GameObject pRoot = Common.UIRoot();
			pRoot.transform.localScale = Vector3.one;
			// Takes the first camera under the root, and indexing fails if the root has none.
			Camera pCamera = pRoot.GetComponentsInChildren<Camera>()[0];
			// An orthographic size is half the visible height, so 240 shows 480 units.
			pCamera.orthographicSize = 240f;
			Common.Fade(pRoot);
			Common.GameSingleton(pRoot).bIsMultiGame = true;
			GameObject pGame = Make("Game", pRoot);

			SMultiGameStateMng pStateMng = Add<SMultiGameStateMng>(pRoot);
			pStateMng.pPhotonView = pStateMng.gameObject.AddComponent<PhotonView>();
			pStateMng.StateList.Add(Add<SMultiGameEnterState>(pRoot));
			pStateMng.StateList.Add(Add<SMultiGameReadyState>(pRoot));
			pStateMng.StateList.Add(Add<SMultiGameStartState>(pRoot));

			// Holds the colour schedule that the multiplayer states read; it runs no state itself.
			SGameStateMng pSchedule = Add<SGameStateMng>(pRoot);
			pSchedule.enabled = false;
			pSchedule.fColorChangeTimeArray = new[] { 5f, 10f };
			pSchedule.fColorChangeTimeLoopArray = new[] { 6f, 4f };
			pSchedule.StateList.Add(Add<SGameOverState>(pRoot));

			GameScene.Joystick(pGame);
			GameScene.Effects(pGame);
			GameScene.Center(pRoot, pCamera, null, Sprite(pGame, "Background", "Game_Background"));
			Make("MultiGame_Enemy", pGame);
		}

		public static void RegisterPrefabs()
		{
			EngineHost.RegisterPrefab(sPath + "SMultiCharacter", Character);
			EngineHost.RegisterPrefab(sPath + "SPatternGameMng", PatternGameMng);
			for (int i = 1; i <= 2; i++)
			{
				float fMinimumTime = i == 1 ? 0f : 30f;
				// fMinimumTime is declared inside the loop body, so each lambda keeps its own
				// value: group 1 runs 0 to 90 and group 2 runs 30 to 120.
				EngineHost.RegisterPrefab(sPath + "0_MultiGameGroup/SPatternGroup_" + i, pRoot =>
				{
					pRoot.AddComponent<PhotonView>();
					Patterns.Group(pRoot, fMinimumTime, fMinimumTime + 90f);
				});
			}
		}

		/// <summary>
		/// A player's character; its HP gauge, radar and follow point are roots of their own beside
		/// it, as they follow its position.
		/// </summary>
		private static void Character(GameObject pRoot)
		{
			// The character root and its collider child both carry the "Character" tag.
			pRoot.tag = "Character";
			SMultiCharacterStateMng pCharacter = Own(pRoot.AddComponent<SMultiCharacterStateMng>());
			pCharacter.pPhotonView = pRoot.AddComponent<PhotonView>();
			pCharacter.pPhotonTransformView = pRoot.AddComponent<PhotonTransformView>();
			pCharacter.pUISprite = Sprite(pRoot, "CharacterSprite", "Character_Blue");
			pCharacter.pSpriteTransform = pCharacter.pUISprite.transform;
			UISprite pArrow = Sprite(pRoot, "CharacterArrow", "Character_Arrow");
			pCharacter.pArrowUISpriteArray = new[] { pArrow };
			pCharacter.pCollider = Make("CharacterCollider", pRoot, "Character").AddComponent<Collider2D>();
			pCharacter.nCharacterMaxHealth = 100;
			pCharacter.fCharacterRotationSpeed = 3f;
			// The border keeps the character 20 units inside the ±240 visible height and ±400
			// across.
			pCharacter.sCharacterBorder = new SCharacterMovementBorder { fTop = 220f, fBottom = -220f, fRight = 400f, fLeft = -400f };
			// Normal and current speed start equal at 240, while the additional speed is double
			// that at 480.
			pCharacter.pCharacterNormalSpeedVec3 = pCharacter.pCharacterSpeedVec3 = V(240f, 240f);
			pCharacter.pCharacterAdditionalSpeedVec3 = V(480f, 480f);
			pCharacter.nAchieveSoundTrack = 1;

			SMultiCharacterShowUpState pShowUp = Add<SMultiCharacterShowUpState>(pRoot);
			pShowUp.pCharacterStateMng = pCharacter;
			SMultiCharacterNormalState pNormal = Add<SMultiCharacterNormalState>(pRoot);
			pNormal.pCharacterStateMng = pCharacter;
			pNormal.pCharFollowTransform = Make("CharacterFollow").transform;
			pNormal.pCharArrowObj = pArrow.gameObject;
			pNormal.pCharArrowTransform = pArrow.transform;
			pCharacter.pMultiNormalState = pNormal;
			SMultiCharacterDeadState pDead = Add<SMultiCharacterDeadState>(pRoot);
			pDead.pCharacterStateMng = pCharacter;
			// The list order is show-up, normal, dead.
			pCharacter.StateList.AddRange(new HState[] { pShowUp, pNormal, pDead });

			pCharacter.pCharacterHPMng = GameScene.HPGauge(null, pRoot.transform);
			pCharacter.pCharacterRaderParticlePrefab = GameScene.Rader(null, pRoot.transform);
			// Unlike the HP gauge and the radar, the change particle takes the character root as
			// its parent.
			pCharacter.pCharacterChangeParticlePrefabMng = GameScene.ChangeParticle(pRoot, pRoot.transform);
		}

		private static void PatternGameMng(GameObject pRoot)
		{
			SPatternGameMng pPatternMng = pRoot.AddComponent<SPatternGameMng>();
			pPatternMng.pPhotonView = pRoot.AddComponent<PhotonView>();
			// These names match the pattern group prefabs registered above as SPatternGroup_1 and
			// SPatternGroup_2.
			pPatternMng.sCreateGroupName = new[] { "SPatternGroup_1", "SPatternGroup_2" };
			// The single check names Game_Stage1, one of the music clips made in LogoScene.
			pPatternMng.pBGMSoundCheck = new[] { new SBGMSoundCheck { fStartTime = 0f, sSoundName = "Game_Stage1" } };
			pPatternMng.pStageSpriteCheck = GameScene.StageSpriteChecks();
			pPatternMng.fFallBackTime = 120f;
			pPatternMng.fFallBackAmount = 60f;
		}
	}
}
