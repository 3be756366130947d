/*
 * Holds inspector references to division, circle bounce and plain bullet movement controls and a
 * transform, plus a designer-chosen move pattern number.
 */
using UnityEngine;

public class SPositionScannerData : MonoBehaviour
{
#region Developer Variables
	[Header("Developer Variables")]
	public SDivisionBulletMovementCtrl pDivisionBulletMovementCtrl;
	public SCircleBounceBullet pCircleBounceBulletCtrl;

	public SBulletMovementCtrl pBulletMovementCtrl;

	public Transform pTransform;
#endregion // Developer Variables

#region Designer Variables
	[Header("Designer Variables")]
	public int nMovePatternNumber;
#endregion // Designer Variables
}
