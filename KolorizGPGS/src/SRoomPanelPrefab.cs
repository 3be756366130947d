/*
 * One room card in the lobby carousel. SetRoomPanel fills in its labels and room data, while the
 * manager assigns its side (center, left or right) and a draw-depth band every frame. A per-frame
 * coroutine eases the card's rotation, scale and widget alpha toward the targets for its current
 * side. Releasing the centered card joins that room through a fade and a scene load, and releasing
 * a side card asks the manager to center it.
 */
using UnityEngine;
using System.Collections;

public class SRoomPanelPrefab : MonoBehaviour
{
    [Header("Transform")]
    public Transform        pTransform;
    public Transform        pAllContentTransform;
    public Transform        pMainContentTransform;
    public Transform        pShadowContentTransform;

    [Header("Label")]
    public UILabel[]        pNameLabel;
    public UILabel[]        pCurPlayerLabel;

    [Header("Widgets")]
    public UIWidget[]       pMainContentWidgetArray;
    public UIWidget[]       pShadowContentWidgetArray;
    /// <summary>
    /// Base depths, indexed in step with both the main and the shadow widget arrays, so neither of
    /// those may be longer than this one.
    /// </summary>
    public int[]            nWidgetDepthArray;
    /// <summary>
    /// Size of the depth band that is subtracted for each step outward from the center.
    /// </summary>
    public int              nWidgetCount;        
    public E_S_PANEL_SIDE   ePanelSide;

    [Header("Developmental")]
    public int              nMasterDepth;
    public RoomInfo         pRoomInfo;
    public GameObject       pGameObject;
    /// <summary>
    /// The current eased rotation, written to the main content transform every frame.
    /// </summary>
    public Vector3          pRotationVec3;
    public BoxCollider      pBoxCollider;

    [Header("Information")]
    public int     nMaxPlayer;
    public int     nCurPlayer;
    /// <summary>
    /// Room name stored for the join request.
    /// </summary>
    public string  sRoomName;

    [Header("Base Information -- Transform --")]
    public float    fRotationSpeed;
    public Vector3  pCenterRotationVec3;    
    public Vector3  pLeftRotationVec3;
    public Vector3  pRightRotationVec3;
    public Vector3  pCenterScaleVec3;
    public Vector3  pNonCenterScaleVec3;

    [Header("Base Information -- Alpha --")]
    public float    fAlphaSpeed;
    public float    fCenterMainAlpha;
    public float    fCenterShadowAlpha;
    public float    fLeftMainAlpha;
    public float    fLeftShadowAlpha;
    public float    fRightMainAlpha;
    public float    fRightShadowAlpha;

    private void Start()
    {
        // CorUpdate yields before its first update, so easing starts on the next frame and runs
        // until the object is destroyed.
        StartCoroutine(CorUpdate());
    }

    private IEnumerator CorUpdate()
    {
        while(true)
        {
            yield return null;

            RotationUpdate();
            AlphaUpdate();
        }
    }

    private void RotationUpdate()
    {
        switch (ePanelSide)
        {
            case E_S_PANEL_SIDE.E_PANEL_CENTER:
                {
                    // With t = Time.deltaTime * fRotationSpeed, the value closes a fixed share of
                    // the remaining gap each frame: at speed 6 and 60 fps, t is 0.1, so 10% of the
                    // gap closes per frame. Lerp clamps t to 1, so a large speed or a long frame
                    // snaps straight to the target.
                    pRotationVec3 = Vector3.Lerp(pRotationVec3, pCenterRotationVec3, Time.deltaTime * fRotationSpeed);
                    pAllContentTransform.localScale = Vector3.Lerp(pAllContentTransform.localScale, pCenterScaleVec3, Time.deltaTime * fRotationSpeed);
                }
                break;                                                                                      
            case E_S_PANEL_SIDE.E_PANEL_LEFT:
                {
                    pRotationVec3 = Vector3.Lerp(pRotationVec3, pLeftRotationVec3, Time.deltaTime * fRotationSpeed);
                    // Left and right cards share the same non-center scale and differ only in
                    // their rotation.
                    pAllContentTransform.localScale = Vector3.Lerp(pAllContentTransform.localScale, pNonCenterScaleVec3, Time.deltaTime * fRotationSpeed);
                }
                break;                                                                                      
            case E_S_PANEL_SIDE.E_PANEL_RIGHT:                                                              
                {                                                                                           
                    pRotationVec3 = Vector3.Lerp(pRotationVec3, pRightRotationVec3, Time.deltaTime * fRotationSpeed);
                    pAllContentTransform.localScale = Vector3.Lerp(pAllContentTransform.localScale, pNonCenterScaleVec3, Time.deltaTime * fRotationSpeed);
                }
                break;
        }

        // Only the main content is rotated, while scale is applied to the whole content transform.
        pMainContentTransform.localEulerAngles = pRotationVec3;
    }

    private void AlphaUpdate()
    {
        switch (ePanelSide)
        {
            case E_S_PANEL_SIDE.E_PANEL_CENTER:
                {
                    // Same clamped easing as the rotation, but driven by fAlphaSpeed, with
                    // separate main and shadow target alphas for each side.
                    for (int i = 0; i < pMainContentWidgetArray.Length; i++)
                    {
                        pMainContentWidgetArray[i].alpha = Mathf.Lerp(pMainContentWidgetArray[i].alpha, fCenterMainAlpha, fAlphaSpeed * Time.deltaTime);
                    }
                    for (int i = 0; i < pShadowContentWidgetArray.Length; i++)
                    {
                        pShadowContentWidgetArray[i].alpha = Mathf.Lerp(pShadowContentWidgetArray[i].alpha, fCenterShadowAlpha, fAlphaSpeed * Time.deltaTime);
                    }
                }
                break;                                                                  
            case E_S_PANEL_SIDE.E_PANEL_LEFT:                                           
                {                                                                       
                    for (int i = 0; i < pMainContentWidgetArray.Length; i++)            
                    {                                                                   
                        pMainContentWidgetArray[i].alpha = Mathf.Lerp(pMainContentWidgetArray[i].alpha, fLeftMainAlpha, fAlphaSpeed * Time.deltaTime);
                    }                                                                   
                    for (int i = 0; i < pShadowContentWidgetArray.Length; i++)          
                    {                                                                   
                        pShadowContentWidgetArray[i].alpha = Mathf.Lerp(pShadowContentWidgetArray[i].alpha, fLeftShadowAlpha, fAlphaSpeed * Time.deltaTime);
                    }
                }
                break;                                                                  
            case E_S_PANEL_SIDE.E_PANEL_RIGHT:                                          
                {                                                                       
                    for (int i = 0; i < pMainContentWidgetArray.Length; i++)            
                    {                                                                   
                        pMainContentWidgetArray[i].alpha = Mathf.Lerp(pMainContentWidgetArray[i].alpha, fRightMainAlpha, fAlphaSpeed * Time.deltaTime);
                    }                                                                   
                    for (int i = 0; i < pShadowContentWidgetArray.Length; i++)          
                    {                                                                   
                        pShadowContentWidgetArray[i].alpha = Mathf.Lerp(pShadowContentWidgetArray[i].alpha, fRightShadowAlpha, fAlphaSpeed * Time.deltaTime);
                    }
                }
                break;
        }
    }

    public void SetRoomPanel(string sName, int nCur, int nMax, RoomInfo pRoomReceived)
    {
        // A full room's card stops taking clicks: 4/4 disables the collider, while 0/0 does not
        // because a zero maximum is excluded. Nothing in this class turns the collider back on.
        if(nCur == nMax && !nMax.Equals(0))
        {
            pBoxCollider.enabled = false;
        }

        nMaxPlayer = nMax;
        nCurPlayer = nCur;

        sRoomName = sName;

        SetRoomName(sName);
        SetCurPlayer(nCur, nMax);
        SetHostData(pRoomReceived);
    }

    private void SetRoomName(string sName)
    {
        for (int i = 0; i < pNameLabel.Length; i++)
        {
            pNameLabel[i].text = sName;
        }
    }

    private void SetCurPlayer(int nCur, int nMax)
    {
        for (int i = 0; i < pCurPlayerLabel.Length; i++)
        {
            // Shows the current count over the maximum, such as 3/4.
            pCurPlayerLabel[i].text = nCur.ToString() + "/" + nMax.ToString();
        }
    }

    public void SetSide(E_S_PANEL_SIDE eSelSide)
    {
        // This changes only the target; the per-frame coroutine eases toward it.
        ePanelSide = eSelSide;
    }

    /// <summary>
    /// The depth is 0 for the centre card and -1, -2… moving outwards, so each step outwards
    /// subtracts one band. For example, with nWidgetCount 10, a base depth of 5 at master depth -2
    /// becomes -15.
    /// </summary>
    public void SetMasterDepth(int nMasterDepthSel)
    {
        nMasterDepth = nMasterDepthSel;

        for (int i = 0; i < pMainContentWidgetArray.Length; i++)
        {
            // Main and shadow widget i get the same depth, both taken from nWidgetDepthArray[i].
            pMainContentWidgetArray[i].depth = nWidgetDepthArray[i] + (nWidgetCount * nMasterDepthSel);
        }
        for (int i = 0; i < pShadowContentWidgetArray.Length; i++)
        {
            pShadowContentWidgetArray[i].depth = nWidgetDepthArray[i] + (nWidgetCount * nMasterDepthSel);
        }
    }

    private void SetHostData(RoomInfo pRoomReceived)
    {
        pRoomInfo = pRoomReceived;
    }

    public void OnReleaseEvent()
    {
        // The centered card starts a join if it has room data and ignores the release if it does
        // not; any other card is only brought to the center.
        if(ePanelSide.Equals(E_S_PANEL_SIDE.E_PANEL_CENTER))
        {
            if(pRoomInfo == null)
            {
                return;
            }

            StartCoroutine(CorOnReleaseEvent());
        }

        else
        {
            SRoomPanelPrefabMng.I.SetCenter(pTransform);
        }
    }

    private IEnumerator CorOnReleaseEvent()
    {
        // bJoinRoom makes SMultiGameEnterState call JoinPhotonRoom after the scene loads, and the
        // room name is stored alongside it.
        SNetworkPlayInfoMng.I.bJoinRoom     = true;
        SNetworkPlayInfoMng.I.sJoinRoomName = sRoomName;

        // Uses the same 0.7 s screen and music fade as the create button, so the scene loads after
        // both finish.
        SFadePrefabMng.I.FadeOut(0.7f, true, true, 0, 1);
        SAudioControlMng.I.LerpBGMVolume(1, 0, 0.7f);
        yield return new WaitForSeconds(0.7f);

        HEtcMng.I.LoadLevelAsync("6_MultiGameScene");
    }

    private void OnDestroy()
    {
        // Stopping coroutines ends the per-frame easing before the references it uses are cleared.
        StopAllCoroutines();

        pRoomInfo               = null;
        pMainContentTransform   = null;
        pShadowContentTransform = null;
        pBoxCollider            = null;
        pNameLabel              = null;
        pCurPlayerLabel         = null;
        pMainContentWidgetArray = null;
        pShadowContentWidgetArray = null;
    }
}
