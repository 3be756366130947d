/*
 * Sends Unity Analytics custom events for app launches, game starts and game ends, and keeps
 * persistent counters through SSecurityPrefsMng. Start counts the launch and sets flags. GameStart
 * counts the game both for this run and in total. GameEnd sends the total together with stage,
 * timing and revive data read from other singletons.
 */
using MBelvotecLibrary;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class SAnalyticsMng : HSingleton<SAnalyticsMng> 
{
    /// <summary>
    /// Counts the games started since launch. Start resets it and it is never saved, unlike the
    /// stored PlayCountPerAll total.
    /// </summary>
    public int nPlayCountPerExcutuion;


    /// <summary>
    /// Only Start sets this flag, and only to true. This class never clears it.
    /// </summary>
    public bool bOpenInterstitial;
    public bool bOpenDallaliaPlatform;
    void Start () 
    {
        nPlayCountPerExcutuion = 0;
        // Reads, increments and writes back the launch count. On a first launch the default 0
        // makes the stored count 1.
        SSecurityPrefsMng.SetInt(SStaticData.AnalysticsData.AppExcuteCount, SSecurityPrefsMng.GetInt(SStaticData.AnalysticsData.AppExcuteCount, 0) + 1);


        bOpenDallaliaPlatform = true;
        // Stored counts 3, 6 and 9 set the flag. Counts such as 1, 2 and 4 leave it unchanged.
        if (SSecurityPrefsMng.GetInt(SStaticData.AnalysticsData.AppExcuteCount, 0) % 3 == 0)
        {
            bOpenInterstitial = true;
        }

        // The event reports the count after this launch's increment.
        Analytics.CustomEvent(SStaticData.AnalysticsData.AppExcute, new Dictionary<string, object>
            {
                { SStaticData.AnalysticsData.AppExcuteCount, SSecurityPrefsMng.GetInt(SStaticData.AnalysticsData.AppExcuteCount) }
            });
    }

    public void GameStart()
    {
        SSecurityPrefsMng.SetInt(SStaticData.AnalysticsData.PlayCountPerAll, SSecurityPrefsMng.GetInt(SStaticData.AnalysticsData.PlayCountPerAll, 0) + 1);
        // Both counters are raised before the event, so it includes this game. The per-run count
        // is sent as a string and the total as an int.
        nPlayCountPerExcutuion++;

        Analytics.CustomEvent(SStaticData.AnalysticsData.PlayCount, new Dictionary<string, object>
            {
                { SStaticData.AnalysticsData.PlayCountPerExcution, nPlayCountPerExcutuion.ToString() },
                { SStaticData.AnalysticsData.PlayCountPerAll, SSecurityPrefsMng.GetInt(SStaticData.AnalysticsData.PlayCountPerAll) }
            });
    }

    public void GameEnd()
    {
         // Nothing is incremented here; the current total is reported. The indexes 0 to 3 need
         // pStageSpriteCheck to hold at least four entries. The flags and times are sent as
         // strings.
         Dictionary<string, object> parameters = new Dictionary<string, object>
				{
                    { SStaticData.AnalysticsData.PlayCountPerAll, SSecurityPrefsMng.GetInt(SStaticData.AnalysticsData.PlayCountPerAll, 0) },
                    { SStaticData.AnalysticsData.Stage1Reached, HSingleton<SPatternGameMng>.I.pStageSpriteCheck[0].bIsPlayed.ToString() },
                    { SStaticData.AnalysticsData.Stage2Reached, HSingleton<SPatternGameMng>.I.pStageSpriteCheck[1].bIsPlayed.ToString() },
                    { SStaticData.AnalysticsData.Stage3Reached, HSingleton<SPatternGameMng>.I.pStageSpriteCheck[2].bIsPlayed.ToString() },
                    { SStaticData.AnalysticsData.Stage4Reached, HSingleton<SPatternGameMng>.I.pStageSpriteCheck[3].bIsPlayed.ToString() },
                    { SStaticData.AnalysticsData.StagePlayTimeSeconds, HSingleton<SPatternGameMng>.I.fPlayedTime.ToString() },
                    { SStaticData.AnalysticsData.FocusModeUsedTime, HSingleton<SGameCenterMng>.I.fTimerAll.ToString() },
                    { SStaticData.AnalysticsData.ReviveUsed, HSingleton<SGameSceneSingletonMng>.I.bIsRevived.ToString() }
           };

        Analytics.CustomEvent(SStaticData.AnalysticsData.InGameData, parameters);
    }

}
