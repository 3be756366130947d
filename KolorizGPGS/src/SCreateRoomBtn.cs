/*
 * On button release, marks that a room should be created, fades out the screen and the music over
 * 0.7 seconds, then loads the multiplayer scene.
 */
using UnityEngine;
using System.Collections;

public class SCreateRoomBtn : MonoBehaviour
{
    public void OnReleaseEvent()
    {
        StartCoroutine(CorOnReleaseEvent());
    }

    private IEnumerator CorOnReleaseEvent()
    {
        SNetworkPlayInfoMng.I.bCreateRoom = true;

        SFadePrefabMng.I.FadeOut(0.7f, true, true, 0, 1);
        SAudioControlMng.I.LerpBGMVolume(1, 0, 0.7f);
        yield return new WaitForSeconds(0.7f);

        HEtcMng.I.LoadLevelAsync("6_MultiGameScene");
    }
}
