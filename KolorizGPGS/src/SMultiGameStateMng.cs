/*
 * Scene-level manager for multiplayer. Awake builds the name-to-state table, Start clears prefabs
 * and enters SMultiGameEnterState, and later states call back into it. It recolors every collected
 * character to one shared color, first on a schedule of absolute times and then on a repeating
 * schedule of intervals, and paused frames are not counted toward either. It also relays bullet
 * removal to every client through a Photon RPC that identifies each bullet by its index in
 * pBulletList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SMultiGameStateMng : MBelvotecLibrary.MMultiplexSingletonScene<SMultiGameStateMng>
{
    [Header("Variables")]
    public GameObject[]                     pGameCharacters;
    public List<SMultiCharacterStateMng>    pGameCharactersMultiStateList;
    public List<E_S_GAME_OBJECT_COLOR_KIND> eCharacterColorList;
    public List<SBulletBase>                pBulletList;

    public PhotonView                       pPhotonView;

    public E_S_GAME_OBJECT_COLOR_KIND       eCharacterColor;
    
    protected SMultiGameStateMng()
    {
    }

    private void Awake()
    {
        // Each state is keyed by GetClassName of its ToString(); ChangeState is called with
        // class-name strings such as "SMultiGameEnterState".
        cStateList = new Dictionary<string, MBelvotecLibrary.HState>();

        for (int i = 0; i < StateList.Count; i++)
        {
            cStateList.Add(GetClassName(StateList[i].ToString()), StateList[i]);
        }
    }

    private void Start()
    {
        MBelvotecLibrary.HSingleton<HPrefabMng>.I.DestroyPrefabs();

        ChangeState("SMultiGameEnterState", false);
    }

    public void ChangeCharacterColor()
    {
        // The candidates are kinds 0 to 4, minus the color of the first listed character. For
        // example, if that color is kind 2, Random.Range(0, 4) picks from 0, 1, 3 and 4. The list
        // must hold at least one character.
        eCharacterColorList.Clear();

        for (int i = 0; i < 5; i++)
        {
            if (pGameCharactersMultiStateList[0].eCharacterColor != (E_S_GAME_OBJECT_COLOR_KIND)i)
            {
                eCharacterColorList.Add((E_S_GAME_OBJECT_COLOR_KIND)i);
            }
        }

        eCharacterColor = eCharacterColorList[Random.Range(0, eCharacterColorList.Count)];

        for (int i = 0; i < pGameCharactersMultiStateList.Count; i++)
        {
            pGameCharactersMultiStateList[i].ChangeCharacterColor((int)eCharacterColor);
        }
    }

    public IEnumerator CharacterColorUpdateByOrder()
    {
        // Times in fColorChangeTimeArray are compared with unpaused time that is never reset, so
        // they act as absolute moments: {3, 6} recolors at 3 s and at 6 s. The array must not be
        // empty.
        int nSequence = 0;
        float fTime   = 0;

        while (true)
        {
            yield return null;

            if(MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused)
            {
                continue;
            }

            if (fTime >= MBelvotecLibrary.MMultiplexSingletonScene<SGameStateMng>.I.fColorChangeTimeArray[nSequence])
            {
                ChangeCharacterColor();

                nSequence++;

                if (nSequence >= MBelvotecLibrary.MMultiplexSingletonScene<SGameStateMng>.I.fColorChangeTimeArray.Length)
                {
                    break;
                }
            }

            fTime += Time.deltaTime;
        }

        // The loop coroutine is started by name on this manager, not on the state that started
        // this coroutine.
        StartCoroutine("CharacterColorUpdateAsLoop");
    }

    public IEnumerator CharacterColorUpdateAsLoop()
    {
        int nSequence = 0;
        float fTime   = 0;

        while (true)
        {
            yield return null;

            if (MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused)
            {
                continue;
            }

            if (fTime >= MBelvotecLibrary.MMultiplexSingletonScene<SGameStateMng>.I.fColorChangeTimeLoopArray[nSequence])
            {
                // Subtracting the interval instead of zeroing keeps any overshoot, so {2} recolors
                // every 2 s without drift, and the index wraps so the pattern repeats forever.
                fTime = fTime - MBelvotecLibrary.MMultiplexSingletonScene<SGameStateMng>.I.fColorChangeTimeLoopArray[nSequence];

                ChangeCharacterColor();

                nSequence++;

                if (nSequence >= MBelvotecLibrary.MMultiplexSingletonScene<SGameStateMng>.I.fColorChangeTimeLoopArray.Length)
                {
                    nSequence = 0;
                }
            }

            fTime += Time.deltaTime;
        }
    }

    public void FindBulletAndDestroy(SBulletBase pBullet)
    {
        for(int i = 0; i < pBulletList.Count; i++)
        {
            if(i < pBulletList.Count)
            {
                if(pBulletList[i] != null && pBulletList[i] == pBullet)
                {
                    // The RPC carries only the index, and each receiving client resolves it
                    // against its own pBulletList.
                    pPhotonView.RPC("EraseFoundBulletByIndex", PhotonTargets.All, i);
                }
            }
        }
    }

    [PunRPC]
    public void EraseFoundBulletByIndex(int nIdx)
    {
        // An index past the end or a null slot is ignored.
        if (pBulletList.Count > nIdx)
        {
            if (pBulletList[nIdx] != null)
            {
                pBulletList[nIdx].EraseBullet();
            }
        }
    }
}
