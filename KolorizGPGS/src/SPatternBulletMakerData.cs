/*
 * Holds an inspector-set GameObject plus designer counts of normal, circle bounce, circle and
 * division bullets, each starting at zero.
 */
using UnityEngine;

using MBelvotecLibrary;

public class SPatternBulletMakerData : MonoBehaviour
{
#region Developer Variable
	[Header("Developer Variable")]
	public GameObject pGameObject;
#endregion // Developer Variable

#region Designer Variable
	[Header("Designer Variable")]
	public int nNormalBulletCount = 0;
	public int nCircleBounceBulletCount = 0;
	public int nCircleBulletCount = 0;
	public int nDivisionBulletCount = 0;
#endregion // Designer Variable
}
