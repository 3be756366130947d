/*
 * On the master client only, gives all characters a new shared color, starts the timed color
 * schedule and begins pattern creation.
 */
using UnityEngine;

public class SMultiGameStartState : MBelvotecLibrary.HState
{
    public override void Enter(params object[] oParams)
    {
        if(PhotonNetwork.isMasterClient)
        {
            SMultiGameStateMng.I.ChangeCharacterColor();
            StartCoroutine(SMultiGameStateMng.I.CharacterColorUpdateByOrder());
            MBelvotecLibrary.HSingleton<SPatternGameMng>.I.StartPatternCreate();
        }
    }

    public override void Execute()
    {
    }

    public override void Exit()
    {
    }
}
