/*
 * Holds inspector-set data for pattern game creation: a GameObject, a group index, and minimum and
 * maximum time values.
 */
using UnityEngine;

using MBelvotecLibrary;

public class SPatternGameCreatorData : MonoBehaviour
{
#region Designer Variables
	[Header("Designer Variables")]
	public GameObject pGameObject;
#endregion // Designer Variables

#region Controlled Variables
	[Header("Designer Variables")]
	public int nGroupIndex;

	public float fMinimumTime;
	public float fMaximumTime;
#endregion // Controlled Variables
}
