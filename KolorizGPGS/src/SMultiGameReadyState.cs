/*
 * Does its work only on the master client. It hides and closes the Photon room so no one else can
 * enter, collects every Character-tagged object that has an SMultiCharacterStateMng into the
 * manager's list, then switches to the start state.
 */
using UnityEngine;

public class SMultiGameReadyState : MBelvotecLibrary.HState
{
    public override void Enter(params object[] oParams)
    {
        if(PhotonNetwork.isMasterClient)
        {
            PhotonNetwork.room.visible = false;
            PhotonNetwork.room.open    = false;

            SMultiGameStateMng.I.pGameCharacters = GameObject.FindGameObjectsWithTag("Character");
    
            for(int i = 0; i < SMultiGameStateMng.I.pGameCharacters.Length; i++)
            {
                // Tagged objects without the component stay in pGameCharacters but are left out of
                // the list used for recoloring.
                if(SMultiGameStateMng.I.pGameCharacters[i].GetComponent<SMultiCharacterStateMng>() != null)
                {
                    SMultiGameStateMng.I.pGameCharactersMultiStateList.Add(SMultiGameStateMng.I.pGameCharacters[i].GetComponent<SMultiCharacterStateMng>());
                }
            }

            SMultiGameStateMng.I.ChangeState("SMultiGameStartState", false);
        }
    }

    public override void Execute()
    {
    }

    public override void Exit()
    {
    }
}
