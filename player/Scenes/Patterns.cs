using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// Pattern groups as the title, the game and the multiplayer game hold them: two patterns a group,
	/// each with circle bullets of the character's colour and of colour groups E_0 and E_1, and a
	/// bouncing bullet of group E_2. Each bullet flies for fFlightTime, when its animation's event
	/// erases it, within its pattern's time.
	/// </summary>
	public static class Patterns
	{
		public const float fFlightTime = 1.5f;
		public const float fPatternTime = 2f;

		public static SPatternGroupCtrl Group(GameObject pRoot, float fMinimumTime, float fMaximumTime)
		{
			SPatternGroupCtrl pGroup = pRoot.AddComponent<SPatternGroupCtrl>();
			pGroup.fMinimumExcutionTime = fMinimumTime;
			pGroup.fMaximumExcutionTime = fMaximumTime;
			pGroup.SPatternCtrlArray = Many(2, i => Pattern(pRoot, i + 1));
			return pGroup;
		}

		/// <summary>
		/// A pattern waits inactive until its group picks it.
		/// </summary>
		private static SPatternCtrl Pattern(GameObject pGroup, int nNumber)
		{
			GameObject pObject = Make("SPatternCtrl_" + nNumber, pGroup);
			SPatternCtrl pPattern = Own(pObject.AddComponent<SPatternCtrl>());
			pPattern.nPatternNumber = nNumber;
			pPattern.fPatternExcutionTime = fPatternTime;
			float fY = nNumber == 1 ? 120f : -120f;
			pPattern.pAllBulletsArray = new SBulletBase[]
			{
				Circle(pObject, "SCircleBullet_Same", E_S_ENEMY_COLOR_GROUP.E_SAME_AS_CHARACTER, V(-150f, fY)),
				Circle(pObject, "SCircleBullet_0", E_S_ENEMY_COLOR_GROUP.E_0, V(0f, fY)),
				Circle(pObject, "SCircleBullet_1", E_S_ENEMY_COLOR_GROUP.E_1, V(150f, fY)),
				Bounce(pObject, "SCircleBounceBullet_2", E_S_ENEMY_COLOR_GROUP.E_2, fY)
			};
			pObject.SetActive(false);
			return pPattern;
		}

		private static SCircleBullet Circle(GameObject pPattern, string sName, E_S_ENEMY_COLOR_GROUP eGroup, Vector3 pPosition)
		{
			GameObject pObject = At(Make(sName, pPattern), pPosition.x, pPosition.y);
			SCircleBullet pBullet = Own(pObject.AddComponent<SCircleBullet>());
			pBullet.pUISprite = Sprite(pObject, "Sprite");
			pBullet.pSpriteTransform = pBullet.pUISprite.transform;
			pBullet.pCollider2D = pObject.AddComponent<Collider2D>();
			pBullet.eEnemyColorGroup = eGroup;
			pBullet.sSpriteBaseName = "Circle_";
			pBullet.fRotationSpeed = 4f;
			Flight(pObject);
			return pBullet;
		}

		private static SCircleBounceBullet Bounce(GameObject pPattern, string sName, E_S_ENEMY_COLOR_GROUP eGroup, float fY)
		{
			GameObject pObject = Make(sName, pPattern);
			SCircleBounceBullet pBullet = Own(pObject.AddComponent<SCircleBounceBullet>());
			pBullet.pUISprite = Sprite(pObject, "Sprite");
			pBullet.pCollider2D = pObject.AddComponent<Collider2D>();
			pBullet.eEnemyColorGroup = eGroup;
			pBullet.sSpriteBaseName = "BounceCircle_";
			pBullet.fRotationSpeed = 5f;
			pBullet.fMovementSpeed = 8f;
			pBullet.nBounceTime = 2;
			pBullet.pFromVec3 = V(-480f, fY);
			pBullet.pToVec3 = V(-300f, fY);

			SSpotlightCtrl pSpotlight = Add<SSpotlightCtrl>(pObject);
			pSpotlight.tag = "SCircleBounceBulletPrefab";
			pSpotlight.pBulletBase = pBullet;
			pSpotlight.pUISprite = pSpotlight.gameObject.AddComponent<UISprite>();
			pSpotlight.sNameBase = "Spotlight_";
			pSpotlight.fFadeInTime = 0.2f;
			pSpotlight.fStayTime = 0.3f;
			pSpotlight.fFadeOutTime = 0.2f;
			pSpotlight.eFadeInMode = E_S_EASING_MODE.E_EASE_OUT_CUBIC;
			pSpotlight.eFadeOutMode = E_S_EASING_MODE.E_EASE_IN_CUBIC;
			pBullet.pSpotlightCtrl = pSpotlight;
			Flight(pObject);
			return pBullet;
		}

		/// <summary>
		/// The bullet's flight, played each time it is switched on; its end erases the bullet.
		/// </summary>
		private static void Flight(GameObject pBullet)
		{
			AnimationClip pClip = new AnimationClip { length = fFlightTime };
			pClip.AddEvent(new AnimationEvent { time = fFlightTime, functionName = "EraseBullet" });
			pBullet.AddComponent<Animation>().AddClip(pClip, "Bullet_Flight");
		}
	}
}
