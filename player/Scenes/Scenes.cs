/*
 * Register maps each of the seven scene names to its Build method, then maps prefab paths to their
 * builders. The shared prefabs go first, then the title popup and the prefabs of the game, lobby
 * and multiplayer game scenes. Scene changes elsewhere in the game load scenes by these names.
 */
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Registers every scene and every Resources prefab the game loads with the engine stand-in.
	/// </summary>
	public static class Scenes
	{
		public static void Register()
		{
			EngineHost.RegisterScene("1_LogoScene", LogoScene.Build);
			EngineHost.RegisterScene("2_TitleScene", TitleScene.Build);
			EngineHost.RegisterScene("3_SettingScene", SettingScene.Build);
			EngineHost.RegisterScene("4_GameScene", GameScene.Build);
			EngineHost.RegisterScene("5_MultiLobbyScene", LobbyScene.Build);
			EngineHost.RegisterScene("6_MultiGameScene", MultiGameScene.Build);
			EngineHost.RegisterScene("7_TutorialScene", TutorialScene.Build);

			Common.RegisterPrefabs();
			EngineHost.RegisterPrefab("2_TitleScene/1_Prefabs/SNickNameSetPopupPrefab", TitleScene.NickNamePopup);
			GameScene.RegisterPrefabs();
			LobbyScene.RegisterPrefabs();
			MultiGameScene.RegisterPrefabs();
		}
	}
}
