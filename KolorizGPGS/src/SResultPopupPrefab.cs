using UnityEngine;
using MBelvotecLibrary;

/// <summary>
/// The result popup that SGameOverState creates: it shows the score, and its buttons revive the
/// character (the first popup only) or leave for the title.
/// </summary>
public class SResultPopupPrefab : MonoBehaviour
{
	[Header("Developer Variables")]
	public UILabel pScoreLabel;

	void Start()
	{
		pScoreLabel.text = HSingleton<SGameSceneSingletonMng>.I.nGameScore.ToString();
	}

	public void OnReviveReleaseEvent()
	{
		HSingleton<HPrefabMng>.I.DestroyPrefab(gameObject);
		MMultiplexSingletonScene<SCharacterStateMng>.I.ChangeState("SCharacterReviveState");
	}

	public void OnExitReleaseEvent()
	{
		HSingleton<SAnalyticsMng>.I.GameEnd();
		MMultiplexSingletonScene<SGameStateMng>.I.ChangeState("SGameExitState");
	}
}
