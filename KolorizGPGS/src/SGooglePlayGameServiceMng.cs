using UnityEngine;
using MBelvotecLibrary;

/// <summary>
/// Achievements and the leaderboard, through the engine's social service.
/// </summary>
public class SGooglePlayGameServiceMng : HSingleton<SGooglePlayGameServiceMng>
{
	protected SGooglePlayGameServiceMng() { }

	void Start()
	{
		Social.localUser.Authenticate(bSuccess => Debug.Log("Sign-in " + (bSuccess ? "succeeded" : "failed")));
	}

	public void ClearAchievements(string sId)
	{
		Social.ReportProgress(sId, 100.0, bSuccess => { });
	}

	public void ShowLeaderBoardGPGS()
	{
		Social.ShowLeaderboardUI();
	}
}
