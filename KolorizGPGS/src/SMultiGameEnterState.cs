/*
 * First state of the multiplayer scene. It fades in, then joins or creates a Photon room according
 * to the flags set by the lobby buttons, with join checked first. While neither flag is set, the
 * master client can press Escape to build the player group and move to the ready state.
 */
using UnityEngine;
using System.Collections;

using MBelvotecLibrary;

public class SMultiGameEnterState : HState
{
    public bool bIsCreatingMultiPlayerGroup;

    public override void Enter(params object[] oParams)
    {
        StartCoroutine(CorMultiGameEnterState());
    }

    public override void Execute()
    {
        // bIsCreatingMultiPlayerGroup is set but not reset in this class, so the group is started
        // at most once per state instance.
        if(PhotonNetwork.isMasterClient && !SNetworkPlayInfoMng.I.bCreateRoom && !SNetworkPlayInfoMng.I.bJoinRoom && Input.GetKeyDown(KeyCode.Escape) && false == bIsCreatingMultiPlayerGroup)
        {
            StartCoroutine(CorCreateMultiPlayerGroup());
        }
    }

    public override void Exit()
    {
        
    }

    private IEnumerator CorMultiGameEnterState()
    {
        SFadePrefabMng.I.FadeIn(0.7f, true, false, 1, 0);
        yield return new WaitForSeconds(0.7f);

        if (SNetworkPlayInfoMng.I.bJoinRoom)
        {
            SNetworkPlayInfoMng.I.JoinPhotonRoom();
        }

        else if (SNetworkPlayInfoMng.I.bCreateRoom)
        {
            SNetworkPlayInfoMng.I.CreatePhotonRoom();
        }
    }

    private IEnumerator CorCreateMultiPlayerGroup()
    {
        bIsCreatingMultiPlayerGroup = true;

        SNetworkPlayInfoMng.I.InstantiatePhotonGamePattern();
        yield return StartCoroutine(SPatternGameMng.I.CorCreateMultiPlayerGroup());

        SMultiGameStateMng.I.ChangeState("SMultiGameReadyState", false);
    }
}
