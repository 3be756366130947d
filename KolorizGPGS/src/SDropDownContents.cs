/*
 * Opens or closes a dropdown's box by playing its alpha tween forward or in reverse, and passes
 * the same call to every entry in pMenuArray.
 */
using UnityEngine;
using MBelvotecLibrary;

public class SDropDownContents : MonoBehaviour
{
	#region[Value]
	public TweenAlpha						pBoxTAlpha;
	public SDropDownMenu[]					pMenuArray;
	#endregion
	#region[Function]
	public void Open()
	{
		pBoxTAlpha.PlayForward();

		for(int i = 0; i < pMenuArray.Length; i++)	pMenuArray[i].Open();
	}

	public void Close()
	{
		pBoxTAlpha.PlayReverse();

		for(int i = 0; i < pMenuArray.Length; i++)	pMenuArray[i].Close();
	}

	void OnDestroy()
	{
		pBoxTAlpha			=	null;
	}
	#endregion
}
