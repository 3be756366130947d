/*
 * Holds inspector references for making division bullets: an object, its SDivisionBullet and
 * warning control, and line transforms under a root object.
 */
using UnityEngine;

using System.Collections.Generic;
using MBelvotecLibrary;

public class SDivisionBulletMakerData : MonoBehaviour
{
#region Developer Variable
	[Header("Developer Variable")]
	public GameObject pGameObject;
	public SDivisionBullet pDivisionBullet;
	public SDivisionBulletWarningCtrl pWarningCtrl;

	public List<Transform> pLineObjectList;
	public GameObject pLineRootObject;
#endregion // Developer Variable
}
