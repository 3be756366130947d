/*
 * Runs a settings side tab that shows its linked menu with a _Press sprite when open and hides it
 * with a _Normal sprite when closed. Opening first closes every SSettingSideBtn under the same
 * parent. One category name also opens an external page.
 */
using UnityEngine;
using MBelvotecLibrary;

public class SSettingSideBtn : MonoBehaviour
{
	#region[Value]
	public Transform						pTransform;
	public GameObject						pLinkedMenuObj;
	public UISprite							pBtnSprite;
	public string							sCategoryName;

	private SSettingSideBtn[]				pSideBtnArray;

	public bool								bIsOpen;
	#endregion
	#region[Function]
	public void OnReleaseEvent()
	{
		bIsOpen	=	!bIsOpen;

		if(bIsOpen)
		{
			// The buttons found include this one, so its own SetButton(false) hides its menu and
			// clears bIsOpen. The lines below show the menu again and set bIsOpen back to true.
			pSideBtnArray					=	pTransform.parent.GetComponentsInChildren<SSettingSideBtn>();
			for(int i = 0; i < pSideBtnArray.Length; i++)
				pSideBtnArray[i].SetButton(false);

			pLinkedMenuObj.SetActive(true);
			pBtnSprite.spriteName			=	sCategoryName + "_Press";
			pBtnSprite.MakePixelPerfect();

			bIsOpen							=	true;

			if(sCategoryName.Equals("Setting_Facebook"))
			{
				Application.OpenURL("https://www.facebook.com/Velnerel");
			}
		}
		else
		{
			pLinkedMenuObj.SetActive(false);
			pBtnSprite.spriteName				=	sCategoryName + "_Normal";
			pBtnSprite.MakePixelPerfect();
		}
	}

	/// <summary>
	/// Sets the state directly instead of toggling it. SetButton(true) closes the buttons under the
	/// same parent through SetButton(false), which does not recurse further.
	/// </summary>
	public void SetButton(bool bState)
	{
		bIsOpen	=	bState;

		if(bIsOpen)
		{
			pSideBtnArray					=	pTransform.parent.GetComponentsInChildren<SSettingSideBtn>();
			for(int i = 0; i < pSideBtnArray.Length; i++)
				pSideBtnArray[i].SetButton(false);
			
			pLinkedMenuObj.SetActive(true);
			pBtnSprite.spriteName			=	sCategoryName + "_Press";
			pBtnSprite.MakePixelPerfect();
			
			bIsOpen							=	true;
			
			if(sCategoryName.Equals("Setting_Facebook"))
			{
				Application.OpenURL("https://www.facebook.com/Velnerel");
			}
		}
		else
		{
			pLinkedMenuObj.SetActive(false);
			pBtnSprite.spriteName				=	sCategoryName + "_Normal";
			pBtnSprite.MakePixelPerfect();
		}
	}

	void OnDestroy()
	{
		pTransform				=	null;
		pLinkedMenuObj			=	null;
		pBtnSprite				=	null;
		pSideBtnArray			=	null;
	}
	#endregion
}
