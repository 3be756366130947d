/*
 * Toggles a settings dropdown. Opening closes every dropdown in pOtherDropDownArr, opens the
 * contents and swaps which of the two colliders takes the next release; closing reverses that. The
 * menu sprite and the label color show the state.
 */
using UnityEngine;
using MBelvotecLibrary;

public class SDropDownBtn : MonoBehaviour
{
	#region[Value]
	public SDropDownBtn[]					pOtherDropDownArr;
	public Transform						pTransform;
	public SDropDownContents				pDropDownContents;
	public BoxCollider						pBtnCloseCollider;
	public BoxCollider						pBtnOpenCollider;
	public UISprite							pMenuSprite;
	public UILabel							pMenuLabel;

	public bool								bIsOpen;
	#endregion
	#region[Function]
	public void OnReleaseEvent()
	{
		bIsOpen				=	!bIsOpen;

		if(bIsOpen)
		{
			for(int i = 0; i < pOtherDropDownArr.Length; i++)
				pOtherDropDownArr[i].Close();

			pDropDownContents.Open();
			pBtnCloseCollider.enabled				=	true;
			pBtnOpenCollider.enabled				=	false;

			pMenuLabel.color						=	Color.white;
			pMenuSprite.spriteName					=	"DropDown_Press";

			// Free lets MakePixelPerfect apply the new sprite's native size. Height is then fixed
			// at 0.6664 of the atlas sprite height, with width following the aspect; a 90 px
			// sprite gives (int)59.976 = 59.
			pMenuSprite.keepAspectRatio				=	UIWidget.AspectRatioSource.Free;
			pMenuSprite.MakePixelPerfect();
			pMenuSprite.keepAspectRatio				=	UIWidget.AspectRatioSource.BasedOnHeight;
			pMenuSprite.height						=	(int)(pMenuSprite.GetAtlasSprite().height*0.6664f);
		}
		else
		{
			pDropDownContents.Close();
			pBtnCloseCollider.enabled				=	false;
			pBtnOpenCollider.enabled				=	true;

			pMenuLabel.color						=	Color.black;
			pMenuSprite.spriteName					=	"DropDown_Normal";
			pMenuSprite.keepAspectRatio				=	UIWidget.AspectRatioSource.Free;
			pMenuSprite.MakePixelPerfect();
			pMenuSprite.keepAspectRatio				=	UIWidget.AspectRatioSource.BasedOnHeight;
			pMenuSprite.height						=	(int)(pMenuSprite.GetAtlasSprite().height*0.6664f);
		}
	}

	/// <summary>
	/// Forces the closed state whatever bIsOpen was. Other dropdown buttons call it when one of
	/// them opens, and a menu entry calls it after a choice.
	/// </summary>
	public void Close()
	{
		bIsOpen				=	false;

		pDropDownContents.Close();
		pBtnCloseCollider.enabled				=	false;
		pBtnOpenCollider.enabled				=	true;
		
		pMenuLabel.color						=	Color.black;
		pMenuSprite.spriteName					=	"DropDown_Normal";
		pMenuSprite.keepAspectRatio				=	UIWidget.AspectRatioSource.Free;
		pMenuSprite.MakePixelPerfect();
		pMenuSprite.keepAspectRatio				=	UIWidget.AspectRatioSource.BasedOnHeight;
		pMenuSprite.height						=	(int)(pMenuSprite.GetAtlasSprite().height*0.6664f);
	}


	void OnDestroy()
	{
		pDropDownContents		=	null;
		pBtnCloseCollider		=	null;
		pBtnOpenCollider		=	null;
		pMenuLabel				=	null;
		pMenuSprite				=	null;
	}
	#endregion
}
