using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MBelvotecLibrary;

/// <summary>
/// One bullet pattern. Activating its object starts it through OnEnable. It deactivates itself once
/// every registered bullet is inactive, and that frees it to be picked again.
/// </summary>
public class SPatternCtrl : MonoBehaviour
{
    [Header("Developer Variables")]
    public List<E_S_GAME_OBJECT_COLOR_KIND> eColorList;
    public GameObject pGameObject;
    public SBulletBase[] pAllBulletsArray;
    public bool bIsExcuting;

    [Header("Designer Variables")]
    public int nPatternNumber;
    public float fPatternExcutionTime;

    // 시작
    public void OnEnable()
    {
        // 패턴 시간이 0초일 경우
        if (fPatternExcutionTime <= 0)
        {
            Debug.LogError(pGameObject.name + " 패턴 실행 시간이 0초로 설정되어 있습니다!!");
        }

        // 패턴에 등록된 총알 배열이 비었을 경우
        if (pAllBulletsArray.Length.Equals(0))
        {
            // These checks only log. With no bullets the pattern still runs, and its completion
            // check erases it after the first unpaused frame.
            Debug.LogError(pGameObject.name + " 패턴에 등록된 총알이 없습니다!!");
        }
        
        // 타이틀 씬
        if (Application.loadedLevelName.Equals("2_TitleScene"))
        {
            // The scene name decides which manager holds the busy flag and where the player's
            // colour comes from. Any scene other than these two takes the single-player path.
            ActivatePatternOnTitle();
        }

        // 멀티 플레이 씬
        else if (Application.loadedLevelName.Equals("6_MultiGameScene"))
        {
            ActivatePatternOnMulti();
        }

        // 그 외
        else
        {
            ActivatePattern();
        }
    }

    // 패턴 그룹에서 실행
    public void ExcutePattern()
    {
        // Activation is the only trigger. The work happens in OnEnable, which runs during this
        // call when pGameObject is the object holding this component.
        pGameObject.SetActive(true);
    }

    // 패턴 활성화
    void ActivatePattern()
    {
        // 현재 패턴이 실행되고 있다고 표시
        HSingleton<SPatternGameMng>.I.bIsExcutingPattern = true;

        // 이 패턴이 실행되게 한다
        bIsExcuting = true;

        // Colours are assigned before any bullet is activated, so each bullet already has its
        // colour when it starts. Bullets that are already active are left as they are.
        SetPatternColor();

        // 등록된 모든 총알들을 활성화
        for (int i = 0; i < pAllBulletsArray.Length; i++)
        {
            // 비활성화 상태일 경우
            if (!pAllBulletsArray[i].pGameObject.activeInHierarchy)
            {
                // 활성화
                pAllBulletsArray[i].ActivateBullet();
            }
        }

        // 등록된 총알들이 모두 비활성화가 되었는지
        StartCoroutine(CorPatternExcutionCheck());

        // 패턴이 활성화 되어 있는 시간을 체크하여 패턴의 상태를 변경
        HSingleton<SPatternGameMng>.I.PatternExcution(fPatternExcutionTime);
    }

    /// <summary>
    /// Title-screen variant. The busy flag lives in STitlePatternMng, bullets are coloured with
    /// SetColorOnTitle, and the completion check ignores pause.
    /// </summary>
    void ActivatePatternOnTitle()
    {
        // 현재 패턴이 실행되고 있다고 표시
        HSingleton<STitlePatternMng>.I.bIsExcutingPattern = true;

        // 이 패턴이 실행되게 한다
        bIsExcuting = true;

        SetPatternColorOnTitle();

        // 등록된 모든 총알들을 활성화
        for (int i = 0; i < pAllBulletsArray.Length; i++)
        {
            // 비활성화 상태일 경우
            if (!pAllBulletsArray[i].pGameObject.activeInHierarchy)
            {
                // 활성화
                pAllBulletsArray[i].ActivateBullet();
            }
        }

        // 등록된 총알들이 모두 비활성화가 되었는지
        StartCoroutine(CorPatternExcutionCheckOnTitle());

        // 패턴이 활성화 되어 있는 시간을 체크하여 패턴의 상태를 변경
        HSingleton<STitlePatternMng>.I.PatternExcution(fPatternExcutionTime);
    }

    // 총알의 색 설정
    void SetPatternColor()
    {
        // The palette is rebuilt on every run: kinds 0..4 minus the player's colour. Example: a
        // character colour of kind 1 leaves {0, 2, 3, 4}.
        eColorList.Clear();
        for (int i = 0; i < 5; i++)
        {
            eColorList.Add((E_S_GAME_OBJECT_COLOR_KIND)i);
        }
        eColorList.Remove(MMultiplexSingletonScene<SCharacterStateMng>.I.eCharacterColor);

        for (int i = 0; i < pAllBulletsArray.Length; i++)
        {
            // 캐릭터와 색상이 같아야 하는 총알일 경우
            if (pAllBulletsArray[i].eEnemyColorGroup == E_S_ENEMY_COLOR_GROUP.E_SAME_AS_CHARACTER)
            {
                // 색상을 캐릭터의 색상과 같게 설정
                pAllBulletsArray[i].SetColor(MMultiplexSingletonScene<SCharacterStateMng>.I.eCharacterColor);
            }
        }

        E_S_GAME_OBJECT_COLOR_KIND eColorKind = E_S_GAME_OBJECT_COLOR_KIND.E_COLOR_NONE;
        // Groups E_0..E_3 each draw a different colour, and it is removed after the draw. No two
        // groups share a colour and none matches the player. Four draws need at least four
        // entries; the list holds four, or five when the player's colour is outside 0..4. Bullets
        // in other groups keep their current colour.
        for (int i = (int)E_S_ENEMY_COLOR_GROUP.E_0; i < (int)E_S_ENEMY_COLOR_GROUP.E_COUNT; i++)
        {
            eColorKind = eColorList[Random.Range(0, eColorList.Count)];
            eColorList.Remove(eColorKind);

            for (int j = 0; j < pAllBulletsArray.Length; j++)
            {
                // The group is compared by its integer value against the loop index.
                if ((int)pAllBulletsArray[j].eEnemyColorGroup == i)
                {
                    pAllBulletsArray[j].SetColor(eColorKind);
                }
            }
        }
    }

    /// <summary>
    /// Multiplayer variant. It uses SPatternGameMng's flag and timer, and takes the player's colour
    /// from SMultiCharacterStateMng.
    /// </summary>
    void ActivatePatternOnMulti()
    {
        // 현재 패턴이 실행되고 있다고 표시
        HSingleton<SPatternGameMng>.I.bIsExcutingPattern = true;

        // 이 패턴이 실행되게 한다
        bIsExcuting = true;

        SetPatternColorOnMulti();

        // 등록된 모든 총알들을 활성화
        for (int i = 0; i < pAllBulletsArray.Length; i++)
        {
            // 비활성화 상태일 경우
            if (!pAllBulletsArray[i].pGameObject.activeInHierarchy)
            {
                // 활성화
                pAllBulletsArray[i].ActivateBullet();
            }
        }

        // 등록된 총알들이 모두 비활성화가 되었는지
        StartCoroutine(CorPatternExcutionCheck());

        // 패턴이 활성화 되어 있는 시간을 체크하여 패턴의 상태를 변경
        HSingleton<SPatternGameMng>.I.PatternExcution(fPatternExcutionTime);
    }

    /// <summary>
    /// Same palette rule as SetPatternColor, with the player's colour from SMultiCharacterStateMng.
    /// </summary>
    void SetPatternColorOnMulti()
    {
        eColorList.Clear();
        for (int i = 0; i < 5; i++)
        {
            eColorList.Add((E_S_GAME_OBJECT_COLOR_KIND)i);
        }
        eColorList.Remove(MMultiplexSingletonScene<SMultiCharacterStateMng>.I.eCharacterColor);

        for (int i = 0; i < pAllBulletsArray.Length; i++)
        {
            // 캐릭터와 색상이 같아야 하는 총알일 경우
            if (pAllBulletsArray[i].eEnemyColorGroup == E_S_ENEMY_COLOR_GROUP.E_SAME_AS_CHARACTER)
            {
                // 색상을 캐릭터의 색상과 같게 설정
                pAllBulletsArray[i].SetColor(MMultiplexSingletonScene<SMultiCharacterStateMng>.I.eCharacterColor);
            }
        }

        E_S_GAME_OBJECT_COLOR_KIND eColorKind = E_S_GAME_OBJECT_COLOR_KIND.E_COLOR_NONE;
        for (int i = (int)E_S_ENEMY_COLOR_GROUP.E_0; i < (int)E_S_ENEMY_COLOR_GROUP.E_COUNT; i++)
        {
            eColorKind = eColorList[Random.Range(0, eColorList.Count)];
            eColorList.Remove(eColorKind);

            for (int j = 0; j < pAllBulletsArray.Length; j++)
            {
                if ((int)pAllBulletsArray[j].eEnemyColorGroup == i)
                {
                    pAllBulletsArray[j].SetColor(eColorKind);
                }
            }
        }
    }


    /// <summary>
    /// Same palette rule as SetPatternColor, applied through SetColorOnTitle.
    /// </summary>
    void SetPatternColorOnTitle()
    {
        eColorList.Clear();
        for (int i = 0; i < 5; i++)
        {
            eColorList.Add((E_S_GAME_OBJECT_COLOR_KIND)i);
        }
        eColorList.Remove(MMultiplexSingletonScene<SCharacterStateMng>.I.eCharacterColor);

        for (int i = 0; i < pAllBulletsArray.Length; i++)
        {
            // 캐릭터와 색상이 같아야 하는 총알일 경우
            if (pAllBulletsArray[i].eEnemyColorGroup == E_S_ENEMY_COLOR_GROUP.E_SAME_AS_CHARACTER)
            {
                // 색상을 캐릭터의 색상과 같게 설정
                pAllBulletsArray[i].SetColorOnTitle(MMultiplexSingletonScene<SCharacterStateMng>.I.eCharacterColor);
            }
        }

        E_S_GAME_OBJECT_COLOR_KIND eColorKind = E_S_GAME_OBJECT_COLOR_KIND.E_COLOR_NONE;
        for (int i = (int)E_S_ENEMY_COLOR_GROUP.E_0; i < (int)E_S_ENEMY_COLOR_GROUP.E_COUNT; i++)
        {
            eColorKind = eColorList[Random.Range(0, eColorList.Count)];
            eColorList.Remove(eColorKind);

            for (int j = 0; j < pAllBulletsArray.Length; j++)
            {
                if ((int)pAllBulletsArray[j].eEnemyColorGroup == i)
                {
                    pAllBulletsArray[j].SetColorOnTitle(eColorKind);
                }
            }
        }
    }
    
    // 패턴이 실행되고 있는 상태를 체크
    IEnumerator CorPatternExcution()
    {
        yield return new WaitForSeconds(fPatternExcutionTime);
        HSingleton<SPatternGameMng>.I.bIsExcutingPattern = false;
    }

    // 등록된 총알들이 모두 비활성화 상태인지 확인
    IEnumerator CorPatternExcutionCheck()
    {
        // Starts true so at least one frame passes before the first check.
        bool bIsBulletAlive = true;
        // 모든 총알들이 비활성화 되어있으면
        // bIsBulletAlive = true가 break되어 다음 줄로 넘어감
        while (bIsBulletAlive)
        {
            // 총알의 bIsAlive확인이 1프레임 지난 후에 하게 됨
            yield return null;

            // Paused frames skip the check, so a pattern cannot finish during a pause.
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused)
            {
                continue;
            }

            // Assume all bullets are gone; any active bullet below sets this back.
            bIsBulletAlive = false;

            // 등록된 총알들을 체크
            for (int i = 0; i < pAllBulletsArray.Length; i++)
            {
                // 등록된 총알들 중에 하나라도 활성화가 되어 있을 경우
                if (pAllBulletsArray[i].pGameObject.activeInHierarchy)
                {
                    // 모든 총알이 비활성화 될 때까지 무한 루프
                    bIsBulletAlive = true;
                }
            }
        }

        // bIsExcuting is cleared here, not when the timer ends. This keeps the pattern out of the
        // group's pick list until its last bullet is gone, even after the manager's busy flag has
        // been cleared.
        ErasePattern();
    }

    IEnumerator CorPatternExcutionCheckOnTitle()
    {
        // Same as CorPatternExcutionCheck, but without the pause check.
        bool bIsBulletAlive = true;
        // 모든 총알들이 비활성화 되어있으면
        // bIsBulletAlive = true가 break되어 다음 줄로 넘어감
        while (bIsBulletAlive)
        {
            // 총알의 bIsAlive확인이 1프레임 지난 후에 하게 됨
            yield return null;

            bIsBulletAlive = false;

            // 등록된 총알들을 체크
            for (int i = 0; i < pAllBulletsArray.Length; i++)
            {
                // 등록된 총알들 중에 하나라도 활성화가 되어 있을 경우
                if (pAllBulletsArray[i].pGameObject.activeInHierarchy)
                {
                    // 모든 총알이 비활성화 될 때까지 무한 루프
                    bIsBulletAlive = true;
                }
            }
        }

        ErasePattern();
    }

    // 패턴 해제
    public void ErasePattern()
    {
        bIsExcuting = false;
        pGameObject.SetActive(false);
    }

    // 파괴
    void OnDestroy()
    {
        eColorList = null;
        pAllBulletsArray = null;
    }
}
