/*
 * Holds bullet duplication data set in the inspector: an object and transform from developers,
 * plus designer values pAmendVec3, fDelayAmend, nDuplicationCount and eDepthOption.
 */
using UnityEngine;

using MBelvotecLibrary;

public class SBulletDuplicatorData : MonoBehaviour
{
#region Developer Variables
	[Header("Developer Variables")]
	public GameObject pObject;
	public Transform pTransform;
#endregion // Developer Variables

#region Designer Variables
	[Header("Designer Variables")]
	public Vector3 pAmendVec3 = Vector3.zero;
	public float fDelayAmend = 0f;

	public int nDuplicationCount = 0;

	public E_S_DUPLICATION_DEPTH_OPTION eDepthOption;
#endregion // Designer Variables
}
