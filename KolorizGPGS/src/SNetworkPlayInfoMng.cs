using UnityEngine;
using MBelvotecLibrary;

/// <summary>
/// The game's glue to Photon: the nickname, the room to create or join, the lobby's room cards, and
/// this player's character once in a room.
/// </summary>
public class SNetworkPlayInfoMng : HSingleton<SNetworkPlayInfoMng>
{
	#region Value
	public bool bCreateRoom;
	public bool bJoinRoom;
	public string sJoinRoomName;
	public string sNetworkNickName;

	private bool bRoomListChanged;
	#endregion

	protected SNetworkPlayInfoMng() { }

	#region Connection
	public void ConnectPhotonServer()
	{
		PhotonNetwork.playerName = sNetworkNickName;
		PhotonNetwork.ConnectUsingSettings("1.0");
	}

	public void JoinPhotonLobby()
	{
		PhotonNetwork.JoinLobby();
	}

	public void CreatePhotonRoom()
	{
		PhotonNetwork.CreateRoom(sNetworkNickName);
	}

	public void JoinPhotonRoom()
	{
		PhotonNetwork.JoinRoom(sJoinRoomName);
	}
	#endregion

	#region Lobby
	/// <summary>
	/// Called each lobby frame; the cards are rebuilt only when the room list changed since the
	/// last pull.
	/// </summary>
	public void PullPhotonLobbyRooms()
	{
		if (!bRoomListChanged)
			return;
		bRoomListChanged = false;
		PhotonRoomListUpdate();
	}

	/// <summary>
	/// One card per room; the panel's update takes the old cards away.
	/// </summary>
	public void PhotonRoomListUpdate()
	{
		foreach (RoomInfo pRoom in PhotonNetwork.GetRoomList())
		{
			GameObject pCard = HSingleton<HPrefabMng>.I.CreateOverlapPrefab(SRoomPanelPrefabMng.I.pGameObject.name, E_H_RESOURCELOAD.E_5_MultiLobbyScene, "SRoomPanelPrefab");
			pCard.GetComponent<SRoomPanelPrefab>().SetRoomPanel(pRoom.name, pRoom.playerCount, pRoom.maxPlayers, pRoom);
		}
		SRoomPanelPrefabMng.I.StartPanelUpdate();
	}

	void OnReceivedRoomListUpdate()
	{
		bRoomListChanged = true;
	}
	#endregion

	#region Room
	public void InstantiatePhotonGamePattern()
	{
		PhotonNetwork.Instantiate("6_MultiGameScene/1_Prefabs/SPatternGameMng", Vector3.zero, Quaternion.identity, 0);
	}

	void OnJoinedRoom()
	{
		bCreateRoom = false;
		bJoinRoom = false;
		PhotonNetwork.Instantiate("6_MultiGameScene/1_Prefabs/SMultiCharacter", Vector3.zero, Quaternion.identity, 0);
	}
	#endregion
}
