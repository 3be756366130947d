/*
 * Brings the character back after game over through a coroutine started by Enter. It flags the
 * revive, shows the sprite and arrows again and clears bIsGameOver. Then, one fixed-update tick
 * apart, it restarts the score label, restores health, restarts the radar particle and picks a new
 * colour. Finally it returns to SCharacterNormalState and removes the SGameOverState pushed by
 * SCharacterDeadState.
 */
using System.Collections;

using MBelvotecLibrary;

using UnityEngine;

using Prime31;


public class SCharacterReviveState : HState
{
    #region PUBLIC_MEMBERS

	public SCharacterStateMng		pCharacterStateMng;

    #endregion

    #region PROTECTED_PRIVATE_MENBERS

    #endregion

    #region BUIL_IN_FUNCTION

	public override void Enter( params object[] oParams )
	{
		this.StartCoroutine( this.corEnterSCharacterReviveState() );
	}

	public override void Execute()
	{
	}

	public override void Exit()
	{
	}

	private IEnumerator corEnterSCharacterReviveState()
	{
		SGameSceneSingletonMng		pSceneSingletonMng	= HSingleton<SGameSceneSingletonMng>.I;


		pSceneSingletonMng.bIsRevived		= true;

		MMultiplexSingletonScene<SCharacterStateMng>.I.pUISprite.enabled		= true;

		for ( int i = 0 ; i < MMultiplexSingletonScene<SCharacterStateMng>.I.pArrowUISpriteArray.Length ; i++ ) {
			MMultiplexSingletonScene<SCharacterStateMng>.I.pArrowUISpriteArray[ i ].enabled		= true;
		}

		pSceneSingletonMng.bIsGameOver					= false;

		// Each WaitForFixedUpdate puts the next step on a later fixed-update tick instead of
		// running all of them in one frame.
		yield return new WaitForFixedUpdate();
		HSingleton<SScoreIndicatorMng>.I.StartLabelUpdate();

		// Zeroing health first makes the cure give exactly min(50, nCharacterMaxHealth), whatever
		// negative value death left. For example, -3 with a maximum of 30 becomes 30.
		MMultiplexSingletonScene<SCharacterStateMng>.I.nCharacterHealth			= 0;
		MMultiplexSingletonScene<SCharacterStateMng>.I.CureCharacter( 50 );
		
		yield return new WaitForFixedUpdate();
		MMultiplexSingletonScene<SCharacterStateMng>.I.pCharacterRaderParticlePrefab.ExcuteParticle();

		yield return new WaitForFixedUpdate();
		// Health is positive by now when the maximum is positive. This colour change therefore
		// plays its sound and particle and starts the 2 s invincibility, unless invincibility is
		// already running.
		MMultiplexSingletonScene<SCharacterStateMng>.I.ChangeCharacterColor();
		yield return new WaitForFixedUpdate();

		// Re-entering the normal state restarts its input, movement and life-check coroutines.
		MMultiplexSingletonScene<SCharacterStateMng>.I.ChangeState( "SCharacterNormalState" );

		MMultiplexSingletonScene<SGameStateMng>.I.SubState( "SGameOverState" );
	}

	private void OnDestroy()
    {
        // Drops the manager reference on destroy.
        this.pCharacterStateMng	= null;
    }

	#endregion

	#region PUBLIC_FUNCTION
	#endregion

	#region PRIVATE_FUNCTION
	#endregion
}
