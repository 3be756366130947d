/*
 * Defines enemy colour-affect and colour-group enums and an abstract base for coloured objects the
 * character can collide with. Subclasses supply CharacterHitAction for what a hit does to the
 * character. The base shows or hides the object through its GameObject. It recolours the object by
 * joining sSpriteBaseName with a colour name looked up by the colour enum's integer value.
 */
using UnityEngine;

using Prime31;

using MBelvotecLibrary;

public enum E_S_ENEMY_COLOR_AFFECT
{
	E_0,
	E_40,
	E_60,
	E_80,

	E_COUNT
}

public enum E_S_ENEMY_COLOR_GROUP
{
	E_NONE,
	E_SAME_AS_CHARACTER,
	E_0,
	E_1,
	E_2,
	E_3,

	E_COUNT
}

public abstract class SBulletBase : MonoBehaviour
{
	#region PUBLIC_MEMBERS

	[Header("Developer Variables")]
	public GameObject						pGameObject;

	public Transform						pTransform;
	public UISprite							pUISprite;

	public Collider2D						pCollider2D;

	public SSpotlightCtrl					pSpotlightCtrl;

	/// <summary>
	/// Current colour of this object, written by both SetColor methods before the sprite name is
	/// rebuilt from it.
	/// </summary>
	public E_S_GAME_OBJECT_COLOR_KIND		eEnemyColor;

	public string							sSpriteBaseName;

	//Character cures HP when Enemy hits
	[System.NonSerialized][Header("Designer Variables")]
	public int									nCure;

	//If enemy hits Character, Character gets some damage
	[System.NonSerialized]
	public int									nDamage;

	public E_S_ENEMY_COLOR_GROUP				eEnemyColorGroup;

	#endregion

	#region PROTECTED_PRIVATE_MENBERS

	#endregion

	protected SBulletBase()
	{
	}

	#region BUILT_IN_FUNCTIONS

	#endregion

	#region PUBLIC_FUNCTIONS

	public void EraseBullet()
	{
		this.pGameObject.SetActive( false );
	}

	public void ActivateBullet()
	{
		this.pGameObject.SetActive( true );
	}

	public void SetColor( E_S_GAME_OBJECT_COLOR_KIND eObjectColor )
	{
		this.eEnemyColor			= eObjectColor;
		// The sprite name is the base name plus the game-scene colour name at index
		// (int)eEnemyColor, so that index must fall inside sColorNameArray.
		this.pUISprite.spriteName	= this.sSpriteBaseName + HSingleton<SGameSceneSingletonMng>.I.sColorNameArray[ ( int )this.eEnemyColor ];
	}

	public void SetColorOnTitle( E_S_GAME_OBJECT_COLOR_KIND eObjectColor )
	{
		this.eEnemyColor			= eObjectColor;
		// The title screen reads names from STitlePatternMng's pattern array instead and adds a
		// "Blur" suffix, so each colour needs a matching blurred sprite.
		this.pUISprite.spriteName	= this.sSpriteBaseName + HSingleton<STitlePatternMng>.I.sPatternColorNameArray[ ( int )this.eEnemyColor ] + "Blur";
	}

	#endregion

	#region ABSTRACT

	//Define Character's action when Character hits this enemy object.
	public abstract void CharacterHitAction();

	#endregion
}
