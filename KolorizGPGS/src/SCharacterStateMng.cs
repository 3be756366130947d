/*
 * Scene singleton for the character: its state machine, health, colour, speed and combo. Awake
 * builds the state lookup, stores health in an HUserInts slot and picks the control scheme from
 * saved prefs. Start enters SCharacterShowUpState in the game and tutorial scenes. Damage and cure
 * methods change health and refresh the HP indicator and labels. Damage ends the combo and hit
 * cures extend it. Colour changes re-tint the sprite, joystick and arrows and start a timed
 * invincibility that disables the collider.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Prime31;
using MBelvotecLibrary;

using TalsaRa;

public class SCharacterStateMng : MMultiplexSingletonScene<SCharacterStateMng>
{
	#region PUBLIC_MEMBERS

	[Header("Developer Variables")]
	private List<E_S_GAME_OBJECT_COLOR_KIND>	eCharacterColorList;
	public E_S_GAME_OBJECT_COLOR_KIND			eCharacterColor;

	public E_S_CHAR_MOVE_TYPE					eCharMoveType;

	public Transform			pTransform;
	public Transform			pSpriteTransform;

	public UISprite				pUISprite;
	public Color				pArrowColor;
	public UISprite[]			pArrowUISpriteArray;

	public Collider2D			pCollider;
	
	public SCharacterHPMng		pCharacterHPMng;

	/// <summary>
	/// Health lives in slot 0 of this HUserInts, and nCharacterHealth is the only accessor.
	/// </summary>
	private HUserInts			pSecurityInt;

	[Header("Developer Variables -- Particle --")]

	public SCharacterRaderParticlePrefab		pCharacterRaderParticlePrefab;

	public SCharacterChangeParticlePrefabMng	pCharacterChangeParticlePrefabMng;

	[Header("Developer Variables -- Combo --")]
	public int			nCombo;

	public int			nAchieveSoundTrack;

	[Header("Designer Variables")]
	public int				nCharacterMaxHealth;

	public float			fCharacterRotationSpeed;

	/// <summary>
	/// Idle timer shared with SCharacterNormalState's relay check and reset to zero by
	/// DamageCharacter.
	/// </summary>
	public float			fRelayTime;
	public bool				bRelayCheck;

	/// <summary>
	/// True while MakeCharacterInvincible runs. ChangeCharacterColor returns early while it is set.
	/// </summary>
	public bool				bIsInvincible;

	public SCharacterMovementBorder		sCharacterBorder;

	/// <summary>
	/// Current speed, swapped between the normal and additional vectors by input.
	/// </summary>
	public Vector3							pCharacterSpeedVec3;
	public Vector3							pCharacterNormalSpeedVec3;
	public Vector3							pCharacterAdditionalSpeedVec3;

	public int nCharacterHealth
	{
		get {
			return this.pSecurityInt.GetValue( 0 );
		}
		set {
			this.pSecurityInt.SetValue( 0, value );
		}
	}

	#endregion

	#region PROTECTED_PRIVATE_MENBERS
	#endregion

	protected SCharacterStateMng()
	{
	}

	#region BUILT_IN_FUNCTIONS

	private void Awake()
	{
		this.eCharacterColorList						= new List<E_S_GAME_OBJECT_COLOR_KIND>();

		base.cStateList									= new Dictionary<string, HState>();
		// Keys are the class names of the StateList entries, and ChangeState looks states up by
		// these strings. Dictionary.Add throws on a repeated name, so each state class may appear
		// only once.
		for ( int i = 0 ; i < this.StateList.Count ; i++ ) {
			base.cStateList.Add( base.GetClassName( this.StateList[ i ].ToString() ), this.StateList[ i ] );
		}

		// Slot 0 is created and seeded with the static starting health before anything reads
		// nCharacterHealth.
		this.pSecurityInt								= new HUserInts( 4660, false );
		this.pSecurityInt.AddValue( 0 );
		this.pSecurityInt.SetValue( 0, SStaticData.Character.CharacterHealth );

		// The prefs index maps straight to the move-type enum. When several flags equal 1 the
		// highest index wins, and when none does the inspector value stays.
		for ( int i = 0 ; i < SStaticData.ControllerStringArray.Length ; i++ ) {
			if ( SSecurityPrefsMng.GetInt( SStaticData.ControllerStringArray[ i ] ).Equals( 1 ) ) {
				this.eCharMoveType				= ( E_S_CHAR_MOVE_TYPE )i;
			}
		}
		// The tutorial always uses joystick control, whatever the saved choice.
		if ( Application.loadedLevelName.Equals( "7_TutorialScene" ) ) {
			this.eCharMoveType					= E_S_CHAR_MOVE_TYPE.E_BY_JOYSTICK;
		}

		// On a 16:10 screen the horizontal limits become -346 and 346.
		if ( AspectRatios.GetAspectRatio().Equals( AspectRatio.Aspect16by10 ) ) {
			this.sCharacterBorder.fLeft			= -346.0f;
			this.sCharacterBorder.fRight		= 346.0f;
		}
	}

	

    // Use this for initialization
	void Start()
	{
		// In other scenes the state machine gets no starting state here.
		if ( Application.loadedLevelName.Equals( "4_GameScene" ) || Application.loadedLevelName.Equals( "7_TutorialScene" ) ) {
			this.ChangeState( "SCharacterShowUpState" );
		}
	}

	// Update is called once per frame
	void Update()
	{
		base.Update();
	}

    #endregion

	#region PUBLIC_FUNCTIONS

	public void ChangeCharacterColorOnTitle()
	{
		this.eCharacterColorList.Clear();

		// Collects colours 0 to 4 other than the current one. For current colour 2 that is
		// {0,1,3,4}, so the new pick always differs.
		for ( int i = 0 ; i < 5 ; i++ ) {
			if ( ( int )eCharacterColor != i ) {
				eCharacterColorList.Add( ( E_S_GAME_OBJECT_COLOR_KIND )i );
			}
		}

		// Random.Range with int arguments excludes the upper bound, so any list index can be
		// picked.
		this.eCharacterColor				= eCharacterColorList[ Random.Range( 0, eCharacterColorList.Count ) ];
	}

	public void ChangeCharacterColor( bool bIsFirst = false )
	{
		if ( bIsInvincible == true ) {
			return;
		}

		this.eCharacterColorList.Clear();

		for ( int i = 0 ; i < 5 ; i++ ) {
			if ( ( int )eCharacterColor != i ) {
				eCharacterColorList.Add( ( E_S_GAME_OBJECT_COLOR_KIND )i );
			}
		}

		this.eCharacterColor				= eCharacterColorList[ Random.Range( 0, eCharacterColorList.Count ) ];

		// The sprite is renamed only while visible, but the colour itself changes either way.
		if ( this.pUISprite.enabled == true ) {
			this.pUISprite.spriteName		= "Character_" + HSingleton<SGameSceneSingletonMng>.I.sColorNameArray[ ( int )this.eCharacterColor ];
		}

		HSingleton<SJoystickMng>.I.SetJoystickColor( this.eCharacterColor );

		// The colour table holds 0 to 255 channels, and dividing converts them to 0 to 1. For
		// example (255,128,0) becomes (1, 0.502, 0).
		this.pArrowColor.r					= HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[ ( int )this.eCharacterColor ].x / 255.0f;
		this.pArrowColor.g					= HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[ ( int )this.eCharacterColor ].y / 255.0f;
		this.pArrowColor.b					= HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[ ( int )this.eCharacterColor ].z / 255.0f;
		this.pArrowColor.a					= 1.0f;

		for ( int i = 0 ; i < this.pArrowUISpriteArray.Length ; i++ ) {
			this.pArrowUISpriteArray[ i ].color		= this.pArrowColor;
		}

		// Effects and invincibility are skipped on the first colour and while the character is
		// dead.
		if ( bIsFirst == false && this.nCharacterHealth > 0 ) {
			HSingleton<SAudioControlMng>.I.PlayFX( "ColorChange" );
			this.pCharacterChangeParticlePrefabMng.ExcuteParticle();
			// A 2 s hold plus two 0.25 s fades keeps the collider off for about 2.5 s of unpaused
			// time.
			this.StartCoroutine( this.MakeCharacterInvincible( 2f, 0.25f ) );
		}
	}

	public void CallMakeCharacterInvincible( float fTimer, float fFadeTime, float fFadeValue = 0.35f )
	{
		this.StartCoroutine( this.MakeCharacterInvincible( fTimer, fFadeTime, fFadeValue ) );
	}

	/// <summary>
	/// Disables the collider for fade + fTimer + fade of unpaused time. Each fade runs its curve
	/// over fFadeTime, so the alpha reaches fFadeValue and then comes back to full.
	/// </summary>
	private IEnumerator MakeCharacterInvincible( float fTimer, float fFadeTime, float fFadeValue = 0.35f )
	{
		bIsInvincible		= true;

		float			fElapsedTime	= 0.0f;
		this.pCollider.enabled			= false;

		while ( fElapsedTime < fFadeTime ) {
			yield return null;

			if ( HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true ) {
				continue;
			}

			fElapsedTime		+= Time.deltaTime;

			// Alpha follows the elapsed fraction. With fFadeTime 0.25 and 0.125 s elapsed,
			// InverseLerp gives 0.5 and alpha is (1 + 0.35) / 2 = 0.675.
			this.pUISprite.alpha			= Mathf.Lerp( 1f, fFadeValue, Mathf.InverseLerp( 0f, fFadeTime, fElapsedTime ) );
			for ( int i = 0 ; i < this.pArrowUISpriteArray.Length ; i++ ) {
				this.pArrowUISpriteArray[ i ].alpha			= Mathf.Lerp( 1f, fFadeValue, Mathf.InverseLerp( 0f, fFadeTime, fElapsedTime ) );
			}
			
		}

		fElapsedTime						= 0.0f;
		while ( fElapsedTime < fTimer ) {
			yield return null;

			if ( HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true ) {
				continue;
			}

			fElapsedTime					+= Time.deltaTime;
		}

		fElapsedTime						= 0.0f;
		while ( fElapsedTime < fFadeTime ) {
			yield return null;

			if ( HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true ) {
				continue;
			}

			fElapsedTime		+= Time.deltaTime;

			this.pUISprite.alpha			= Mathf.Lerp( fFadeValue, 1f, Mathf.InverseLerp( 0f, fFadeTime, fElapsedTime ) );
			for ( int i = 0 ; i < this.pArrowUISpriteArray.Length ; i++ ) {
				this.pArrowUISpriteArray[ i ].alpha			= Mathf.Lerp( fFadeValue, 1f, Mathf.InverseLerp( 0f, fFadeTime, fElapsedTime ) );
			}
		}

		// The collider comes back only after the fade-in, so hits cannot land mid-fade.
		this.pCollider.enabled				= true;
		bIsInvincible						= false;
	}

	public void DamageCharacter( int nDamage, Vector3 pHitVec3, E_S_GAME_OBJECT_COLOR_KIND eColor )
	{
		// A hit resets the idle timer, plays the crash effects and spawns a particle coloured by
		// eColor.
		this.fRelayTime		= 0.0f;
		HSingleton<SAudioControlMng>.I.PlayFX( "Crash" );
		HSingleton<SGameCenterMng>.I.PlayGameCenterAnimation( "Game_HitAnimation", true );
		HSingleton<SHitEffectMng>.I.ExcuteHitEffect();
		HSingleton<SCharacterDamageParticleMng>.I.CreateDamageParticle( pHitVec3, 0.0f, eColor, this );
		// Health may fall below zero here. CheckCharacterLife treats any value at or below zero as
		// death.
		this.nCharacterHealth	-= nDamage;
		this.pCharacterHPMng.OpenHPIndicator();
		this.pCharacterHPMng.UpdateLabel( this.nCharacterHealth );
		this.pCharacterHPMng.EnlightSquare();
		HSingleton<SLabelETCMng>.I.HPDecreaseLabel( this.pTransform.localPosition, nDamage );

		// Taking damage resets the combo and the achieve sound track.
		this.EndCombo();
	}

	public void CureCharacter( int nCure, Vector3 pHitVec3, E_S_GAME_OBJECT_COLOR_KIND eColor )
	{
		// Each cure hit adds nGameScorePerHit to the score before health changes.
		HSingleton<SGameSceneSingletonMng>.I.nGameScore			+= HSingleton<SGameSceneSingletonMng>.I.nGameScorePerHit;
		HSingleton<SCharacterDamageParticleMng>.I.CreateDamageParticle( pHitVec3, 0.0f, eColor, this );
		this.nCharacterHealth	+= nCure;
		// Health is capped at the maximum, while the label still shows the full nCure. For
		// example, 98 + 5 with a maximum of 100 stores 100 and shows +5.
		if(this.nCharacterHealth > this.nCharacterMaxHealth)
		{
			this.nCharacterHealth					= this.nCharacterMaxHealth;
		}
		this.pCharacterHPMng.OpenHPIndicator();
		this.pCharacterHPMng.UpdateLabel( this.nCharacterHealth );
		HSingleton<SLabelETCMng>.I.HPIncreaseLabel( this.pTransform.localPosition, nCure );
		
		this.AddCombo();
	}

	/// <summary>
	/// Cure without score, particle or combo. The revive coroutine and the editor S key use it.
	/// </summary>
	public void CureCharacter( int nCure )
	{
		this.nCharacterHealth	+= nCure;
		if(this.nCharacterHealth > this.nCharacterMaxHealth)
		{
			this.nCharacterHealth					= this.nCharacterMaxHealth;
		}
		this.pCharacterHPMng.OpenHPIndicator();
		this.pCharacterHPMng.UpdateLabel( this.nCharacterHealth );
		HSingleton<SLabelETCMng>.I.HPIncreaseLabel( this.pTransform.localPosition, nCure );
	}

	/// <summary>
	/// Unlike DamageCharacter, this plays no crash sound or particle, does not reset fRelayTime and
	/// keeps the combo.
	/// </summary>
	public void ForceDamageCharacter( int nDamage )
	{
		HSingleton<SGameCenterMng>.I.PlayGameCenterAnimation( "Game_HitAnimation", true );
		HSingleton<SHitEffectMng>.I.ExcuteHitEffect();
		this.nCharacterHealth	-= nDamage;
		this.pCharacterHPMng.OpenHPIndicator();
		this.pCharacterHPMng.UpdateLabel( this.nCharacterHealth );
		this.pCharacterHPMng.EnlightSquare();
		HSingleton<SLabelETCMng>.I.HPDecreaseLabel( this.pTransform.localPosition, nDamage );
	}

	public void AddCombo()
	{
		// Sound tracks cycle from 1 to 7. Track 7 plays "Achieve7" and then wraps to 1.
		HSingleton<SAudioControlMng>.I.PlayFX( "Achieve" + this.nAchieveSoundTrack.ToString() );
		this.nAchieveSoundTrack++;
		if(this.nAchieveSoundTrack > 7)
		{
			this.nAchieveSoundTrack				= 1;
		}
		
		this.nCombo++;

		// The combo manager receives this instance after nCombo has been incremented.
		HSingleton<SGameComboMng>.I.CheckExcuteCombo( this );
	}

	public void EndCombo()
	{
		this.nCombo				= 0;
		this.nAchieveSoundTrack	= 1;
	}
	#endregion

	#region PROTECTED_PRIVATE_FUNCTIONS

	private void OnDestroy()
    {
        // Clears component references when the manager is destroyed.
        this.pCharacterChangeParticlePrefabMng	= null;
        this.pSpriteTransform					= null;
        this.pCharacterHPMng					= null;
        this.pCharacterRaderParticlePrefab		= null;
        this.pCollider							= null;
        this.pTransform							= null;
        this.pUISprite							= null;
    }

	#endregion
}
