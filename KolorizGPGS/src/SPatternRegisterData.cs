/*
 * Pairs a pattern GameObject with its SPatternCtrl for assignment in the inspector.
 */
using UnityEngine;


using MBelvotecLibrary;

public class SPatternRegisterData : MonoBehaviour
{
	public GameObject pPatternObject;
	public SPatternCtrl pPatternCtrl;
}
