/*
 * Builds the multiplayer lobby from code and registers its room card prefab. Build adds the scene
 * component and fills its header widgets, then adds a grid manager for room cards. It finishes
 * with a lobby manager that holds the scene component as its state and keeps the colliders of the
 * create and refresh buttons. RoomCard fills a room card's fields: a main copy and a shadow copy
 * of the card sprite, name label and player label, plus the tilt, scale and alpha targets for
 * centred and side positions.
 */
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// 5_MultiLobbyScene: the nickname header, the room carousel and the create button, and the room
	/// card prefab.
	/// </summary>
	public static class LobbyScene
	{
		public static void Build()
		{
			GameObject pRoot = Common.UIRoot();
			Common.Fade(pRoot);

			SMultiLobbyScene pScene = Add<SMultiLobbyScene>(pRoot);
			UISprite pMessage = Sprite(pRoot, "Message", "Lobby_Message", 0f);
			// The message fades in over the same 0.4 as its move from y 200 down to y 160.
			pScene.pMessageTAlpha = Alpha(pMessage, 0f, 1f, 0.4f);
			pScene.pMessageTPos = Position(pMessage, V(0f, 200f), V(0f, 160f), 0.4f);
			pScene.pMessageBoxTAlpha = Alpha(Sprite(pRoot, "MessageBox", "Lobby_MessageBox", 0f), 0f, 1f, 0.4f);
			pScene.pHomeTAlpha = Alpha(Sprite(pRoot, "Home", "Lobby_Home", 0f), 0f, 1f, 0.4f);
			// Box gives the home sprite its collider, and SChangeSceneBtn on that object gets
			// 2_TitleScene, a scene name listed in Scenes.Register.
			Box(pScene.pHomeTAlpha.gameObject);
			pScene.pHomeTAlpha.gameObject.AddComponent<SChangeSceneBtn>().sLoadLevelName = "2_TitleScene";
			pScene.pHomeBoxTAlpha = Alpha(Sprite(pRoot, "HomeBox", "Lobby_HomeBox", 0f), 0f, 1f, 0.4f);
			pScene.pNickNameLabel = Label(pRoot, "NickNameLabel");
			// The sub header sits at x -300, y 200 in root units.
			pScene.pSubHeaderTransform = At(Make("SubHeader", pRoot), -300f, 200f).transform;

			SRoomPanelPrefabMng pRooms = Add<SRoomPanelPrefabMng>(pRoot);
			pRooms.pGameObject = Make("SRoomPanelGrid", pRooms.gameObject);
			// The grid and the centring component share the one grid object, with cells 300 units
			// apart.
			pRooms.pGrid = pRooms.pGameObject.AddComponent<UIGrid>();
			pRooms.pGrid.cellWidth = 300f;
			pRooms.pCenterOnChild = pRooms.pGameObject.AddComponent<UICenterOnChild>();

			SMultiLobbySceneMng pMng = Add<SMultiLobbySceneMng>(pRoot);
			pMng.StateList.Add(pScene);
			// The create button's collider is element 0 and the refresh button's is element 1.
			pMng.pEnterColArr = new[] { Box(Add<SCreateRoomBtn>(pRoot).gameObject), Box(Add<SRefreshRoomBtn>(pRoot).gameObject) };
		}

		public static void RegisterPrefabs()
		{
			EngineHost.RegisterPrefab("5_MultiLobbyScene/1_Prefabs/SRoomPanelPrefab", RoomCard);
		}

		/// <summary>
		/// The centred card is upright, whole and on top; the others turn away, shrink and fade.
		/// </summary>
		private static void RoomCard(GameObject pRoot)
		{
			SRoomPanelPrefab pCard = Own(pRoot.AddComponent<SRoomPanelPrefab>());
			pCard.pBoxCollider = Box(pRoot);
			pCard.pAllContentTransform = Make("AllContent", pRoot).transform;
			GameObject pMain = Make("MainContent", pCard.pAllContentTransform.gameObject);
			GameObject pShadow = Make("ShadowContent", pCard.pAllContentTransform.gameObject);
			pCard.pMainContentTransform = pMain.transform;
			pCard.pShadowContentTransform = pShadow.transform;
			// Index 0 of each label pair lies under the main content and index 1 under the shadow
			// content.
			pCard.pNameLabel = new[] { Label(pMain, "NameLabel"), Label(pShadow, "NameShadowLabel") };
			pCard.pCurPlayerLabel = new[] { Label(pMain, "PlayerLabel"), Label(pShadow, "PlayerShadowLabel") };
			// Both widget arrays keep the order card, name, player, so each slot lines up with
			// nWidgetDepthArray.
			pCard.pMainContentWidgetArray = new UIWidget[] { Sprite(pMain, "Card", "Room_Card"), pCard.pNameLabel[0], pCard.pCurPlayerLabel[0] };
			pCard.pShadowContentWidgetArray = new UIWidget[] { Sprite(pShadow, "CardShadow", "Room_CardShadow"), pCard.pNameLabel[1], pCard.pCurPlayerLabel[1] };
			pCard.nWidgetDepthArray = new[] { 0, 1, 2 };
			pCard.nWidgetCount = 5;
			pCard.fRotationSpeed = 10f;
			// A left card turns +30 degrees about Y and a right card -30.
			pCard.pLeftRotationVec3 = V(0f, 30f);
			pCard.pRightRotationVec3 = V(0f, -30f);
			pCard.pCenterScaleVec3 = Vector3.one;
			// Side cards shrink to 0.8 in X and Y, with Z left at 1.
			pCard.pNonCenterScaleVec3 = V(0.8f, 0.8f, 1f);
			pCard.fAlphaSpeed = 10f;
			pCard.fCenterMainAlpha = 1f;
			// The centred main content is fully opaque over a half-alpha shadow, while side cards
			// drop to 0.6 main and 0.2 shadow.
			pCard.fCenterShadowAlpha = 0.5f;
			pCard.fLeftMainAlpha = pCard.fRightMainAlpha = 0.6f;
			pCard.fLeftShadowAlpha = pCard.fRightShadowAlpha = 0.2f;
		}
	}
}
