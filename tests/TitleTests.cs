/*
 * Runs the launch, logo, title, ads, web view and popup flows through the GameTest harness,
 * checking stored preferences, analytics, log lines and the scene loaded after each step. The
 * launch tests check the defaults written on the first run, the launch count kept across restarts
 * on the same root path, and that a scene opened without the managers goes to the logo first. The
 * title tests move a cursor over seven menu items, whose buttons act only once the cursor reaches
 * them. They also follow the first-run tutorial rule, the interstitial shown on the third launch,
 * and the popups' timed close.
 */
using System.Linq;
using MBelvotecLibrary;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TitleTests : GameTest
	{
		[Fact]
		public void Launch_WritesDefaultsCountsTheLaunchAndRunsTheLogoIntoTheTitle()
		{
			Wait(0.1f);
			GameObject pMngs = GameObject.Find("0_Mngs");
			Assert.NotNull(pMngs.GetComponent<HMng>());
			// Each group of setting keys is one-hot with 1 on the default, and FirstExcution stays
			// at -1 until Start is first used.
			Assert.Equal(new[] { 1, 0, 0 }, SStaticData.ControllerStringArray.Select(Pref));
			Assert.Equal(new[] { 0, 1, 0 }, SStaticData.JoystickSensitivityStringArray.Select(Pref));
			Assert.Equal(new[] { 1, 0 }, SStaticData.BGMStringArray.Select(Pref));
			Assert.Equal(new[] { 1, 0 }, SStaticData.ShockWaveStringArray.Select(Pref));
			Assert.Equal(new[] { 1, 0, 0, 0 }, SStaticData.QualityStringArray.Select(Pref));
			Assert.Equal(-1, Pref(SStaticData.ETC.FirstExcution));
			Assert.Contains("[Analytics] AppExcute {AppExcuteCount=1}", Lines);

			Wait(1.3f);
			// The first logo can be skipped by 1.4 seconds in, and the movie has played by 7
			// seconds.
			Assert.True(Get<SLogoScene>().bIsSkippableCI);
			Assert.True(Commands.Find("DallaliaLogo").GetComponent<UISprite>().alpha > 0.9f);
			Wait(5.6f);
			Assert.Contains("[Movie] Logo_Video.mp4", Lines);
			Assert.True(Get<SLogoScene>().bIsSkippable);
			// After the skip the title loads within 4.4 seconds, and the movie is logged only
			// once.
			Do("tap SLogoScene SkipCI");
			Wait(4.4f);
			Assert.Equal("2_TitleScene", Application.loadedLevelName);
			Assert.Single(Lines, sLine => sLine.StartsWith("[Movie]"));
			// The managers object is the same instance as before, so it survives the scene loads.
			Assert.Same(pMngs, GameObject.Find("0_Mngs"));
			AssertClean();
		}

		[Fact]
		public void Launch_SkipsOnlyOnceSkippableAndAnotherLaunchKeepsTheSettings()
		{
			// The first skip comes before the logo is skippable and is ignored, while the later
			// skips go through and the title loads 1.3 seconds after them.
			Do("tap SLogoScene SkipCI", "wait 1.3", "tap SLogoScene SkipCI", "wait 2.9", "tap SLogoScene SkipSupport");
			Assert.Equal("1_LogoScene", Application.loadedLevelName);
			Wait(1.3f);
			Assert.Equal("2_TitleScene", Application.loadedLevelName);

			// A stored 0 survives a restart on the same root path, so the defaults are not written
			// again, and the launch count rises to 2.
			SSecurityPrefsMng.SetInt(SStaticData.Quality.QualityHighest, 0);
			Commands.Start(sRootPath);
			Wait(0.1f);
			Assert.Equal(0, Pref(SStaticData.Quality.QualityHighest));
			Assert.Equal(2, Pref(SStaticData.AnalysticsData.AppExcuteCount));
		}

		[Fact]
		public void Launch_ASceneOpenedWithoutTheManagersGoesToTheLogo()
		{
			EngineHost.Reset(Application.dataPath, Application.persistentDataPath);
			Scenes.Register();
			EngineHost.LoadScene("3_SettingScene");
			// Two steps after the setting scene is loaded directly, the logo scene is loaded and
			// the managers exist.
			Commands.Step();
			Commands.Step();
			Assert.Equal("1_LogoScene", Application.loadedLevelName);
			Assert.NotNull(GameObject.Find("0_Mngs"));
		}

		[Fact]
		public void Title_FadesInPlaysMusicMovesTheCursorAndQuitsOnEscape()
		{
			Open("2_TitleScene", 1f);
			Assert.Equal(0f, Commands.Find("SFadePrefabMng").GetComponent<UISprite>().alpha);
			AudioSource pMusic = GameObject.Find("AudioManager").GetComponents<AudioSource>()[0];
			Assert.Equal("Menu_Background", pMusic.clip.name);
			Assert.True(pMusic.isPlaying && pMusic.loop);
			Assert.Equal(1f, pMusic.volume);

			STitleMenuSlideCtrl pMenu = Get<STitleMenuSlideCtrl>();
			// One step down selects index 1 and leaves only that item's collider enabled.
			Do("tap STitleCursorDownBtn");
			Assert.Equal(1, pMenu.nTargetIndex);
			Assert.Equal(new[] { false, true, false, false, false, false, false }, pMenu.pItemColliderArray.Select(pCollider => pCollider.enabled));
			Assert.Same(pMenu.pItemTransformArray[1].gameObject, pMenu.pCenterOnChild.centeredObject);
			// Two steps up from 1 wrap around to 6, the last of the seven items.
			Do("tap STitleCursorUpBtn", "tap STitleCursorUpBtn");
			Assert.Equal(6, pMenu.nTargetIndex);
			// A 200 pixel swipe moves the cursor from 6 round to 0, while a 20 pixel swipe moves
			// nothing but logs a shock wave at its start point.
			Do("swipe 640 200 640 400");
			Assert.Equal(0, pMenu.nTargetIndex);
			Do("swipe 640 400 640 380");
			Assert.Equal(0, pMenu.nTargetIndex);
			Assert.Contains(Lines, sLine => sLine.StartsWith("[Log] [ShockWave] at (640.0, 400.0"));

			SCharacterStateMng pCharacter = Get<SCharacterStateMng>();
			E_S_GAME_OBJECT_COLOR_KIND eColor = pCharacter.eCharacterColor;
			// The title character's color changes within two seconds.
			Wait(2f);
			Assert.NotEqual(eColor, pCharacter.eCharacterColor);

			Do("key Escape");
			Assert.True(EngineHost.bQuit);
			AssertClean();
		}

		[Fact]
		public void TitleButtons_RankingNoticeTwoPlayerAndSettings()
		{
			Open("2_TitleScene", 1f);
			// Ranking sits at index 3, so a tap before the cursor reaches it does nothing.
			Do("tap STitleRankingBtn");
			Assert.DoesNotContain("[Social] leaderboard", Lines);
			Do("tap STitleCursorDownBtn", "tap STitleCursorDownBtn", "tap STitleCursorDownBtn", "tap STitleRankingBtn");
			Assert.Contains("[Social] leaderboard", Lines);

			// The multi-player item at index 4 shows the coming-soon popup.
			Do("tap STitleCursorDownBtn", "tap STitleMultiPlayerBtn");
			Assert.Equal("Will be updated soon! Please wait!", Get<SErrorPopupPrefabMng>().pLabel.text);

			// The two-player item at index 5 asks for a scene that is not in the build, so the
			// engine logs an error and the title stays loaded.
			Do("wait 3", "tap SErrorPopupPrefabMng OnOkReleaseEvent", "wait 1", "tap STitleCursorDownBtn", "tap STitle2PlayerBtn", "wait 1");
			Assert.Contains("[Error] Scene '3_MultiPlayerGameScene' couldn't be loaded because it has not been added to the build settings.", Lines);
			Assert.Equal("2_TitleScene", Application.loadedLevelName);

			// Three steps up from 5 reach the settings item at index 2.
			Do("tap STitleCursorUpBtn", "tap STitleCursorUpBtn", "tap STitleCursorUpBtn", "tap STitleSettingBtn", "wait 1");
			Assert.Equal("3_SettingScene", Application.loadedLevelName);
		}

		[Fact]
		public void Title_StartOpensTheTutorialOnTheFirstRunOnlyAndTheTutorialButtonCountsAsOne()
		{
			Open("2_TitleScene", 1f);
			// On the first run Start opens the tutorial, sets FirstExcution to 1 and counts one
			// play; the next Start goes to the game scene.
			Do("tap STitleStartBtn", "wait 1");
			Assert.Equal("7_TutorialScene", Application.loadedLevelName);
			Assert.Equal(1, Pref(SStaticData.ETC.FirstExcution));
			Assert.Equal(1, Pref(SStaticData.AnalysticsData.PlayCountPerAll));

			Do("tap SChangeSceneBtn", "wait 1", "tap STitleStartBtn", "wait 1");
			Assert.Equal("4_GameScene", Application.loadedLevelName);

			// A new root path starts a clean run, in which the tutorial button at index 1 sets the
			// same flag while the play count stays at -1.
			Commands.Start(sRootPath + "-other");
			Open("2_TitleScene", 1f);
			Do("tap STitleCursorDownBtn", "tap STitleTutorialBtn", "wait 1");
			Assert.Equal("7_TutorialScene", Application.loadedLevelName);
			Assert.Equal(1, Pref(SStaticData.ETC.FirstExcution));
			Assert.Equal(-1, Pref(SStaticData.AnalysticsData.PlayCountPerAll));
		}

		[Fact]
		public void Ads_TheBannerFollowsTheScreensAndEveryThirdLaunchShowsAnInterstitial()
		{
			Wait(0.1f);
			// The banner is hidden during the logo and shown on the title.
			Assert.Contains("[Log] [Ads] banner hidden", Lines);
			Open("2_TitleScene", 1f);
			Assert.Contains("[Log] [Ads] banner shown", Lines);
			Assert.DoesNotContain("[Log] [Ads] interstitial shown", Lines);
			Do("tap STitleCursorDownBtn", "tap STitleCursorDownBtn");
			Lines.Clear();
			Do("tap STitleSettingBtn");
			Assert.Equal("[Log] [Ads] banner hidden", Lines[0]);

			// Two restarts bring the launch count to 3, the launch on which the interstitial is
			// shown once; it is logged as loaded twice.
			Commands.Start(sRootPath);
			Wait(0.1f);
			Commands.Start(sRootPath);
			Open("2_TitleScene", 1f);
			Assert.Equal(3, Pref(SStaticData.AnalysticsData.AppExcuteCount));
			Assert.Equal(1, Lines.Count(sLine => sLine == "[Log] [Ads] interstitial shown"));
			Assert.Equal(2, Lines.Count(sLine => sLine.StartsWith("[Log] [Ads] interstitial YOUR_INTERSTITIAL_AD_UNIT_ID loaded")));
			Assert.False(Get<SAnalyticsMng>().bOpenInterstitial);
			// Escape on the title shows the interstitial again.
			Do("key Escape");
			Assert.Equal(2, Lines.Count(sLine => sLine == "[Log] [Ads] interstitial shown"));
		}

		[Fact]
		public void WebView_ThePlatformPanelOpensThePageAndClosesIt()
		{
			Open("2_TitleScene", 1f);
			WebViewObject pWebView = Get<WebViewObject>();
			Assert.Equal("https://moregames.kookiegames.com/", pWebView.sUrl);
			// The platform panel opens a web view with fixed margins and enables its two
			// colliders.
			Assert.Equal(new[] { 565, 270, 565, 260 }, pWebView.nMarginArray);
			Assert.True(pWebView.bVisible);
			SDallaliaPlatformViewMng pPlatform = Get<SDallaliaPlatformViewMng>();
			Assert.True(pPlatform.pBackCol.enabled && pPlatform.pBtnCol.enabled);

			Lines.Clear();
			// Closing destroys the web view, disables both colliders and shows the banner again.
			Do("tap SDallaliaPlatformViewMng CloseDallaliaPlatform", "wait 1");
			Assert.True(pWebView == null);
			Assert.False(pPlatform.pBackCol.enabled || pPlatform.pBtnCol.enabled);
			Assert.Equal(new[] { "[Log] [WebView] closed", "[Log] [Ads] banner shown" }, Lines);

			// A second close is refused, because the panel takes no tap once it is closed.
			Do("tap SDallaliaPlatformViewMng CloseDallaliaPlatform");
			Assert.Contains("[Player] SDallaliaPlatformViewMng takes no tap now", Lines);
		}

		[Fact]
		public void Popups_TheNoticeClosesItselfAndTheErrorGoesBackToTheTitle()
		{
			Open("2_TitleScene", 1f);
			Do("tap STitleCursorUpBtn", "tap STitleCursorUpBtn", "tap STitleCursorUpBtn", "tap STitleMultiPlayerBtn");
			STitleSceneMng pTitle = MMultiplexSingletonScene<STitleSceneMng>.I;
			// The popup ignores taps until about 2.2 seconds have passed; after its OK it is
			// removed and the title's popup flag is cleared.
			Wait(0.1f);
			Assert.True(pTitle.bIsPopupOnTitle);
			Do("tap SErrorPopupPrefabMng OnOkReleaseEvent");
			Assert.Contains("[Player] SErrorPopupPrefabMng(Clone) takes no tap now", Lines);
			Do("wait 2.2", "tap SErrorPopupPrefabMng OnOkReleaseEvent", "wait 1");
			Assert.Null(Get<SErrorPopupPrefabMng>());
			Assert.False(pTitle.bIsPopupOnTitle);
			Assert.Equal("2_TitleScene", Application.loadedLevelName);

			// Opened over the settings scene, the popup's OK goes back to the title and keeps the
			// network nickname.
			Open("3_SettingScene", 1f);
			SNetworkPlayInfoMng.I.sNetworkNickName = "Alice";
			Do("spawn 0_Common/1_Prefabs/SErrorPopupPrefabMng", "wait 2.5", "tap SErrorPopupPrefabMng OnOkReleaseEvent", "wait 1");
			Assert.Equal("2_TitleScene", Application.loadedLevelName);
			Assert.Equal("Alice", SNetworkPlayInfoMng.I.sNetworkNickName);
			AssertClean();
		}
	}
}
