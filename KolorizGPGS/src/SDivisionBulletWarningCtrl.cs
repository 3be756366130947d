using UnityEngine;

/// <summary>
/// Only a field type of the data holders; nothing calls a member of it.
/// </summary>
public class SDivisionBulletWarningCtrl : MonoBehaviour
{
}
