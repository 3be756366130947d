/*
 * Handles the character's death when the state is entered. It pushes the game-over state onto the
 * game state machine, hides the character sprite, collider and arrow sprites, erases the HP
 * indicator and stops the radar particle. Execute and Exit do nothing.
 */
using MBelvotecLibrary;

using UnityEngine;

using Prime31;


public class SCharacterDeadState : HState
{
	#region PUBLIC_MEMBERS

	public SCharacterStateMng	pCharacterStateMng;

	#endregion

	#region PROTECTED_PRIVATE_MENBERS

	#endregion

	#region BUIL_IN_FUNCTION

	public override void Enter( params object[] oParams )
	{
		this.EnterInCharacterDeadState();
		HSingleton<SCharacterHPMng>.I.ForceEraseHPIndicator();
	}

	public override void Execute()
	{
	}

	public override void Exit()
	{
	}

	#endregion

	#region PUBLIC_FUNCTION
	#endregion

	#region PRIVATE_FUNCTION

	private void EnterInCharacterDeadState()
	{
		// SGameOverState is added alongside the current game state rather than replacing it;
		// SCharacterReviveState removes it again with SubState.
		MMultiplexSingletonScene<SGameStateMng>.I.AddState( "SGameOverState" );

		MMultiplexSingletonScene<SCharacterStateMng>.I.pUISprite.enabled	= false;
		// Turning the collider off stops any further hits from reaching the dead character.
		MMultiplexSingletonScene<SCharacterStateMng>.I.pCollider.enabled	= false;

		for ( int i = 0 ; i < MMultiplexSingletonScene<SCharacterStateMng>.I.pArrowUISpriteArray.Length ; i++ ) {
			MMultiplexSingletonScene<SCharacterStateMng>.I.pArrowUISpriteArray[ i ].enabled		= false;
		}
		HSingleton<SCharacterHPMng>.I.ForceEraseHPIndicator();
		MMultiplexSingletonScene<SCharacterStateMng>.I.pCharacterRaderParticlePrefab.StopParticle();
	}

	private void OnDestroy()
    {
        
    }

	#endregion
}
