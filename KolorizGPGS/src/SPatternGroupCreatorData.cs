/*
 * Holds an object and its SPatternGroupCtrl, plus a target SPatternCtrl and a rescale vector that
 * designers set for making a rescaled pattern.
 */
using UnityEngine;

using MBelvotecLibrary;

public class SPatternGroupCreatorData : MonoBehaviour
{
#region Common Variables
	[Header("Developer Variables")]
	public GameObject pGameObject = null;

	public SPatternGroupCtrl pPatternGroupCtrl = null;
#endregion // Common Variables

#region Patten Rescaling Variables
	[Header("Designer Variables --For Rescaled Pattern Make--")]
	public SPatternCtrl pTargetPattern = null;
	public Vector3 pRescalePatternVec3 = Vector3.zero;
#endregion // Patten Rescaling Variables
}
