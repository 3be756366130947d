/*
 * Runs the game's stage clock and the creation of its pattern groups. StartPatternCreate collects
 * the child pattern groups and starts a per-frame loop. On frames when the game is neither paused
 * nor over, the loop advances the clocks and fires each BGM and stage-sprite cue once its start
 * time has passed. In the multiplayer scene the cue effects go through Photon RPCs to every
 * client. bIsExcutingPattern is set by each SPatternCtrl when it activates, and PatternExcution
 * clears it after that pattern's time. The pattern groups pick a new pattern only while it is
 * false.
 */
using UnityEngine;
using System.Collections;
using MBelvotecLibrary;

// 패턴 총괄 관리 싱글톤
public class SPatternGameMng : HSingleton<SPatternGameMng>
{
    [Header("Developer Variables")]
    public float fElapsedTime;
    public float fPlayedTime;
    public bool bIsExcutingPattern;
    public SPatternGroupCtrl[] pPatternGroupCtrlArray;
    public PhotonView pPhotonView;

    [Header("Designer Variables")]
    public SBGMSoundCheck[] pBGMSoundCheck;
    public SStageSpriteCheck[] pStageSpriteCheck;
    public string[] sCreateGroupName;

    [Header("Designer Variables --- Timer ---")]
    public float fFallBackTime;
    public float fFallBackAmount;

    public void StartPatternCreate()
    {
        // The groups are looked up once, when the loop starts, and are kept until OnDestroy.
        pPatternGroupCtrlArray = GetComponentsInChildren<SPatternGroupCtrl>();

        if (Application.loadedLevelName.Equals("6_MultiGameScene"))
        {
            StartCoroutine(CorStartPatternCreateOnMulti());
        }
        else
        {
            StartCoroutine(CorStartPatternCreate());
        }
    }

    IEnumerator CorStartPatternCreate()
    {
        while (true)
        {
            // The yield comes first, so each pass is one frame. A paused or game-over frame skips
            // the deltaTime additions, so neither clock advances.
            yield return null;

            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused)
            {
                continue;
            }

            if (HSingleton<SGameSceneSingletonMng>.I.bIsGameOver)
            {
                continue;
            }

            fElapsedTime = fElapsedTime + Time.deltaTime;
            fPlayedTime = fPlayedTime + Time.deltaTime;

            // BGM 순환 체크
            for (int i = 0; i < pBGMSoundCheck.Length; i++)
            {
                // bIsPlayed is never reset here, so a cue fires at most once, even after a
                // fall-back brings the clock below its start time again.
                if (pBGMSoundCheck[i].bIsPlayed) continue;

                else if (fElapsedTime > pBGMSoundCheck[i].fStartTime)
                {
                    pBGMSoundCheck[i].bIsPlayed = true;
                    // bIsPlayed is set before the setting check, so a cue passed while BGM is off
                    // is never played later.
                    if (SSecurityPrefsMng.GetInt(SStaticData.BGM.BGMon).Equals(1))
                    {
                        HSingleton<SAudioControlMng>.I.LerpBGMVolume(0f, 1f, 1f);
                        HSingleton<SAudioControlMng>.I.PlayBGM(pBGMSoundCheck[i].sSoundName, true);
                    }
                }
            }

            // 스테이지 별로 나올 Sprite 순환 체크
            for (int i = 0; i < pStageSpriteCheck.Length; i++)
            {
                if (pStageSpriteCheck[i].bIsPlayed) continue;

                else if (fElapsedTime > pStageSpriteCheck[i].fStartTime)
                {
                    // 서바이벌 도전과제
                    HSingleton<SGooglePlayGameServiceMng>.I.ClearAchievements(pStageSpriteCheck[i].sAchievementName);

                    pStageSpriteCheck[i].bIsPlayed = true;
                    if (SSecurityPrefsMng.GetInt(SStaticData.BGM.BGMon).Equals(1))
                    {
                        // A stage cue fades the volume with arguments 1, 0, 1, the reverse of the
                        // BGM cue's 0, 1, 1. The sprite plays whether or not BGM is on.
                        HSingleton<SAudioControlMng>.I.LerpBGMVolume(1f, 0f, 1f);
                    }
                    HSingleton<SStageSpriteMng>.I.PlayStageSprite(pStageSpriteCheck[i].sSpriteName);
                }
            }

            // The wind-back runs after the cue checks, so cues at or before fFallBackTime still
            // get their chance this frame.
            if (fElapsedTime > fFallBackTime)
            {
                fElapsedTime = fElapsedTime - fFallBackAmount;
            }
        }
    }

    IEnumerator CorStartPatternCreateOnMulti()
    {
        while (true)
        {
            yield return null;

            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused)
            {
                continue;
            }

            if (HSingleton<SGameSceneSingletonMng>.I.bIsGameOver)
            {
                continue;
            }

            fElapsedTime = fElapsedTime + Time.deltaTime;
            fPlayedTime = fPlayedTime + Time.deltaTime;

            // BGM 순환 체크
            for (int i = 0; i < pBGMSoundCheck.Length; i++)
            {
                if (pBGMSoundCheck[i].bIsPlayed) continue;

                else if (fElapsedTime > pBGMSoundCheck[i].fStartTime)
                {
                    // Only the index is sent; each receiver marks and plays the cue itself in
                    // RPCBGMSoundCheck.
                    pPhotonView.RPC("RPCBGMSoundCheck", PhotonTargets.All, i);
                }
            }

            // 스테이지 별로 나올 Sprite 순환 체크
            for (int i = 0; i < pStageSpriteCheck.Length; i++)
            {
                if (pStageSpriteCheck[i].bIsPlayed) continue;

                else if (fElapsedTime > pStageSpriteCheck[i].fStartTime)
                {
                    pPhotonView.RPC("RPCStageSpriteCheck", PhotonTargets.All, i);
                }
            }

            if (fElapsedTime > fFallBackTime)
            {
                fElapsedTime = fElapsedTime - fFallBackAmount;
            }
        }
    }

    [PunRPC]
    public void RPCBGMSoundCheck(int nIdx)
    {
        // nIdx indexes the receiver's own arrays, so pBGMSoundCheck and pStageSpriteCheck must be
        // in the same order on every client.
        pBGMSoundCheck[nIdx].bIsPlayed = true;
        if (SSecurityPrefsMng.GetInt(SStaticData.BGM.BGMon).Equals(1))
        {
            HSingleton<SAudioControlMng>.I.LerpBGMVolume(0f, 1f, 1f);
            HSingleton<SAudioControlMng>.I.PlayBGM(pBGMSoundCheck[nIdx].sSoundName, true);
        }
    }

    [PunRPC]
    public void RPCStageSpriteCheck(int nIdx)
    {
        pStageSpriteCheck[nIdx].bIsPlayed = true;
        if (SSecurityPrefsMng.GetInt(SStaticData.BGM.BGMon).Equals(1))
        {
            HSingleton<SAudioControlMng>.I.LerpBGMVolume(1f, 0f, 1f);
        }
        HSingleton<SStageSpriteMng>.I.PlayStageSprite(pStageSpriteCheck[nIdx].sSpriteName);
    }

    // 패턴이 활성화 되어 있는 시간을 체크하여 패턴의 상태를 변경
    public void PatternExcution(float fPatternExcutionTime)
    {
        // The timer coroutine runs on this manager rather than on the pattern, so it keeps going
        // after the pattern's object is deactivated.
        StartCoroutine(CorPatternExcution(fPatternExcutionTime));
    }

    IEnumerator CorPatternExcution(float fPatternExcutionTime)
    {
        // The flag clears after the fixed time even if the pattern's bullets are still alive. A
        // group may then start another pattern, skipping those whose own bIsExcuting is still
        // true.
        yield return new WaitForSeconds(fPatternExcutionTime);

        HSingleton<SPatternGameMng>.I.bIsExcutingPattern = false;
    }

    public IEnumerator CorCreateGroup()
    {
        // With no group names there is nothing to create, so the coroutine does no loading work.
        if (sCreateGroupName.Length.Equals(0))
        {
            StopCoroutine("CorCreateGroup");
        }

        else
        {
            yield return new WaitForFixedUpdate();

            // This is set up behind the loading prefab: a hit effect, and each character's HP
            // indicator refreshed with its current health.
            HSingleton<HPrefabMng>.I.CreateSLoadingPrefab();
            HSingleton<SHitEffectMng>.I.ExcuteHitEffect();

            for (int i = 0; i < MMultiplexSingletonScene<SGameStateMng>.I.pCharacterMngArray.Length; i++)
            {
                MMultiplexSingletonScene<SGameStateMng>.I.pCharacterMngArray[i].pCharacterHPMng.OpenHPIndicator();
                MMultiplexSingletonScene<SGameStateMng>.I.pCharacterMngArray[i].pCharacterHPMng.UpdateLabel(MMultiplexSingletonScene<SGameStateMng>.I.pCharacterMngArray[i].nCharacterHealth);
                MMultiplexSingletonScene<SGameStateMng>.I.pCharacterMngArray[i].pCharacterHPMng.EnlightSquare();
            }
            HSingleton<SCharacterDamageParticleMng>.I.CreateDamageParticle(Vector3.zero, 0, E_S_GAME_OBJECT_COLOR_KIND.E_COLOR_BLUE, MMultiplexSingletonScene<SCharacterStateMng>.I);
            

            // The groups are created one second after this setup.
            yield return new WaitForSeconds(1f);

            for (int i = 0; i < sCreateGroupName.Length; i++)
            {
                // Each name is a prefab path under "0_Enemy/5_Group/". Groups are created in array
                // order, 0.1 s apart.
                HSingleton<HPrefabMng>.I.CreatePrefab("Game_Enemy", E_H_RESOURCELOAD.E_4_GameScene, "0_Enemy/5_Group/" + sCreateGroupName[i], Vector3.zero, Vector3.one, string.Empty, string.Empty);
                yield return new WaitForSeconds(0.1f);
            }

            HSingleton<HPrefabMng>.I.DestroySLoadingPrefab();
            yield return new WaitForSeconds(0.2f);
        }
    }

    public IEnumerator CorCreateMultiPlayerGroup()
    {
        if (sCreateGroupName.Length.Equals(0))
        {
            StopCoroutine("CorCreateMultiPlayerGroup");
        }

        else
        {
            yield return new WaitForFixedUpdate();

            // Every client shows the loading prefab, while only the client running this coroutine
            // calls PhotonNetwork.Instantiate.
            pPhotonView.RPC("CreateSProcessLoadingPrefab", PhotonTargets.All, true);

            GameObject pCreated = null;
            for (int i = 0; i < sCreateGroupName.Length; i++)
            {
                pCreated = PhotonNetwork.Instantiate("6_MultiGameScene/1_Prefabs/0_MultiGameGroup/" + sCreateGroupName[i], new Vector3(0, 0, 0), Quaternion.identity, 0);
                // Each instance is parented under the object found by the name "MultiGame_Enemy",
                // then reset to zero local position and unit scale.
                pCreated.transform.parent = GameObject.Find("MultiGame_Enemy").transform;
                pCreated.transform.localPosition = Vector3.zero;
                pCreated.transform.localScale = Vector3.one;
                // Each bullet is listed in creation order, so that a hit can name it by its index.
                MMultiplexSingletonScene<SMultiGameStateMng>.I.pBulletList.AddRange(pCreated.GetComponentsInChildren<SBulletBase>(true));
                yield return new WaitForSeconds(0.1f);
            }

            pPhotonView.RPC("CreateSProcessLoadingPrefab", PhotonTargets.All, false);
            // The RPC above asks every client to drop its loading prefab, and this line also
            // removes it on the calling client directly.
            HSingleton<HPrefabMng>.I.DestroySProcessLoadingPrefab();
        }
    }

    [PunRPC]
    void CreateSProcessLoadingPrefab(bool bState)
    {
        // True shows the loading prefab labelled "Creating Patterns"; false removes it.
        if (bState)
        {
            HSingleton<HPrefabMng>.I.CreateSProcessLoadingPrefab();
            HSingleton<SProcessLoadingPrefabMng>.I.SetLoadingString("Creating Patterns");
        }
        else
        {
            HSingleton<HPrefabMng>.I.DestroySProcessLoadingPrefab();
        }
    }

    // 파괴
    void OnDestroy()
    {
        pPatternGroupCtrlArray = null;
    }
}
