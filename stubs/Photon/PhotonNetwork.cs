// Stand-in for Photon Unity Networking (PhotonNetwork, RoomInfo, Room), not Photon itself: an
// in-process stand-in for the game's server with one local client. Connecting, joining the lobby,
// creating a room and joining an open one with space succeed at once and send PUN's callbacks to
// every script; the client that created a room is its master. The host can add rooms that other players made.
using System.Collections.Generic;
using UnityEngine;

public class RoomInfo
{
	public string name;
	public int playerCount;
	public byte maxPlayers;
	public bool open = true;
	public bool visible = true;
}

public class Room : RoomInfo
{
}

public static class PhotonNetwork
{
	private static readonly List<RoomInfo> pRoomList = new List<RoomInfo>();

	public static string playerName = string.Empty;
	public static bool connected { get; private set; }
	public static bool insideLobby { get; private set; }
	public static bool isMasterClient { get; private set; }
	public static Room room { get; private set; }

	static PhotonNetwork()
	{
		EngineHost.pResetEvent += Reset;
	}

	private static void Reset()
	{
		pRoomList.Clear();
		playerName = string.Empty;
		connected = false;
		insideLobby = false;
		isMasterClient = false;
		room = null;
	}

	/// <summary>
	/// Each PUN callback goes to every script of every active object.
	/// </summary>
	private static void SendCallback(string sCallback)
	{
		Debug.Log("[Photon] " + sCallback);
		foreach (Object pObject in Object.FindObjectsOfType(typeof(GameObject)))
			((GameObject)pObject).SendMessage(sCallback, null, SendMessageOptions.DontRequireReceiver);
	}

	public static bool ConnectUsingSettings(string sGameVersion)
	{
		connected = true;
		SendCallback("OnConnectedToMaster");
		return true;
	}

	public static bool JoinLobby()
	{
		insideLobby = true;
		SendCallback("OnJoinedLobby");
		SendCallback("OnReceivedRoomListUpdate");
		return true;
	}

	public static RoomInfo[] GetRoomList()
	{
		return pRoomList.ToArray();
	}

	public static bool CreateRoom(string sRoomName)
	{
		insideLobby = false;
		room = new Room { name = sRoomName, playerCount = 1, maxPlayers = 4 };
		isMasterClient = true;
		SendCallback("OnCreatedRoom");
		SendCallback("OnJoinedRoom");
		return true;
	}

	/// <summary>
	/// Joins a room another player made; this client is not its master.
	/// </summary>
	public static bool JoinRoom(string sRoomName)
	{
		RoomInfo pInfo = pRoomList.Find(pRoom => pRoom.name == sRoomName);
		if (pInfo == null || !pInfo.open || (pInfo.maxPlayers > 0 && pInfo.playerCount >= pInfo.maxPlayers))
		{
			Debug.LogError("[Photon] join failed: " + sRoomName);
			SendCallback("OnPhotonJoinRoomFailed");
			return false;
		}
		insideLobby = false;
		pInfo.playerCount++;
		room = new Room { name = pInfo.name, playerCount = pInfo.playerCount, maxPlayers = pInfo.maxPlayers };
		isMasterClient = false;
		SendCallback("OnJoinedRoom");
		return true;
	}

	/// <summary>
	/// Instantiates the Resources prefab on this client, with its photon views marked as mine.
	/// </summary>
	public static GameObject Instantiate(string sPrefabName, Vector3 pPosition, Quaternion pRotation, byte nGroup)
	{
		GameObject pObject = (GameObject)Object.Instantiate(Resources.Load(sPrefabName), pPosition, pRotation);
		foreach (PhotonView pView in pObject.GetComponentsInChildren<PhotonView>(true))
			pView.isMine = true;
		return pObject;
	}

	#region Host

	/// <summary>
	/// A room that another player made; the lobby hears of it at once.
	/// </summary>
	public static void AddRoom(string sRoomName, int nPlayerCount, int nMaxPlayers)
	{
		pRoomList.Add(new RoomInfo { name = sRoomName, playerCount = nPlayerCount, maxPlayers = (byte)nMaxPlayers });
		if (insideLobby)
			SendCallback("OnReceivedRoomListUpdate");
	}

	#endregion
}
