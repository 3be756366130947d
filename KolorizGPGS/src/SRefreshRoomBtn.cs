/*
 * Release handler for the refresh button; its body performs no action.
 */
using UnityEngine;

public class SRefreshRoomBtn : MonoBehaviour
{
    public void OnReleaseEvent()
    {
    }
}
