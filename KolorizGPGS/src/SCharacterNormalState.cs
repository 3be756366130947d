/*
 * Drives the living character each frame through three coroutines that Enter starts and Exit stops
 * with StopAllCoroutines. CharacterInput turns mouse or touch input into a joystick position or a
 * follow-target position, and sets the boost speed and zoom. CharacterTransformUpdate reads those
 * to move the character inside its border rectangle and to aim the arrow. CheckCharacterLife
 * switches to SCharacterDeadState once health reaches zero. Every loop skips frames while the game
 * is paused.
 */
using System.Collections;

using MBelvotecLibrary;

using UnityEngine;

using Prime31;


public class SCharacterNormalState : HState
{
	#region PUBLIC_MEMBERS

	public Camera						pMainCam;
	public SCharacterStateMng			pCharacterStateMng;

	/// <summary>
	/// Target point for touch-follow movement. Input moves it to the finger or mouse, and the
	/// transform update steps the character toward it.
	/// </summary>
	public Transform 					pCharFollowTransform;

	/// <summary>
	/// Per-frame joystick offset, scaled from the stick axes.
	/// </summary>
	private Vector3						pCharacterTranslatedVec3;
	/// <summary>
	/// Proposed next position. The arrow aims at it before border clamping, and it is then clamped
	/// and written to the character.
	/// </summary>
	private Vector3						pCharacterAmendVec3;
	private Vector3						pMovementVec3;

	public Transform					pCharArrowTransform;
	private float						fArrowZAngle;

	#endregion

	#region PROTECTED_PRIVATE_MENBERS

	#endregion

	#region BUIL_IN_FUNCTION

	public override void Enter( params object[] oParams )
	{
		if ( this.pMainCam == null ) {
			// The camera is looked up by name only when none was assigned in the inspector. It
			// converts screen input to world positions.
			this.pMainCam										= GameObject.Find( "2D Camera_II" ).GetComponent<Camera>();
		}

		// Both vectors restart at the origin on every entry to the state.
		this.pCharacterAmendVec3								= new Vector3( 0.0f, 0.0f, 0.0f );
		this.pCharacterTranslatedVec3							= new Vector3( 0.0f, 0.0f, 0.0f );

		this.StartCoroutine( this.CharacterInput() );
		this.StartCoroutine( this.CharacterTransformUpdate() );
		this.StartCoroutine( this.CheckCharacterLife() );
	}

	public override void Execute()
	{
	}

	public override void Exit()
	{
		this.StopAllCoroutines();
	}

	#endregion

	#region PUBLIC_FUNCTION
	#endregion


	#region PRIVATE_FUNCTION

	private IEnumerator CharacterTransformUpdate()
	{
		while ( true ) {
			// Yielding first makes each pass run once per frame.
			yield return null;

			if ( HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true ) {
				continue;
			}

			// Spins the sprite by fCharacterRotationSpeed degrees every frame, whatever the
			// movement.
			MMultiplexSingletonScene<SCharacterStateMng>.I.pSpriteTransform.localEulerAngles		+= ( Vector3.forward * MMultiplexSingletonScene<SCharacterStateMng>.I.fCharacterRotationSpeed );

			if ( this.pCharacterStateMng.eCharMoveType.Equals( E_S_CHAR_MOVE_TYPE.E_BY_JOYSTICK )
				|| this.pCharacterStateMng.eCharMoveType.Equals( E_S_CHAR_MOVE_TYPE.E_BY_STABLE_JOYSTICK ) ) {
				// The offset is speed times stick axis times timeScale, per frame. For example,
				// speed.x 10, stick x 0.5 and timeScale 1 move 5 units right this frame.
				this.pCharacterTranslatedVec3.x													= MMultiplexSingletonScene<SCharacterStateMng>.I.pCharacterSpeedVec3.x * HSingleton<SJoystickMng>.I.pJoystickCtrl.joyStickPosX * Time.timeScale;
				this.pCharacterTranslatedVec3.y													= MMultiplexSingletonScene<SCharacterStateMng>.I.pCharacterSpeedVec3.y * HSingleton<SJoystickMng>.I.pJoystickCtrl.joyStickPosY * Time.timeScale;

				this.pCharacterAmendVec3														= MMultiplexSingletonScene<SCharacterStateMng>.I.pTransform.localPosition + this.pCharacterTranslatedVec3;
			} else if ( this.pCharacterStateMng.eCharMoveType.Equals( E_S_CHAR_MOVE_TYPE.E_BY_TOUCH_FOLLOW ) ) {
				// MoveTowards steps at most speed.x * timeScale toward the follow target and stops
				// on it without overshooting.
				this.pCharacterAmendVec3														= Vector3.MoveTowards( this.pCharacterStateMng.pTransform.localPosition, this.pCharFollowTransform.localPosition, 
																																this.pCharacterStateMng.pCharacterSpeedVec3.x * Time.timeScale );
			}

			// The angle uses the unclamped target, so the arrow still points along the input while
			// the character is pinned against a border.
			this.fArrowZAngle																	= this.GetZRotation( MMultiplexSingletonScene<SCharacterStateMng>.I.pTransform.localPosition, this.pCharacterAmendVec3 );
			this.pCharArrowTransform.localEulerAngles											= ( Vector3.forward * this.fArrowZAngle );

			// Clamps the target into the sCharacterBorder rectangle one edge at a time.
			if ( this.pCharacterAmendVec3.x > MMultiplexSingletonScene<SCharacterStateMng>.I.sCharacterBorder.fRight ) {
				this.pCharacterAmendVec3.x														= MMultiplexSingletonScene<SCharacterStateMng>.I.sCharacterBorder.fRight;
			}
			if ( this.pCharacterAmendVec3.x < MMultiplexSingletonScene<SCharacterStateMng>.I.sCharacterBorder.fLeft ) {
				this.pCharacterAmendVec3.x														= MMultiplexSingletonScene<SCharacterStateMng>.I.sCharacterBorder.fLeft;
			}
			if ( this.pCharacterAmendVec3.y > MMultiplexSingletonScene<SCharacterStateMng>.I.sCharacterBorder.fTop ) {
				this.pCharacterAmendVec3.y														= MMultiplexSingletonScene<SCharacterStateMng>.I.sCharacterBorder.fTop;
			}
			if ( this.pCharacterAmendVec3.y < MMultiplexSingletonScene<SCharacterStateMng>.I.sCharacterBorder.fBottom ) {
				this.pCharacterAmendVec3.y														= MMultiplexSingletonScene<SCharacterStateMng>.I.sCharacterBorder.fBottom;
			}

			MMultiplexSingletonScene<SCharacterStateMng>.I.pTransform.localPosition				= this.pCharacterAmendVec3;
		}
	}

	/// <summary>
	/// Idle timer. While the stick stays exactly where it was, fRelayTime accumulates unpaused
	/// time. Any stick change resets it, and setting bRelayCheck holds it at zero.
	/// </summary>
	private IEnumerator CharacterRelayCheck()
	{
		Vector2		pCheckVec2	= new Vector2();

		this.pCharacterStateMng.fRelayTime		= 0.0f;
		pCheckVec2.x	= HSingleton<SJoystickMng>.I.pJoystickCtrl.joyStickPosX;
		pCheckVec2.y	= HSingleton<SJoystickMng>.I.pJoystickCtrl.joyStickPosY;

		while ( true ) {
			yield return null;

			if ( HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true ) {
				continue;
			}

			if ( this.pCharacterStateMng.bRelayCheck == true ) {
				this.pCharacterStateMng.fRelayTime		= 0.0f;
				continue;
			}

			if ( pCheckVec2.x != HSingleton<SJoystickMng>.I.pJoystickCtrl.joyStickPosX
				|| pCheckVec2.y != HSingleton<SJoystickMng>.I.pJoystickCtrl.joyStickPosY ) {
				this.pCharacterStateMng.fRelayTime		= 0.0f;

				pCheckVec2.x	= HSingleton<SJoystickMng>.I.pJoystickCtrl.joyStickPosX;
				pCheckVec2.y	= HSingleton<SJoystickMng>.I.pJoystickCtrl.joyStickPosY;
			} else {
				// fRelayTime is not reset after the damage. After 10 s idle, one point is lost
				// about every 0.3 s until the stick moves.
				if ( this.pCharacterStateMng.fRelayTime >= 10.0f ) {
					this.pCharacterStateMng.ForceDamageCharacter( 1 );
					yield return new WaitForSeconds( 0.3f );
				}

				this.pCharacterStateMng.fRelayTime		+= Time.deltaTime;
			}
		}
	}

	private IEnumerator CharacterInput()
	{
		while ( true ) {
			yield return null;

			if ( HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true ) {
				continue;
			}

			// The editor path uses the mouse and keyboard. Any other build reads touches.
			if ( HSingleton<SGameSceneSingletonMng>.I.bUsingInEditor == true ) {
				if ( this.pCharacterStateMng.eCharMoveType.Equals( E_S_CHAR_MOVE_TYPE.E_BY_JOYSTICK ) ) {
					if ( Input.GetMouseButtonDown( 0 ) ) {
						// A press places the joystick at the click and enlarges its box collider
						// to the pressed size. Release shrinks it back.
						HSingleton<SJoystickMng>.I.pTransform.position		= this.pMainCam.ScreenToWorldPoint( Input.mousePosition );
						HSingleton<SJoystickMng>.I.pBoxCollider.size		= HSingleton<SJoystickMng>.I.pPressedVec3;
					}

					if ( Input.GetMouseButtonUp( 0 ) ) {
						HSingleton<SJoystickMng>.I.pBoxCollider.size		= HSingleton<SJoystickMng>.I.pReleasedVec3;
					}
				}
				else if ( this.pCharacterStateMng.eCharMoveType.Equals( E_S_CHAR_MOVE_TYPE.E_BY_TOUCH_FOLLOW ) ) {
					if ( Input.GetMouseButton( 0 ) ) {
						// While the button is held, the follow target tracks the mouse. On release
						// it snaps onto the character, so movement stops.
						this.pCharFollowTransform.position		= this.pMainCam.ScreenToWorldPoint( Input.mousePosition );
					} else if ( Input.GetMouseButtonUp( 0 ) ) {
						this.pCharFollowTransform.localPosition	= this.pCharacterStateMng.pTransform.localPosition;
					}
				}
				
				// Holding A switches to the boosted speed and zooms in. Releasing A restores
				// normal speed and zoom.
				if ( Input.GetKeyDown( KeyCode.A ) ) {
					this.pCharacterStateMng.pCharacterSpeedVec3		= this.pCharacterStateMng.pCharacterAdditionalSpeedVec3;
					HSingleton<SGameCenterMng>.I.ActiveZoomin( true );
				}
				else if ( Input.GetKeyUp( KeyCode.A ) ) {
					this.pCharacterStateMng.pCharacterSpeedVec3		= this.pCharacterStateMng.pCharacterNormalSpeedVec3;
					HSingleton<SGameCenterMng>.I.ActiveZoomin( false );
				}

				if ( Input.GetKeyDown( KeyCode.S ) ) {
					this.pCharacterStateMng.CureCharacter( 3 );
				}

				// Releasing D sets bRelayCheck, which freezes the idle timer at zero.
				if ( Input.GetKeyUp( KeyCode.D ) ) {
					this.pCharacterStateMng.bRelayCheck			= true;
				}
			} else {

				// Zoom is cleared every frame and turned on again below only while two or more
				// fingers are down.
				HSingleton<SGameCenterMng>.I.ActiveZoomin( false );

				if ( Input.touchCount >= 1 ) {
					this.pCharacterStateMng.pCharacterSpeedVec3		= this.pCharacterStateMng.pCharacterNormalSpeedVec3;
					if ( this.pCharacterStateMng.eCharMoveType.Equals( E_S_CHAR_MOVE_TYPE.E_BY_JOYSTICK ) ) {
						// Only the first touch drives the joystick or the follow target.
						if ( Input.touches[ 0 ].phase == TouchPhase.Began ) {
							HSingleton<SJoystickMng>.I.pTransform.position	= this.pMainCam.ScreenToWorldPoint( Input.touches[ 0 ].position );
							HSingleton<SJoystickMng>.I.pBoxCollider.size	= HSingleton<SJoystickMng>.I.pPressedVec3;
						}

						if ( Input.touches[ 0 ].phase == TouchPhase.Ended ) {
							HSingleton<SJoystickMng>.I.pBoxCollider.size	= HSingleton<SJoystickMng>.I.pReleasedVec3;
						}
					} else if ( this.pCharacterStateMng.eCharMoveType.Equals( E_S_CHAR_MOVE_TYPE.E_BY_TOUCH_FOLLOW ) ) {
						// The follow target updates only on Moved frames. An Ended touch snaps it
						// to the character so movement halts.
						if ( Input.touches[ 0 ].phase == TouchPhase.Moved ) {
							this.pCharFollowTransform.position				= this.pMainCam.ScreenToWorldPoint( Input.touches[ 0 ].position );
						} else if ( Input.touches[ 0 ].phase == TouchPhase.Ended ) {
							this.pCharFollowTransform.localPosition			= this.pCharacterStateMng.pTransform.localPosition;
						}
					}
				}

				// 2 Touch for booster
				if ( Input.touchCount >= 2 ) {
					// A second finger overrides the normal speed set just above, so the boost
					// lasts only while both fingers stay down.
					this.pCharacterStateMng.pCharacterSpeedVec3		= this.pCharacterStateMng.pCharacterAdditionalSpeedVec3;

					HSingleton<SGameCenterMng>.I.ActiveZoomin( true );
				}


			}
		}
	}

	private IEnumerator CheckCharacterLife()
	{
		while ( true ) {
			yield return null;

			if ( HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true ) {
				continue;
			}

			// Character has died
			if ( this.pCharacterStateMng.nCharacterHealth <= 0 ) {
				// Health is never clamped at zero, so any value at or below zero counts as death.
				break;
			}
		}

		this.pCharacterStateMng.ChangeState( "SCharacterDeadState" );
	}

	/// <summary>
	/// Returns 0 when both points match, because Atan2(0, 0) is 0. An idle character's arrow
	/// therefore faces up.
	/// </summary>
	private float GetZRotation( Vector3 pFromVec3, Vector3 pToVec3 )
	{
		float		fDegree		= 0;
		float		x			= pToVec3.x - pFromVec3.x;
		float		y			= pToVec3.y - pFromVec3.y;
		// Atan2(x, y) measures the clockwise angle from +Y, and negating it gives Unity's Z
		// rotation. For example, a move to +X gives 90, which becomes -90.
		fDegree					= Mathf.Atan2( x, y ) * Mathf.Rad2Deg;

		fDegree					*= -1.0f;

		return fDegree;
	}
	private void OnDestroy()
    {
		// Clears references to the manager and camera when this component is destroyed.
		this.pCharacterStateMng				= null;
		this.pMainCam						= null;
    }
	#endregion
}
