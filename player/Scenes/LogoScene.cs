/*
 * Builds the first scene and the managers that the later scenes use. Build runs Managers first,
 * then makes a scaled UI root with its camera, the logo state with two fading sprites, and a scene
 * manager that holds that state. Managers puts every manager component on one 0_Mngs object. It
 * fills the audio manager's list with empty clips built only from their names and sizes.
 */
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// 1_LogoScene: the managers kept across scenes on "0_Mngs", then the studio logo and the support
	/// screen.
	/// </summary>
	public static class LogoScene
	{
		/// <summary>
		/// Lists the music clip names, and Managers turns each of them into a clip.
		/// </summary>
		public static readonly string[] sBGMArray = { "Menu_Background", "Game_Stage1", "Game_Stage2" };

		public static void Build()
		{
			Managers();

			GameObject pRoot = Make("UI Root");
			// At a scale of 2/480, a span of 480 UI units becomes 2 world units.
			pRoot.transform.localScale = V(2f / 480f, 2f / 480f, 2f / 480f);
			Make("2D Camera_II", pRoot, "MainCamera").AddComponent<Camera>();
			SLogoScene pLogo = Add<SLogoScene>(pRoot);
			pLogo.pDallaliaTAlpha = Alpha(Sprite(pRoot, "DallaliaLogo", "Logo_Studio", 0f), 0f, 1f, 0.8f);
			pLogo.pSupportTAlpha = Alpha(Sprite(pRoot, "Support", "Logo_Support", 0f), 0f, 1f, 0.8f);
			Add<SLogoSceneMng>(pRoot).StateList.Add(pLogo);
		}

		/// <summary>
		/// Made again by every load of the logo scene; HMng destroys a second copy in Awake.
		/// </summary>
		private static void Managers()
		{
			GameObject pMngs = Make("0_Mngs");
			pMngs.AddComponent<SSecurityPrefsMng>();
			pMngs.AddComponent<HMng>();
			pMngs.AddComponent<HPrefabMng>();
			pMngs.AddComponent<HEtcMng>();
			pMngs.AddComponent<SAnalyticsMng>();
			pMngs.AddComponent<SAdMobMng>();
			pMngs.AddComponent<SGooglePlayGameServiceMng>();
			pMngs.AddComponent<SDialogMng>();
			pMngs.AddComponent<SNetworkPlayInfoMng>();
			pMngs.AddComponent<SWebViewMng>();
			pMngs.AddComponent<SAnimationExtension>();
			pMngs.AddComponent<MConfigMng>();

			SAudioControlMng pSound = pMngs.AddComponent<SAudioControlMng>();
			// The audio manager's object is a child of 0_Mngs.
			pSound.AudioManager = Make("AudioManager", pMngs);
			foreach (string sBGM in sBGMArray)
				pSound.GameSoundList.Add(AudioClip.Create(sBGM, 44100 * 90, 2, 44100, false));
			foreach (string sFX in new[] { "ColorChange", "Crash" })
				pSound.GameSoundList.Add(AudioClip.Create(sFX, 22050, 1, 44100, false));
			// The list ends with Achieve1, Combo1, Achieve2 … Combo7 in alternating order, after
			// the 3 music and 2 effect clips, for 19 clips in all.
			for (int i = 1; i <= 7; i++)
			{
				pSound.GameSoundList.Add(AudioClip.Create("Achieve" + i, 22050, 1, 44100, false));
				pSound.GameSoundList.Add(AudioClip.Create("Combo" + i, 22050, 1, 44100, false));
			}
		}
	}
}
