/*
 * Builds the settings screen at runtime: a UI root with a fade, the scene state registered in its
 * manager, and an exit button. Build makes a side column of four tabs, and each tab creates its
 * own panel under Panels. Three of those panels then get one or two dropdowns. Each dropdown is a
 * header with two colliders and a contents object holding one row per Option. Every row carries
 * its setting category, its display text and the SStaticData key to store, and points back to the
 * header and its label.
 */
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// 3_SettingScene: side tabs that each open a panel of dropdowns, one dropdown per category of
	/// exclusive settings, and the exit button.
	/// </summary>
	public static class SettingScene
	{
		/// <summary>
		/// One choice in a dropdown: sName becomes the row object's name suffix, sText is copied
		/// into the row's label and into sIndicateStr, and sKey is the SStaticData value kept as
		/// the row's sDataStr.
		/// </summary>
		private struct Option
		{
			public string sName;
			public string sText;
			public string sKey;
			public Option(string sName, string sText, string sKey) { this.sName = sName; this.sText = sText; this.sKey = sKey; }
		}

		public static void Build()
		{
			GameObject pRoot = Common.UIRoot();
			Common.Fade(pRoot);
			SSettingScene pScene = Add<SSettingScene>(pRoot);
			// The same pScene instance is handed to the manager's StateList as soon as it exists.
			Add<SSettingSceneMng>(pRoot).StateList.Add(pScene);
			Add<SSettingExitBtn>(pRoot);

			GameObject pSide = Make("SideMenu", pRoot);
			GameObject pPanels = Make("Panels", pRoot);

			// Tab returns the new panel, so each tab must be made before its dropdowns. Only the
			// Control tab passes true, so its panel is the one active at start.
			GameObject pControl = Tab(pSide, pPanels, "Setting_Control", 0, true);
			// Controller sits at y 100 and Sensitivity at y -50 on the same panel, and each is
			// linked to the other.
			Dropdowns(pControl, "Controller", E_S_SETTING_CATEGORY.E_CONTROLLER, new[]
			{
				new Option("Flexible", "Flexible joystick", SStaticData.Controller.FlexibleJoystick),
				new Option("Stable", "Fixed joystick", SStaticData.Controller.StableJoystick),
				new Option("TouchFollow", "Touch follow", SStaticData.Controller.TouchFollow)
			}, "Sensitivity", E_S_SETTING_CATEGORY.E_JOYSTICK_SENSITIVITY, new[]
			{
				new Option("Low", "Low", SStaticData.JoystickSensitivity.LowSensitivity),
				new Option("Normal", "Normal", SStaticData.JoystickSensitivity.NormalSensitivity),
				new Option("High", "High", SStaticData.JoystickSensitivity.HighSensitivity)
			});

			// Sound has one dropdown, so sSecond stays null and the BGM dropdown gets no partner.
			GameObject pSound = Tab(pSide, pPanels, "Setting_Sound", 1, false);
			Dropdowns(pSound, "BGM", E_S_SETTING_CATEGORY.E_SPEAKER, new[]
			{
				new Option("On", "Music on", SStaticData.BGM.BGMon),
				new Option("Off", "Music off", SStaticData.BGM.BGMoff)
			});

			GameObject pGraphic = Tab(pSide, pPanels, "Setting_Graphic", 2, false);
			Dropdowns(pGraphic, "ShockWave", E_S_SETTING_CATEGORY.E_SHOCK_WAVE, new[]
			{
				new Option("On", "Shock wave on", SStaticData.Quality.ShockWaveOn),
				new Option("Off", "Shock wave off", SStaticData.Quality.ShockWaveOff)
			}, "Quality", E_S_SETTING_CATEGORY.E_QUALITY, new[]
			{
				new Option("Highest", "Highest", SStaticData.Quality.QualityHighest),
				new Option("High", "High", SStaticData.Quality.QualityHigh),
				new Option("Medium", "Medium", SStaticData.Quality.QualityMedium),
				new Option("Low", "Low", SStaticData.Quality.QualityLow)
			});

			// The Facebook tab gets a panel but no dropdowns; the returned panel is not used.
			Tab(pSide, pPanels, "Setting_Facebook", 3, false);
		}

		/// <summary>
		/// A side tab and the panel it opens; only the first starts open.
		/// </summary>
		private static GameObject Tab(GameObject pSide, GameObject pPanels, string sCategory, int nIndex, bool bOpen)
		{
			// Substring(8) drops the 8-character "Setting_" prefix, so sCategory must be at least
			// 8 characters long or it throws. For example, "Setting_Sound" gives
			// "SSettingSideBtn_Sound" and "SoundPanel". Tabs sit at x -380 and stack 80 units
			// apart from y 150, so indices 0 to 3 land at 150, 70, -10 and -90.
			SSettingSideBtn pTab = On<SSettingSideBtn>(At(Make("SSettingSideBtn_" + sCategory.Substring(8), pSide), -380f, 150f - 80f * nIndex));
			Box(pTab.gameObject);
			pTab.sCategoryName = sCategory;
			pTab.pBtnSprite = pTab.gameObject.AddComponent<UISprite>();
			// The open tab starts on its _Press sprite and the others on _Normal, matching the
			// panel's active state and bIsOpen set below.
			pTab.pBtnSprite.spriteName = sCategory + (bOpen ? "_Press" : "_Normal");
			pTab.pLinkedMenuObj = Make(sCategory.Substring(8) + "Panel", pPanels);
			pTab.pLinkedMenuObj.SetActive(bOpen);
			pTab.bIsOpen = bOpen;
			return pTab.pLinkedMenuObj;
		}

		/// <summary>
		/// The second dropdown is optional: when sSecond is null, eSecond and pSecondArray are
		/// ignored.
		/// </summary>
		private static void Dropdowns(GameObject pPanel, string sFirst, E_S_SETTING_CATEGORY eFirst, Option[] pFirstArray, string sSecond = null, E_S_SETTING_CATEGORY eSecond = 0, Option[] pSecondArray = null)
		{
			SDropDownBtn pFirstBtn = Dropdown(pPanel, sFirst, eFirst, pFirstArray, 100f);
			if (sSecond == null)
			{
				// A lone dropdown gets an empty array rather than null, so pOtherDropDownArr is
				// never left unset.
				pFirstBtn.pOtherDropDownArr = new SDropDownBtn[0];
				return;
			}
			SDropDownBtn pSecondBtn = Dropdown(pPanel, sSecond, eSecond, pSecondArray, -50f);
			// Each of the pair lists only the other one.
			pFirstBtn.pOtherDropDownArr = new[] { pSecondBtn };
			pSecondBtn.pOtherDropDownArr = new[] { pFirstBtn };
		}

		/// <summary>
		/// The header shows the stored choice; its options are tappable only while it is open.
		/// </summary>
		private static SDropDownBtn Dropdown(GameObject pPanel, string sCategory, E_S_SETTING_CATEGORY eCategory, Option[] pOptionArray, float fY)
		{
			SDropDownBtn pBtn = On<SDropDownBtn>(At(Make("SDropDownBtn_" + sCategory, pPanel), 0f, fY));
			// The header carries two box colliders; the close one is made with false, unlike the
			// open one.
			pBtn.pBtnOpenCollider = Box(pBtn.gameObject);
			pBtn.pBtnCloseCollider = Box(pBtn.gameObject, false);
			pBtn.pMenuSprite = pBtn.gameObject.AddComponent<UISprite>();
			pBtn.pMenuSprite.spriteName = "DropDown_Normal";
			pBtn.pMenuLabel = Label(pBtn.gameObject, sCategory + "Label", sCategory);
			pBtn.pMenuLabel.color = Color.black;

			// The contents object is a child of the header, named after the category.
			SDropDownContents pContents = Add<SDropDownContents>(pBtn.gameObject, "SDropDownContents_" + sCategory);
			pContents.pBoxTAlpha = Alpha(pContents.gameObject.AddComponent<UISprite>(), 0f, 1f, 0.2f);
			pContents.pMenuArray = Many(pOptionArray.Length, i =>
			{
				// Rows sit 60 units apart below the header: the first at y -60, the third at -180.
				// The object name joins the category and sName, for example
				// SDropDownMenu_QualityHighest.
				SDropDownMenu pMenu = On<SDropDownMenu>(At(Make("SDropDownMenu_" + sCategory + pOptionArray[i].sName, pContents.gameObject), 0f, -60f * (i + 1)));
				pMenu.eDataCategory = eCategory;
				pMenu.pCheckSprite = Sprite(pMenu.gameObject, "Check", "DropDown_Check");
				// The check mark starts hidden on every row.
				pMenu.pCheckSprite.enabled = false;
				pMenu.pTextTAlpha = Alpha(Label(pMenu.gameObject, "Text", pOptionArray[i].sText), 0f, 1f, 0.2f);
				// Each row keeps the header's label and button, plus its own text in sIndicateStr,
				// so the chosen text can be shown on the header.
				pMenu.pIndicateLabel = pBtn.pMenuLabel;
				pMenu.pDropDownBtn = pBtn;
				pMenu.pBoxCol = Box(pMenu.gameObject, false);
				pMenu.sIndicateStr = pOptionArray[i].sText;
				// sDataStr is the SStaticData key for this row under eDataCategory.
				pMenu.sDataStr = pOptionArray[i].sKey;
				return pMenu;
			});
			pBtn.pDropDownContents = pContents;
			return pBtn;
		}
	}
}
