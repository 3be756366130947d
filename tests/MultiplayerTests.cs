/*
 * Drives the online part of the game through the Photon client. It covers choosing a nickname on
 * the title scene, the lobby's room cards, joining and creating rooms, and a multiplayer match
 * started by the master client. Rooms from other players are added with the room command. The
 * tests read PhotonNetwork's connection, room and player state alongside the game's components.
 * ToLobby is the shared path from the title scene to the lobby under the nickname Alice.
 */
using System.Linq;
using MBelvotecLibrary;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MultiplayerTests : GameTest
	{
		private static void ToLobby()
		{
			Open("2_TitleScene", 1f);
			// The two-second wait comes before the name is typed, since an immediate OK is
			// refused. The 2.5 s wait covers connecting and loading the lobby.
			Do("spawn 2_TitleScene/1_Prefabs/SNickNameSetPopupPrefab", "wait 2", "text NickNameLabel Alice", "tap SNickNameSetPopupPrefab OnOkReleaseEvent", "wait 2.5");
		}

		[Fact]
		public void Lobby_ConnectsWithTheNicknameListsRoomCardsAndJoins()
		{
			Open("2_TitleScene", 1f);
			// Tapping OK at once is refused and logged while the popup is shown on the title.
			Do("spawn 2_TitleScene/1_Prefabs/SNickNameSetPopupPrefab", "tap SNickNameSetPopupPrefab OnOkReleaseEvent");
			Assert.Contains("[Player] SNickNameSetPopupPrefab(Clone) takes no tap now", Lines);
			Assert.True(MMultiplexSingletonScene<STitleSceneMng>.I.bIsPopupOnTitle);
			// After the wait, OK with a typed name connects and sets the Photon player name. 2.5 s
			// later the lobby scene shows it and the client is inside the lobby.
			Do("wait 2", "text NickNameLabel Alice", "tap SNickNameSetPopupPrefab OnOkReleaseEvent");
			Assert.True(PhotonNetwork.connected);
			Assert.Equal("Alice", PhotonNetwork.playerName);
			Do("wait 2.5");
			Assert.Equal("5_MultiLobbyScene", Application.loadedLevelName);
			Assert.Equal("Alice", Commands.Find("NickNameLabel").GetComponent<UILabel>().text);
			Assert.True(PhotonNetwork.insideLobby);

			// The card labels read players over capacity. Bob at 1/4 can be joined, while Carol at
			// 4/4 has its collider off. The first card sits in the centre and the next to its
			// right.
			Do("room Bob 1 4", "room Carol 4 4", "wait 0.5");
			SRoomPanelPrefab[] pCardArray = GetAll<SRoomPanelPrefab>();
			Assert.Equal(new[] { "Bob", "Carol" }, pCardArray.Select(pCard => pCard.sRoomName));
			Assert.Equal(new[] { "1/4", "4/4" }, pCardArray.Select(pCard => pCard.pCurPlayerLabel[0].text));
			Assert.Equal(new[] { true, false }, pCardArray.Select(pCard => pCard.pBoxCollider.enabled));
			Assert.Equal(new[] { E_S_PANEL_SIDE.E_PANEL_CENTER, E_S_PANEL_SIDE.E_PANEL_RIGHT }, pCardArray.Select(pCard => pCard.ePanelSide));
			// A second rebuild scans only the new cards, and the centre card is drawn over its neighbours.
			Do("room Dave 2 4", "wait 0.5");
			pCardArray = GetAll<SRoomPanelPrefab>();
			Assert.Equal(pCardArray, SRoomPanelPrefabMng.I.pRoomPanelPrefabList);
			Assert.Equal(new[] { "Bob", "Carol", "Dave" }, pCardArray.Select(pCard => pCard.sRoomName));
			Assert.True(pCardArray[0].pMainContentWidgetArray[0].depth > pCardArray[1].pMainContentWidgetArray[0].depth);
			Assert.True(pCardArray[1].pMainContentWidgetArray[0].depth > pCardArray[2].pMainContentWidgetArray[0].depth);

			// Tapping a card joins Bob's room as the second, non-master player. It loads the multi
			// game scene with a locally owned character and clears bJoinRoom.
			Do("tap SRoomPanelPrefab", "wait 2");
			Assert.Equal("6_MultiGameScene", Application.loadedLevelName);
			Assert.Equal("Bob", PhotonNetwork.room.name);
			Assert.Equal(2, PhotonNetwork.room.playerCount);
			Assert.False(PhotonNetwork.isMasterClient);
			Assert.True(Get<SMultiCharacterStateMng>().pPhotonView.isMine);
			Assert.False(SNetworkPlayInfoMng.I.bJoinRoom);
			AssertClean();
		}

		[Fact]
		public void Lobby_CancellingTheNicknameFreesTheTitleMenu()
		{
			Open("2_TitleScene", 1f);
			// Cancel closes the popup without connecting, and a vertical swipe then moves the
			// title menu to index 1.
			Do("spawn 2_TitleScene/1_Prefabs/SNickNameSetPopupPrefab", "wait 2", "tap SNickNameSetPopupPrefab OnCancelReleaseEvent", "wait 1");
			Assert.Null(Get<SNickNameSetPopupPrefab>());
			Assert.False(PhotonNetwork.connected);
			Do("swipe 640 200 640 400");
			Assert.Equal(1, Get<STitleMenuSlideCtrl>().nTargetIndex);
		}

		[Fact]
		public void MultiGame_TheMasterStartsColoursAndPatternsGoByRPCAndHitsCount()
		{
			ToLobby();
			// Touch-follow is chosen before the room is created, so the match uses it.
			SSecurityPrefsMng.SetInt(SStaticData.Controller.FlexibleJoystick, 0);
			SSecurityPrefsMng.SetInt(SStaticData.Controller.TouchFollow, 1);
			// Creating a room names it after the player and makes this client the master.
			Do("tap SCreateRoomBtn", "wait 2");
			Assert.Equal("Alice", PhotonNetwork.room.name);
			Assert.True(PhotonNetwork.isMasterClient);
			SMultiCharacterStateMng pCharacter = Get<SMultiCharacterStateMng>();
			Assert.True(pCharacter.pPhotonView.isMine);
			Assert.Equal("Character", pCharacter.tag);

			// Escape starts the match from the master side, and a process overlay reads Creating
			// Patterns. By SMultiGameStartState there are two pattern groups and 16 bullets, the
			// room is hidden and closed, and the character has the colour held by the state
			// manager.
			Do("key Escape", "wait 0.1");
			Assert.Equal("Creating Patterns", Get<SProcessLoadingPrefabMng>().sLoadingStr);
			SMultiGameStateMng pStateMng = MMultiplexSingletonScene<SMultiGameStateMng>.I;
			WaitUntil(() => HasState(pStateMng.GetCurrentState(), "SMultiGameStartState"), 3f);
			Assert.Equal(2, Commands.Find("MultiGame_Enemy").transform.childCount);
			Assert.Equal(16, pStateMng.pBulletList.Count);
			Assert.False(PhotonNetwork.room.visible || PhotonNetwork.room.open);
			Assert.Equal(new[] { pCharacter }, pStateMng.pGameCharactersMultiStateList);
			Assert.Equal(pStateMng.eCharacterColor, pCharacter.eCharacterColor);
			Assert.Equal("Character_" + Get<SGameSceneSingletonMng>().sColorNameArray[(int)pCharacter.eCharacterColor], pCharacter.pUISprite.spriteName);
			Wait(1f);
			Assert.Null(Get<SProcessLoadingPrefabMng>());
			Assert.Contains(GetAll<SPatternCtrl>(), pPattern => pPattern.bIsExcuting);
			// Touch-follow goes 240 units a second towards the finger, 200 units away.
			Do("touch 1 640 360", "touch 1 940 360", "wait 0.25");
			// A quarter second at that speed gives 60 units, checked within 55 to 70.
			Assert.InRange(pCharacter.pTransform.localPosition.x, 55f, 70f);
			Do("touch 0");

			// Bullet 0 may or may not share the character's colour. Health is therefore 100 for a
			// matching bullet and 80 otherwise, and the HP label follows either way.
			WaitUntil(() => pCharacter.pCollider.enabled && GetAll<SCircleBullet>().Any(pBullet => pBullet.name == "SCircleBullet_0"), 10f);
			SCircleBullet pHit = GetAll<SCircleBullet>().First(pBullet => pBullet.name == "SCircleBullet_0");
			bool bSameColour = pHit.eEnemyColor == pCharacter.eCharacterColor;
			Do("hit SCircleBullet_0 CharacterCollider");
			Assert.Equal(bSameColour ? 100 : 80, pCharacter.nCharacterHealth);
			Assert.Equal(pCharacter.nCharacterHealth.ToString(), pCharacter.pCharacterHPMng.pNumLabel.text);
			Assert.False(pHit.gameObject.activeSelf);
			// Dying moves the character into SMultiCharacterDeadState, with its sprite and
			// collider off.
			HitUntil(() => pCharacter.nCharacterHealth <= 0);
			Wait(0.1f);
			Assert.True(HasState(pCharacter.GetCurrentState(), "SMultiCharacterDeadState"));
			Assert.False(pCharacter.pUISprite.enabled || pCharacter.pCollider.enabled);
			AssertClean();
		}
	}
}
