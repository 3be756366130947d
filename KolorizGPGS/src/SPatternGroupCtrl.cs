using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MBelvotecLibrary;

/// <summary>
/// Picks which of its patterns runs next, at random. It only picks while the stage clock is inside
/// this group's window and no pattern holds the busy flag.
/// </summary>
public class SPatternGroupCtrl : MonoBehaviour
{
    [Header("Developer Variables --Multi--")]
    public PhotonView pPhotonView;

    int nCurrentPattern;
    List<int> pPatternList;

    [Header("Designer Variables")]
    public SPatternCtrl[] SPatternCtrlArray;

    public float fMinimumExcutionTime;
    public float fMaximumExcutionTime;

    // 시작
    void Start()
    {
        // -1 matches no pattern index, so the first pick removes nothing.
        nCurrentPattern = -1;
        pPhotonView = GetComponent<PhotonView>();

        // With no patterns the group logs and never starts picking, and pPatternList stays null.
        if (SPatternCtrlArray.Length == 0)
        {
            Debug.LogError(gameObject.name + " 등록된 패턴이 하나도 없습니다!!");
            return;
        }

        // 패턴의 인덱스를 List형으로 가진다
        pPatternList = new List<int>();
        // 패턴의 개수 만큼 리스트의 요소로 추가
        for (int i = 0; i < SPatternCtrlArray.Length; i++)
        {
            pPatternList.Add(i);
        }

        if (Application.loadedLevelName.Equals("2_TitleScene"))
        {
            StartCoroutine(ActivatePatternByRuleOnTitle());
        }

        else if (Application.loadedLevelName.Equals("6_MultiGameScene"))
        {
            StartCoroutine(ActivatePatternByRuleOnMulti());
        }

        else
        {
            StartCoroutine(ActivatePatternByRule());
        }
    }

    IEnumerator ActivatePatternByRule()
    {
        while (true)
        {
            yield return null;

            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused)
            {
                continue;
            }
            
            // The window is open at both ends: fElapsedTime must lie strictly between the minimum
            // and the maximum.
            if (HSingleton<SPatternGameMng>.I.fElapsedTime > fMinimumExcutionTime && HSingleton<SPatternGameMng>.I.fElapsedTime < fMaximumExcutionTime
                && !HSingleton<SPatternGameMng>.I.bIsExcutingPattern)
            {
                // 1. 패턴 리스트 제일 처음에 넣고, 사용중인 패턴들은 빼면서 갱신
                pPatternList.Clear();
                // Candidates are rebuilt on every pick from the patterns that are not still
                // running.
                for (int i = 0; i < SPatternCtrlArray.Length; i++)
                {
                    pPatternList.Add(i);

                    // 실행되고 있는 패턴이면 리스트에서 해당 패턴의 인덱스의 요소를 삭제
                    if (SPatternCtrlArray[i].bIsExcuting)
                    {
                        pPatternList.Remove(i);
                    }
                }

                // 이전에 실행된 패턴을 다시 실행하지 않게 하기 위해서
                // 2. 두번째 이상부터는
                // 리스트에 있는 첫번째에서 이전에 출력된 패턴을 찾아서 지운다.
                // ※ 만약 BulletSupplier가 이걸 삭제하면 색이 이상하게 나오니까
                // 패턴뿐만 아니라 궤도 자체를 지워야 한다!
                if (pPatternList.Count >= 2)
                {
                    // The last pick is excluded only when two or more remain, so a single free
                    // pattern can repeat. Example: three patterns, 1 still running, last pick 2:
                    // {0, 2} becomes {0}.
                    pPatternList.Remove(nCurrentPattern);
                }

                // 3. 남은 패턴들 중의 인덱스 리스트에서 하나를 뽑는다
                if (!pPatternList.Count.Equals(0))
                {
                    nCurrentPattern = pPatternList[Random.Range(0, pPatternList.Count)];

                    // 4. 뽑힌 인덱스를 Array에서 부른다
                    SPatternCtrlArray[nCurrentPattern].ExcutePattern();
                }
                // 패턴이 전부 실행되고 있어서 리스트가 비었을 경우
                else
                {
                    // Reached when every pattern of this group is still running while the window
                    // is open. It logs each frame until one finishes.
                    Debug.LogError(gameObject.name + " 더 실행시킬 패턴이 없습니다. 모든 패턴이 실행되고 있으니 시간을 조정하세요");
                }
            }
        }
    }

    IEnumerator ActivatePatternByRuleOnMulti()
    {
        while (true)
        {
            yield return null;

            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused)
            {
                continue;
            }

            // Only the master client picks. The other clients wait for RPCExcutePattern, so every
            // client runs the same index.
            if (!PhotonNetwork.isMasterClient)
            {
                continue;
            }
            
            if (HSingleton<SPatternGameMng>.I.fElapsedTime > fMinimumExcutionTime && HSingleton<SPatternGameMng>.I.fElapsedTime < fMaximumExcutionTime
                && !HSingleton<SPatternGameMng>.I.bIsExcutingPattern)
            {
                // 1. 패턴 리스트 제일 처음에 넣고, 사용중인 패턴들은 빼면서 갱신
                pPatternList.Clear();
                for (int i = 0; i < SPatternCtrlArray.Length; i++)
                {
                    pPatternList.Add(i);

                    // 실행되고 있는 패턴이면 리스트에서 해당 패턴의 인덱스의 요소를 삭제
                    if (SPatternCtrlArray[i].bIsExcuting)
                    {
                        pPatternList.Remove(i);
                    }
                }

                // 이전에 실행된 패턴을 다시 실행하지 않게 하기 위해서
                // 2. 두번째 이상부터는
                // 리스트에 있는 첫번째에서 이전에 출력된 패턴을 찾아서 지운다.
                // ※ 만약 BulletSupplier가 이걸 삭제하면 색이 이상하게 나오니까
                // 패턴뿐만 아니라 궤도 자체를 지워야 한다!
                if (pPatternList.Count >= 2)
                {
                    pPatternList.Remove(nCurrentPattern);
                }

                // 3. 남은 패턴들 중의 인덱스 리스트에서 하나를 뽑는다
                if (!pPatternList.Count.Equals(0))
                {
                    nCurrentPattern = pPatternList[Random.Range(0, pPatternList.Count)];

                    // PhotonTargets.All includes the master, which starts the pattern through the
                    // same RPC.
                    pPhotonView.RPC("RPCExcutePattern", PhotonTargets.All, nCurrentPattern);
                }
                // 패턴이 전부 실행되고 있어서 리스트가 비었을 경우
                else
                {
                    Debug.LogError(gameObject.name + " 더 실행시킬 패턴이 없습니다. 모든 패턴이 실행되고 있으니 시간을 조정하세요");
                }
            }
        }
    }

    /// <summary>
    /// nIdx indexes SPatternCtrlArray, so the array must be in the same order on every client.
    /// </summary>
    [PunRPC]
    void RPCExcutePattern (int nIdx)
    {
        SPatternCtrlArray[nIdx].ExcutePattern();
    }

    IEnumerator ActivatePatternByRuleOnTitle()
    {
        while (true)
        {
            yield return null;

            // Title screen: no pause check and no time window. Only STitlePatternMng's flag gates
            // a new pick.
            if (!HSingleton<STitlePatternMng>.I.bIsExcutingPattern)
            {
                // 1. 패턴 리스트 제일 처음에 넣고, 사용중인 패턴들은 빼면서 갱신
                pPatternList.Clear();
                for (int i = 0; i < SPatternCtrlArray.Length; i++)
                {
                    pPatternList.Add(i);

                    // 실행되고 있는 패턴이면 리스트에서 해당 패턴의 인덱스의 요소를 삭제
                    if (SPatternCtrlArray[i].bIsExcuting)
                    {
                        pPatternList.Remove(i);
                    }
                }

                // 이전에 실행된 패턴을 다시 실행하지 않게 하기 위해서
                // 2. 두번째 이상부터는
                // 리스트에 있는 첫번째에서 이전에 출력된 패턴을 찾아서 지운다.
                // ※ 만약 BulletSupplier가 이걸 삭제하면 색이 이상하게 나오니까
                // 패턴뿐만 아니라 궤도 자체를 지워야 한다!
                if (pPatternList.Count >= 2)
                {
                    pPatternList.Remove(nCurrentPattern);
                }

                // 3. 남은 패턴들 중의 인덱스 리스트에서 하나를 뽑는다
                if (!pPatternList.Count.Equals(0))
                {
                    nCurrentPattern = pPatternList[Random.Range(0, pPatternList.Count)];


                    // 4. 뽑힌 인덱스를 Array에서 부른다
                    SPatternCtrlArray[nCurrentPattern].ExcutePattern();
                }
                // 패턴이 전부 실행되고 있어서 리스트가 비었을 경우
                else
                {
                    Debug.LogError(gameObject.name + " 더 실행시킬 패턴이 없습니다. 모든 패턴이 실행되고 있으니 시간을 조정하세요");
                }
            }
        }
    }

    // 파괴
    void OnDestroy()
    {
        SPatternCtrlArray = null;
    }
}
