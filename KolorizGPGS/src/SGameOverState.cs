/*
 * Handles game over. In the game scene it plays the character's death particles, stops the score
 * counter and clears the HP indicator. In any scene it releases the joystick and sets bIsGameOver.
 * Back in the game scene, it then opens the result popup, using the single variant once the player
 * has already revived.
 */
using MBelvotecLibrary;
using UnityEngine;

public class SGameOverState : HState
{
	public override void Enter(params object[] oParams)
	{
		if (Application.loadedLevelName.Equals("4_GameScene"))
		{
			HSingleton<SCharacterDieParticlePrefabMng>.I.ExcuteDieParticle(MMultiplexSingletonScene<SCharacterStateMng>.I);
			HSingleton<SScoreIndicatorMng>.I.StopLabelUpdate();
			HSingleton<SCharacterHPMng>.I.ForceEraseHPIndicator();
		}

		HSingleton<SJoystickMng>.I.pJoystickCtrl.mPressed = false;
		HSingleton<SGameSceneSingletonMng>.I.bIsGameOver = true;

		if (Application.loadedLevelName.Equals("4_GameScene"))
		{
			if (!HSingleton<SGameSceneSingletonMng>.I.bIsRevived)
			{
				HSingleton<HPrefabMng>.I.CreateOverlapPrefab(
					"PopupOffset",
					E_H_RESOURCELOAD.E_4_GameScene,
					"1_Popup/SResultPopupPrefab", -1f, string.Empty, string.Empty);
			}
			else
			{
				HSingleton<HPrefabMng>.I.CreateOverlapPrefab(
					"PopupOffset",
					E_H_RESOURCELOAD.E_4_GameScene,
					"1_Popup/SResultPopupSinglePrefab", -1f, string.Empty, string.Empty);
			}
		}
	}

	public override void Execute()
	{
	}

	public override void Exit()
	{
	}
	
	void OnDestroy()
	{
	}
}
