/*
 * Tutorial state that, when the saved shock-wave setting is on, starts a ShockWave at the screen
 * position of every touch that begins in a frame.
 */
using UnityEngine;
using MBelvotecLibrary;

public class STutorialScene : HState
{
    public bool bShockWaveStatus;
    
    public override void Enter(params object[] oParams)
    {
        // Convert.ToBoolean treats any nonzero stored value as on.
        bShockWaveStatus = System.Convert.ToBoolean(SSecurityPrefsMng.GetInt(SStaticData.Quality.ShockWaveOn));
    }

    public override void Execute()
    {
        // Relative Shock Wave
        if (Input.touchCount >= 1 && bShockWaveStatus)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase.Equals(TouchPhase.Began))
                {
                    ShockWave.Get().StartIt(Input.GetTouch(i).position, true, 0.18f, 8.5f, 0.1f);
                }  
            }
        }
    }
    public override void Exit()
    {
    }
}
