/*
 * On release, asks the Google Play Games service manager to show the leaderboard.
 */
using UnityEngine;

using MBelvotecLibrary;

public class STitleRankingBtn : MonoBehaviour {
	
	public void OnReleaseEvent() {
		HSingleton<SGooglePlayGameServiceMng>.I.ShowLeaderBoardGPGS();
	}
	
}
