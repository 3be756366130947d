/*
 * Handles one option in a settings dropdown, stored as a 0/1 integer under sDataStr through
 * SSecurityPrefsMng. Choosing it clears every key in its category's group, sets its own key to 1
 * and closes the owning dropdown, so each group keeps one marked option. Start and Open read the
 * stored value to show the indicator label and the check mark.
 */
using UnityEngine;
using MBelvotecLibrary;

public class SDropDownMenu : MonoBehaviour
{
	#region[Value]
	public E_S_SETTING_CATEGORY				eDataCategory;

	public UISprite							pCheckSprite;
	public TweenAlpha						pTextTAlpha;
	public UILabel							pIndicateLabel;
	public SDropDownBtn						pDropDownBtn;
	public BoxCollider						pBoxCol;
	public string							sIndicateStr;
	public string							sDataStr;
	#endregion
	#region[Function]
	public void Start()
	{
		if(SSecurityPrefsMng.GetInt(sDataStr, 0).Equals(1))
		{
			pIndicateLabel.text	=	sIndicateStr;
		}
	}

	public void Open()
	{
		// The check mark reflects the stored choice each time the list opens. ResetToBeginning
		// makes the text fade in from the start even if a reverse tween was midway.
		if(SSecurityPrefsMng.GetInt(sDataStr, 0).Equals(1))	{	pCheckSprite.enabled	=	true;	}
		else												{	pCheckSprite.enabled	=	false;	}

		pBoxCol.enabled			=	true;

		pTextTAlpha.ResetToBeginning();
		pTextTAlpha.PlayForward();
	}

	public void Close()
	{
		pBoxCol.enabled			=	false;
		pCheckSprite.enabled	=	false;
		pTextTAlpha.PlayReverse();
	}

	public void OnReleaseEvent()
	{
		// The group is cleared before this option's key is set below; in the other order the loop
		// would wipe the new choice. A category with no case clears nothing and only sets this
		// key.
		switch(eDataCategory)
		{
		case E_S_SETTING_CATEGORY.E_CONTROLLER:
			for(int i = 0; i < SStaticData.ControllerStringArray.Length; i++)
				SSecurityPrefsMng.SetInt(SStaticData.ControllerStringArray[i], 0);
			break;

		// Language has no key array; its group is this dropdown's own options.
		case E_S_SETTING_CATEGORY.E_LANGUAGE:
			for(int i = 0; i < pDropDownBtn.pDropDownContents.pMenuArray.Length; i++)
				SSecurityPrefsMng.SetInt(pDropDownBtn.pDropDownContents.pMenuArray[i].sDataStr, 0);
			break;

		case E_S_SETTING_CATEGORY.E_SPEAKER:
			for(int i = 0; i < SStaticData.BGMStringArray.Length; i++)
				SSecurityPrefsMng.SetInt(SStaticData.BGMStringArray[i], 0);
			break;

		case E_S_SETTING_CATEGORY.E_JOYSTICK_SENSITIVITY:
			for(int i = 0; i < SStaticData.JoystickSensitivityStringArray.Length; i++)
				SSecurityPrefsMng.SetInt(SStaticData.JoystickSensitivityStringArray[i], 0);
			break;

		case E_S_SETTING_CATEGORY.E_SHOCK_WAVE:
			for(int i = 0; i < SStaticData.ShockWaveStringArray.Length; i++)
				SSecurityPrefsMng.SetInt(SStaticData.ShockWaveStringArray[i], 0);
			break;

		case E_S_SETTING_CATEGORY.E_QUALITY:
			for(int i = 0; i < SStaticData.QualityStringArray.Length; i++)
				SSecurityPrefsMng.SetInt(SStaticData.QualityStringArray[i], 0);
			break;
		}

		SSecurityPrefsMng.SetInt(sDataStr, 1);
		pIndicateLabel.text		=	sIndicateStr;
		pDropDownBtn.Close();
	}

	void OnDestroy()
	{
		pBoxCol					=	null;
		pCheckSprite			=	null;
		pTextTAlpha				=	null;
		pIndicateLabel			=	null;
		pDropDownBtn			=	null;
	}
	#endregion
}
