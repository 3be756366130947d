/*
 * Spins a bullet's sprite in place and, when a character touches it, cures or damages that
 * character by color and then removes the bullet. OnEnable checks the settings and starts the spin
 * coroutine, OnDisable stops it, and the trigger callback picks the single-player or multiplayer
 * hit path from the game-scene flag.
 */
using UnityEngine;
using System.Collections;
using MBelvotecLibrary;

public class SCircleBullet : SBulletBase
{
    [Header("Developer Variables -- Circle --")]
    public Transform pSpriteTransform;

    [Header("Designer Variables -- Circle --")]
    public float fRotationSpeed;

    private void Start()
    {
        // Amounts are read once from the shared static value table.
        nCure = SStaticData.EnemyValue.Cure;
        nDamage = SStaticData.EnemyValue.CircleDamage;
    }

    private void OnEnable()
    {
        // These checks only log an error; the bullet still runs.
        if (eEnemyColorGroup.Equals(E_S_ENEMY_COLOR_GROUP.E_NONE))
            Debug.LogError(pGameObject.name + " 등장 색 그룹이 설정되어 있지 않습니다!!");

        if (fRotationSpeed.Equals(0.0f))
            Debug.LogError(pGameObject.name + " 로테이션 속도 0입니다. 설정해주세요!!");

        StartCoroutine(CircleRotationCor());
    }

    private void OnDisable()
    {
        // The spin loop never ends on its own, so it stops only here.
        StopAllCoroutines();
    }

    private IEnumerator CircleRotationCor()
    {
        while (true)
        {
            yield return null;
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true) continue;

            // Only pSpriteTransform turns, not pTransform, by fRotationSpeed degrees on each
            // unpaused frame.
            pSpriteTransform.localEulerAngles += Vector3.forward * fRotationSpeed;
        }
    }

    private void OnTriggerEnter2D(Collider2D pCol)
    {
        if (pCol.tag.Equals("Character") == true)
        {
            if (HSingleton<SGameSceneSingletonMng>.I.bIsMultiGame)
            {
                // The multiplayer character state is taken from the parent of the hit collider.
                CharacterHitActionOnMulti(pCol.transform.parent.GetComponent<SMultiCharacterStateMng>());
            }
            else
            {
                CharacterHitAction();
            }
        }
    }

    public override void CharacterHitAction()
    {
        // A matching color cures and adds to the gathered count, and any other color damages;
        // either way the bullet is erased.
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

        // In multiplayer, the game-state manager finds and removes this bullet.
        MMultiplexSingletonScene<SMultiGameStateMng>.I.FindBulletAndDestroy(this);
    }
    private void OnDestroy()
    {
        pCollider2D = null;
        pTransform = null;
        pUISprite = null;
        pGameObject = null;
    }
}
