/*
 * At start, adds a disabled NsRenderManager component to each camera in pCameraArray.
 */
using UnityEngine;

public class SKillNSRenderManager : MonoBehaviour 
{
	public Camera[] pCameraArray;

	void Start()
	{
		for (int i = 0; i < pCameraArray.Length; i++)
		{
			pCameraArray[i].gameObject.AddComponent<NsRenderManager>().enabled = false;
		}
	}
	
	void OnDestroy()
	{
	}
}
