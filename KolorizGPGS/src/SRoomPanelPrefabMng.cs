/*
 * Drives the lobby's room-card carousel, built on an NGUI grid and a center-on-child component.
 * StartPanelUpdate rebuilds the card list from pGameObject's children, lays out the grid again and
 * starts a per-frame loop. That loop marks the centered card and its neighbours as center, left or
 * right, with decreasing depth bands. GoPanelLeft, GoPanelRight and SetCenter move the center by
 * one card, or to a given card, after a short delay.
 */
using UnityEngine;
using System.Collections;

public class SRoomPanelPrefabMng : MBelvotecLibrary.HSingleton<SRoomPanelPrefabMng>
{
    public SRoomPanelPrefab[]           pRoomPanelPrefabList;
    public UICenterOnChild              pCenterOnChild;
    public UIGrid                       pGrid;
    public GameObject                   pGameObject;
    public GameObject                   pCenterObject;

    /// <summary>
    /// Old cards are destroyed at once before the rescan, so the scan finds only the new ones.
    /// </summary>
    public void StartPanelUpdate()
    {
        StopPanelUpdate();

        pRoomPanelPrefabList = pGameObject.GetComponentsInChildren<SRoomPanelPrefab>();

        pGrid.Reposition();

        // Turning the component off and on makes it run its enable logic again against the
        // repositioned grid.
        pCenterOnChild.enabled = false;
        pCenterOnChild.enabled = true;

        StartCoroutine(CorSetRoomPanelPosition());
    }

    public void StopPanelUpdate()
    {
        // This also cancels any pending delayed SetCenter.
        StopAllCoroutines();

        for (int i = 0; i < pRoomPanelPrefabList.Length; i++)
        {
            // The array itself still holds the destroyed cards until StartPanelUpdate reassigns
            // it.
            DestroyImmediate(pRoomPanelPrefabList[i].pGameObject);
        }
    }

    private IEnumerator CorSetRoomPanelPosition()
    {
        int nCenterIndex = 0;
        int nMasterDepth = 0;

        while (true)
        {
            yield return null;

            // Nothing changes while no card is centered, nor when the centered object is not one
            // of the listed cards.
            if (pCenterOnChild.centeredObject == null)
            {
                continue;
            }

            pCenterObject = pCenterOnChild.centeredObject;

            for(int i = 0; i < pRoomPanelPrefabList.Length; i++)
            {
                if(pRoomPanelPrefabList[i].pGameObject == pCenterObject)
                {
                    nMasterDepth = 0;
                    nCenterIndex = i;

                    pRoomPanelPrefabList[i].SetSide(E_S_PANEL_SIDE.E_PANEL_CENTER);
                    pRoomPanelPrefabList[i].SetMasterDepth(nMasterDepth);

                    nMasterDepth = 0;

                    // Depth falls by one per card moving outward on each side. With five cards
                    // centered on index 2, index 2 gets 0, indices 1 and 3 get -1, and indices 0
                    // and 4 get -2.
                    for(int j = i - 1; j >= 0; j--)
                    {
                        nMasterDepth--;

                        pRoomPanelPrefabList[j].SetSide(E_S_PANEL_SIDE.E_PANEL_LEFT);
                        pRoomPanelPrefabList[j].SetMasterDepth(nMasterDepth);
                    }

                    nMasterDepth = 0;

                    for (int j = i + 1; j < pRoomPanelPrefabList.Length; j++)
                    {
                        nMasterDepth--;

                        pRoomPanelPrefabList[j].SetSide(E_S_PANEL_SIDE.E_PANEL_RIGHT);
                        pRoomPanelPrefabList[j].SetMasterDepth(nMasterDepth);
                    }

                    break;
                }
            }
        }
    }

    public void GoPanelRight()
    {
        pCenterObject = pCenterOnChild.centeredObject;

        for (int i = 0; i < pRoomPanelPrefabList.Length; i++)
        {
            if (pRoomPanelPrefabList[i].pGameObject == pCenterObject)
            {
                // At the last card, or when the centered object is not found, nothing happens.
                if(i.Equals(pRoomPanelPrefabList.Length - 1))
                {
                    return;
                }

                SetCenter(pRoomPanelPrefabList[i+1].pTransform);

                return;
            }
        }
    }

    public void GoPanelLeft()
    {
        pCenterObject = pCenterOnChild.centeredObject;

        for (int i = 0; i < pRoomPanelPrefabList.Length; i++)
        {
            if (pRoomPanelPrefabList[i].pGameObject == pCenterObject)
            {
                // Mirror of GoPanelRight: there is no move from the first card.
                if (i.Equals(0))
                {
                    return;
                }

                SetCenter(pRoomPanelPrefabList[i - 1].pTransform);

                return;
            }
        }
    }

    public void SetCenter(Transform pTransform)
    {
        StartCoroutine(CorSetCenter(pTransform));
    }

    private IEnumerator CorSetCenter(Transform pTransform)
    {
        // CenterOn runs 0.05 s later; rapid calls each schedule their own, and the last to fire
        // decides the center.
        yield return new WaitForSeconds(0.05f);

        pCenterOnChild.CenterOn(pTransform);
    }

    private void OnDestroy()
    {
        // Stops the positioning loop before the references it reads are cleared.
        StopAllCoroutines();

        pGameObject         = null;
        pRoomPanelPrefabList = null;
        pGrid               = null;
        pCenterObject       = null;
        pCenterOnChild      = null;
    }
}
