/*
 * Runs the main play state. In the game scene, entry starts the character and pattern creation
 * unless the player has revived, then changes the character's colour on a schedule. The schedule
 * goes once through fColorChangeTimeArray and then cycles fColorChangeTimeLoopArray without end.
 * In the tutorial scene, entry sets up the tutorial text instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MBelvotecLibrary;
using UnityEngine;

public class SGameNormalState : HState
{
	public override void Enter(params object[] oParams)
	{
		if (Application.loadedLevelName.Equals("4_GameScene"))
		{
			EnterNormalStateInGameScene();
		}
		else if (Application.loadedLevelName.Equals("7_TutorialScene"))
		{
			EnterNormalStateInTutorial();
		}
	}

	public override void Execute()
	{
		// The back key pauses, as it acts in the other scenes.
		if (Input.GetKeyDown(KeyCode.Escape))
			MMultiplexSingletonScene<SGameStateMng>.I.AddState("SGamePauseState");
	}
	
	public override void Exit()
	{
		StopAllCoroutines();
	}

	void EnterNormalStateInGameScene()
	{
		// After a revive, the character state change and the pattern start are skipped, and only
		// the colour schedule restarts.
		if (!HSingleton<SGameSceneSingletonMng>.I.bIsRevived)
		{
			MMultiplexSingletonScene<SCharacterStateMng>.I.ChangeState("SCharacterNormalState");
			HSingleton<SPatternGameMng>.I.StartPatternCreate();
		}
		StartCoroutine(CharacterColorUpdateByOrder());
	}

	void EnterNormalStateInTutorial()
	{
		MMultiplexSingletonScene<SCharacterStateMng>.I.ChangeState("SCharacterNormalState");
		// The joystick's collider is switched off while the tutorial text box animates.
		HSingleton<SJoystickMng>.I.pBoxCollider.enabled = false;
		HSingleton<STutorialTextBoxAnimation>.I.StartAnimation();
	}

	IEnumerator CharacterColorUpdateByOrder()
	{
		int nSequence = 0;
		float fTime = 0.0f;

		while (true)
		{
			yield return null;
			// While bIsGamePaused is set, fTime stops advancing, so the schedule freezes.
			if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused)
				continue;

			// Entries are times from the start of this coroutine, since fTime is never reduced
			// here. With {2, 5}, the colour changes about 2 s and 5 s after entry.
			if (fTime >= MMultiplexSingletonScene<SGameStateMng>.I.fColorChangeTimeArray[nSequence])
			{
				MMultiplexSingletonScene<SCharacterStateMng>.I.ChangeCharacterColor(false);
				nSequence++;

				if (nSequence >= MMultiplexSingletonScene<SGameStateMng>.I.fColorChangeTimeArray.Length)
				{
					break;
				}
			}
			fTime += Time.deltaTime;
		}
		// Started by name; StopAllCoroutines in Exit stops it too.
		StartCoroutine("CharacterColorUpdateAsLoop");
	}

	IEnumerator CharacterColorUpdateAsLoop()
	{
		int nSequence = 0;
		float fTime = 0.0f;

		while (true)
		{
			yield return null;
			if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused)
				continue;

			if (fTime >= MMultiplexSingletonScene<SGameStateMng>.I.fColorChangeTimeLoopArray[nSequence])
			{
				// Here entries are intervals. Subtracting the threshold carries any overshoot into
				// the next wait, so {1, 3} changes colour after 1 s, then 3 s, then 1 s again.
				fTime -= MMultiplexSingletonScene<SGameStateMng>.I.fColorChangeTimeLoopArray[nSequence];
				MMultiplexSingletonScene<SCharacterStateMng>.I.ChangeCharacterColor(false);
				nSequence++;

				if (nSequence >= MMultiplexSingletonScene<SGameStateMng>.I.fColorChangeTimeLoopArray.Length)
				{
					nSequence = 0;
				}
			}
			fTime += Time.deltaTime;
		}
	}

	void OnDestroy()
	{
		StopAllCoroutines();
	}
}
