/*
 * Moves a spinning bullet from a start point to a target, then keeps it flying in that direction
 * and mirrors its heading off the play-field borders a set number of times before it is removed.
 * OnEnable checks the designer settings and starts two coroutines: one spins the transform, and
 * the other runs the entry leg and then hands off to the free-flight leg. The trigger callbacks
 * share nBounceChance and bIsInField with those coroutines. The counter is refilled when free
 * flight starts, each border contact spends one, and a spent counter marks the bullet for removal
 * on the next trigger exit.
 */
using UnityEngine;
using System.Collections;
using MBelvotecLibrary;

public class SCircleBounceBullet : SBulletBase
{
    [Header("Developer Variables -- Bounce Circle --")]
    public Vector3 pDirectionVec3;
    /// <summary>
    /// False during the entry leg, so border contacts there neither bounce nor remove the bullet.
    /// </summary>
    public bool bIsInField;
    /// <summary>
    /// Bounces left: set to nBounceTime when free flight starts, lowered by one per bounce, and set
    /// to -1 to mark the bullet for removal.
    /// </summary>
    public int nBounceChance;

    [Header("Designer Variables -- Bounce Circle --")]
    public float fRotationSpeed;
    public float fMovementSpeed;
    public int nBounceTime;
    public Vector3 pFromVec3;
    public Vector3 pToVec3;

    private void Start()
    {
        // Cure and damage amounts are read from the shared static value table.
        nCure = SStaticData.EnemyValue.Cure;
        nDamage = SStaticData.EnemyValue.CircleBounceDamage;
    }

    private void OnEnable()
    {
        // Each check only logs an error; the bullet still starts with the unset value.
        if (eEnemyColorGroup.Equals(E_S_ENEMY_COLOR_GROUP.E_NONE))
            Debug.LogError(pGameObject.name + " 등장 색 그룹이 설정되어 있지 않습니다!!");

        if (pFromVec3 == pToVec3)
            Debug.LogError(pGameObject.name + " From과 To의 거리차가 없습니다!! From과 To를 설정해주세요!!");

        if (fRotationSpeed.Equals(0.0f))
            Debug.LogError(pGameObject.name + " 로테이션 속도 0입니다. 설정해주세요!!");

        if (fMovementSpeed.Equals(0.0f))
            Debug.LogError(pGameObject.name + " 이동 속도 0입니다. 설정해주세요!!");

        if (nBounceTime.Equals(0))
            Debug.LogError(pGameObject.name + " 반사 횟수가 0입니다. 설정해주세요!!");

        // Hides the marker from an earlier use until FirstMovementCor shows it again.
        pSpotlightCtrl.pGameObject.SetActive(false);

        StartCoroutine(FirstMovementCor());
        StartCoroutine(CircleRotationCor());
    }

    private void OnDisable()
    {
        // Both movement loops and the spin loop never end on their own, so they stop only here;
        // re-enabling starts over at pFromVec3.
        StopAllCoroutines();
    }

    private IEnumerator CircleRotationCor()
    {
        while (true)
        {
            yield return null;
            // A paused frame skips the step entirely, so pause freezes both spin and travel.
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true) continue;

            // Turns the whole transform by fRotationSpeed degrees about z on each unpaused frame,
            // not scaled by frame time.
            pTransform.localEulerAngles += Vector3.forward * fRotationSpeed;
        }
    }

    private IEnumerator FirstMovementCor()
    {
        // Entry leg: the bullet waits one physics step at the start point, then its heading is
        // fixed as the unit vector from pFromVec3 to pToVec3.
        pTransform.localPosition = pFromVec3;

        yield return new WaitForFixedUpdate();

        bIsInField = false;

        pDirectionVec3 = GetBounceBulletDirection(pFromVec3, pToVec3);
        // Marker angle points from start to target, e.g. a straight-down move (dx 0, dy -1) gives
        // -180 degrees.
        pSpotlightCtrl.pTransform.localEulerAngles = Vector3.forward * GetZRotation(pFromVec3, pToVec3);
        pSpotlightCtrl.ExcuteSpotlighting(pDirectionVec3);
        while (true)
        {
            yield return null;
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true) continue;

            // Arrival means within 4 units, so the bullet stops on the first frame that is close
            // enough. Example: moving 7 units a frame from (0,0) toward (0,-100) ends at (0,-98)
            // after 14 steps.
            if (Vector3.Distance(pTransform.localPosition, pToVec3) <= 4.0f) break;

            pTransform.localPosition += pDirectionVec3 * fMovementSpeed;
        }

        // StartCoroutine runs SecondMovementCor up to its first yield at once, so nBounceChance is
        // refilled in the same frame that this flag turns true.
        bIsInField = true;

        StartCoroutine(SecondMovementCor());
    }

    private IEnumerator SecondMovementCor()
    {
        // Any -1 mark set by a border touch during the entry leg is overwritten here.
        nBounceChance = nBounceTime;

        while (true)
        {
            yield return null;
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true) continue;

            // Keeps the heading from the entry leg; only the trigger handler changes it.
            pTransform.localPosition += pDirectionVec3 * fMovementSpeed;
        }
    }

    private Vector3 GetBounceBulletDirection(Vector3 pFirstVec3, Vector3 pSecondVec3)
    {
        // Returns a unit vector; equal points give a zero vector, the case OnEnable reports as an
        // error.
        return Vector3.Normalize(pSecondVec3 - pFirstVec3);
    }

    /// <summary>
    /// Angle measured from the +y axis (Atan2 takes dx first) and negated, so a positive dx turns
    /// clockwise; e.g. dx 1, dy 0 gives -90 degrees.
    /// </summary>
    private float GetZRotation(Vector3 pFromVec3, Vector3 pToVec3)
    {
        float dx = pToVec3.x - pFromVec3.x;
        float dy = pToVec3.y - pFromVec3.y;
        float radian = Mathf.Atan2(dx, dy);
        return radian * Mathf.Rad2Deg * -1.0f;
    }

    private void OnTriggerEnter2D(Collider2D pCol)
    {
        // A character hit applies its effect and removes the bullet, but the border checks below
        // still run in the same call.
        if (pCol.tag.Equals("Character") == true)
        {
            if(HSingleton<SGameSceneSingletonMng>.I.bIsMultiGame)
            {
                // The multiplayer character state is taken from the parent of the hit collider.
                CharacterHitActionOnMulti(pCol.transform.parent.GetComponent<SMultiCharacterStateMng>());
            }
            else
            {
                CharacterHitAction();
            }
        }

        // This test runs before the decrements below, so the contact that spends the last bounce
        // does not mark removal; only a later border contact does. Example: nBounceTime 2 gives
        // two bounces, and the third border contact sets -1.
        if (nBounceChance <= 0)
        {
            if (pCol.tag.Equals("GameBorderX") || pCol.tag.Equals("GameBorderY"))
            {
                nBounceChance = -1;
            }
        }

        // A y border mirrors the vertical part and an x border the horizontal part; z is forced to
        // 0 in both cases.
        if (bIsInField == true && pCol.tag.Equals("GameBorderY") && nBounceChance >= 1)
        {
            pDirectionVec3.Set(pDirectionVec3.x, pDirectionVec3.y * -1.0f, 0.0f);
            nBounceChance--;
        }

        if (bIsInField == true && pCol.tag.Equals("GameBorderX") && nBounceChance >= 1)
        {
            pDirectionVec3.Set(pDirectionVec3.x * -1.0f, pDirectionVec3.y, 0.0f);
            nBounceChance--;
        }
    }

    private void OnTriggerExit2D(Collider2D pCol)
    {
        // Fires on the exit of any collider once the -1 mark is set; the marker is hidden first
        // because it was reparented and no longer follows the bullet.
        if(bIsInField == true && nBounceChance.Equals(-1))
        {
            pSpotlightCtrl.pGameObject.SetActive(false);
            EraseBullet();
        }
    }

    public override void CharacterHitAction()
    {
        // A bullet of the player's color cures and is counted as gathered; any other color
        // damages.
        if (eEnemyColor.Equals(MMultiplexSingletonScene<SCharacterStateMng>.I.eCharacterColor))
        {
            HSingleton<SGameSceneSingletonMng>.I.GatherBulletCount(eEnemyColor);
            MMultiplexSingletonScene<SCharacterStateMng>.I.CureCharacter(nCure, pTransform.localPosition, eEnemyColor);
        }
        else if (!eEnemyColor.Equals(MMultiplexSingletonScene<SCharacterStateMng>.I.eCharacterColor))
        {
            MMultiplexSingletonScene<SCharacterStateMng>.I.DamageCharacter(nDamage, pTransform.localPosition, eEnemyColor);
        }

        EraseBullet();
    }
    /// <summary>
    /// Multiplayer form of the hit: it acts on the given character, passes the color as an int, and
    /// lets SMultiGameStateMng remove the bullet instead of EraseBullet.
    /// </summary>
    public void CharacterHitActionOnMulti(SMultiCharacterStateMng pCharater)
    {
        if (eEnemyColor.Equals(pCharater.eCharacterColor))
        {
            HSingleton<SGameSceneSingletonMng>.I.GatherBulletCount(eEnemyColor);
            pCharater.CureCharacter(nCure, pTransform.localPosition, (int)eEnemyColor);
        }
        else if (!eEnemyColor.Equals(pCharater.eCharacterColor))
        {
            pCharater.DamageCharacter(nDamage, pTransform.localPosition, (int)eEnemyColor);
        }

        MMultiplexSingletonScene<SMultiGameStateMng>.I.FindBulletAndDestroy(this);
    }

    private void OnDestroy()
    {
        // Drops cached references when the object is destroyed.
        pCollider2D = null;
        pTransform = null;
        pUISprite = null;
        pGameObject = null;
    }
}
