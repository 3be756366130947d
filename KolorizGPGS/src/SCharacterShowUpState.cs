/*
 * Starts a round by picking the character's first colour with bIsFirst set, which skips the sound,
 * particle and invincibility, and by starting the radar particle.
 */
using MBelvotecLibrary;

using UnityEngine;

using Prime31;


public class SCharacterShowUpState : HState
{
	#region PUBLIC_MEMBERS

	public SCharacterStateMng		pCharacterStateMng;

	#endregion

	#region PROTECTED_PRIVATE_MENBERS

	#endregion

	#region BUIL_IN_FUNCTION

	public override void Enter( params object[] oParams )
	{
		// bIsFirst stops the colour-change effects from playing at spawn.
		MMultiplexSingletonScene<SCharacterStateMng>.I.ChangeCharacterColor( true );
		MMultiplexSingletonScene<SCharacterStateMng>.I.pCharacterRaderParticlePrefab.ExcuteParticle();
	}

	public override void Execute()
	{
	}

	public override void Exit()
	{
	}

	private void OnDestroy()
    {
		this.pCharacterStateMng	= null;
    }

	#endregion

	#region PUBLIC_FUNCTION
	#endregion

	#region PRIVATE_FUNCTION
	#endregion
}
