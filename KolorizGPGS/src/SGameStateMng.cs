/*
 * Scene singleton that runs the game-level state machine. Awake builds a lookup from state class
 * name to state, and Start mutes effects and enters SGameEnterState. Character states add and
 * remove SGameOverState on it. It also exposes colour-change timing arrays and the character
 * managers for multiplayer.
 */
using System.Collections.Generic;

using UnityEngine;

using MBelvotecLibrary;

public class SGameStateMng : MMultiplexSingletonScene<SGameStateMng>
{
	#region PUBLIC_MEMBERS

	[Header("Designer Variables")]
	public float[] fColorChangeTimeArray;

	public float[] fColorChangeTimeLoopArray;

	[Header("Developer Variables -- MultiPlayer --")]
	public SCharacterStateMng[] pCharacterMngArray;

	#endregion

	#region PROTECTED_PRIVATE_MENBERS
	#endregion

	protected SGameStateMng()
	{
	}

	#region BUILT_IN_FUNCTIONS

	private void Awake()
	{
		// Same class-name lookup as the character manager. A repeated state class makes
		// Dictionary.Add throw.
		base.cStateList = new Dictionary<string, HState>();
		for ( int i = 0 ; i < this.StateList.Count ; i++ ) {
			base.cStateList.Add( base.GetClassName( this.StateList[ i ].ToString() ), this.StateList[ i ] );
		}
	}

	

    // Use this for initialization
	void Start()
	{
        // Effects volume is set to zero before the first state is entered.
        HSingleton<SAudioControlMng>.I.SetFXVolume(0.0f);

        this.ChangeState( "SGameEnterState" );
	}

	// Update is called once per frame
	void Update()
	{
		base.Update();
	}

    private void OnDestroy()
    {
        
		// Releases the arrays and manager references on destroy.
		this.pCharacterMngArray				= null;
		this.fColorChangeTimeArray			= null;
		this.fColorChangeTimeLoopArray		= null;

    }
	#endregion

	#region PUBLIC_FUNCTIONS
	#endregion

	#region PROTECTED_PRIVATE_FUNCTIONS
	#endregion
}
