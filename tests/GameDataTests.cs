/*
 * Exercises the game's data layer outside any scene: encrypted preference storage, the audio
 * manager's channel pool and volumes, AES-encrypted table files under Resources, and language
 * selection in the config manager. Each test builds its managers on fresh GameObjects, either
 * directly or inside EngineHost.Build. It then drives them through their public methods. Results
 * are read from the managers and also from raw engine state, such as PlayerPrefs strings and
 * AudioSource components. The preferences test calls EngineHost.Reset between its two halves, so
 * only values written to disk can pass the second half.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MBelvotecLibrary;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class GameDataTests : EngineTest
	{
		/// <summary>
		/// Adds the preferences manager to a new object named 0_Mngs. The static SetInt and GetInt
		/// calls and SSecurityPrefsMng.I follow this call in every test that uses them. The refusal
		/// test shows that a manager on an inactive object cannot encrypt.
		/// </summary>
		private static SSecurityPrefsMng MakePrefsMng()
		{
			return new GameObject("0_Mngs").AddComponent<SSecurityPrefsMng>();
		}

		[Fact]
		public void SecurityPrefs_KeepValuesAsCiphertextThatSurvivesARestart()
		{
			MakePrefsMng();
			// FirstExcution is stored as a negative number, so the round trip through encryption
			// must keep the sign.
			SSecurityPrefsMng.SetInt(SStaticData.ETC.DataSet, 42);
			SSecurityPrefsMng.SetInt(SStaticData.ETC.FirstExcution, -5);

			Assert.Equal(42, SSecurityPrefsMng.GetInt(SStaticData.ETC.DataSet));
			Assert.Equal(-5, SSecurityPrefsMng.GetInt(SStaticData.ETC.FirstExcution, 0));
			// BGMon was never written. The one-argument GetInt therefore returns -1, and the
			// two-argument form returns its given default, 7.
			Assert.Equal(-1, SSecurityPrefsMng.GetInt(SStaticData.BGM.BGMon));
			Assert.Equal(7, SSecurityPrefsMng.GetInt(SStaticData.BGM.BGMon, 7));
			// Reading the raw PlayerPrefs string under the same key shows what is stored. It is
			// not the plain digits "42" but a ciphertext, and the manager's own Decrypt turns it
			// back into "42".
			string sStored = PlayerPrefs.GetString(SStaticData.ETC.DataSet);
			Assert.NotEqual("42", sStored);
			Assert.Equal("42", SSecurityPrefsMng.I.Decrypt(sStored));

			// Reset rebuilds the engine over the same data and persistent folders. A new manager
			// is created before reading, so the 42 can only come from what was saved.
			EngineHost.Reset(Path.Combine(sRootPath, "data"), Path.Combine(sRootPath, "persistent"));
			MakePrefsMng();
			Assert.Equal(42, SSecurityPrefsMng.GetInt(SStaticData.ETC.DataSet));
		}

		[Fact]
		public void SecurityPrefs_RefuseBadKeysEmptyTextAndAMissingInitialize()
		{
			SSecurityPrefsMng pMng = MakePrefsMng();
			// Initialize checks key lengths before use. A 15-character key is refused with a
			// message quoting 15 against 16. A 17-character IV is refused with a message naming
			// IVkey.
			Assert.Contains("[15 / 16]", Assert.Throws<Exception>(() => pMng.Initialize("fifteen-chars!!", "SecurityPrefsIV0")).Message);
			Assert.Contains("IVkey", Assert.Throws<Exception>(() => pMng.Initialize("SecurityPrefsKey", "seventeen-chars!!")).Message);
			// An empty plain text and a null cipher text are both rejected with
			// ArgumentNullException, not turned into an empty result.
			Assert.Throws<ArgumentNullException>(() => pMng.Encrypt(string.Empty));
			Assert.Throws<ArgumentNullException>(() => pMng.Decrypt(null));

			// The component is added to an object that is already inactive. Its manager is never
			// set up, so Encrypt fails with NullReferenceException.
			GameObject pInactive = new GameObject("Inactive");
			pInactive.SetActive(false);
			SSecurityPrefsMng pUninitialised = pInactive.AddComponent<SSecurityPrefsMng>();
			Assert.Throws<NullReferenceException>(() => pUninitialised.Encrypt("1"));
		}

		/// <summary>
		/// The AudioManager object, the channel count and three one-second clips (44100 samples at
		/// 44100 Hz) are set inside the EngineHost.Build callback. The volume test finds one
		/// AudioSource per channel plus one for music as soon as this returns.
		/// </summary>
		private SAudioControlMng MakeSoundMng(int nChannels)
		{
			SAudioControlMng pMng = null;
			EngineHost.Build(() =>
			{
				pMng = new GameObject("0_Mngs").AddComponent<SAudioControlMng>();
				pMng.AudioManager = new GameObject("AudioManager");
				pMng.nAudioChannels = nChannels;
				foreach (string sName in new[] { "Crash", "Achieve1", "Menu_Background" })
					pMng.GameSoundList.Add(AudioClip.Create(sName, 44100, 1, 44100, false));
			});
			return pMng;
		}

		[Fact]
		public void Sound_EffectsTakeFreeChannelsMusicLoopsOnItsOwnSource()
		{
			// There are two effect channels. The first Crash and Achieve1 take them, and the
			// second Crash arrives while both are busy. Music goes to a source of its own.
			SAudioControlMng pMng = MakeSoundMng(2);
			pMng.PlayFX("Crash");
			pMng.PlayFX("Achieve1", true);
			pMng.PlayFX("Crash");
			pMng.PlayBGM("Menu_Background", true);

			AudioSource[] pSourceArray = pMng.AudioManager.GetComponents<AudioSource>();
			// Music sits at index 0, followed by the effect channels in the order they were
			// filled. The third PlayFX added no source, so the count stays at channels plus one.
			Assert.Equal(3, pSourceArray.Length);
			Assert.Equal("Menu_Background", pSourceArray[0].clip.name);
			Assert.True(pSourceArray[0].loop);
			Assert.Equal(new[] { "Crash", "Achieve1" }, new[] { pSourceArray[1].clip.name, pSourceArray[2].clip.name });
			Assert.False(pSourceArray[1].loop);

			// 1.1 s is just past the one-second clip length, so Crash has ended. Achieve1 was
			// played with the second argument true and is still playing. The next PlayFX reuses
			// the freed channel at index 1.
			EngineHost.Run(1.1f);
			Assert.False(pSourceArray[1].isPlaying);
			Assert.True(pSourceArray[2].isPlaying);
			Assert.True(pSourceArray[0].isPlaying);
			pMng.PlayFX("Crash");
			Assert.True(pSourceArray[1].isPlaying);

			pMng.SetFXVolume(0.25f);
			pMng.SetBGMVolume(0.5f);
			// Volumes are set per kind: index 0 takes the music volume, and both effect channels
			// take the effect volume.
			Assert.Equal(new[] { 0.5f, 0.25f, 0.25f }, Array.ConvertAll(pSourceArray, pSource => pSource.volume));

			// Stop with no argument halts only the effect channels. Stop(true) also stops the
			// music source.
			pMng.Stop();
			Assert.False(pSourceArray[1].isPlaying || pSourceArray[2].isPlaying);
			Assert.True(pSourceArray[0].isPlaying);
			pMng.Stop(true);
			Assert.False(pSourceArray[0].isPlaying);
		}

		[Fact]
		public void Sound_UnknownNamePlaysNothingAndVolumeWorksBeforeAnyPlay()
		{
			SAudioControlMng pMng = MakeSoundMng(2);
			// The volume can be set before anything plays because the sources already exist. Music
			// keeps its starting volume of 1.
			pMng.SetFXVolume(0f);
			AudioSource[] pSourceArray = pMng.AudioManager.GetComponents<AudioSource>();
			Assert.Equal(new[] { 1f, 0f, 0f }, Array.ConvertAll(pSourceArray, pSource => pSource.volume));

			// Unknown clip names leave every source silent, for both effects and music, and raise
			// no error.
			pMng.PlayFX("Missing");
			pMng.PlayBGM("Missing", true);
			Assert.DoesNotContain(pSourceArray, pSource => pSource.isPlaying);

			pMng.PlayBGM("Menu_Background", true);
			// With arguments 0, 1 and 0.5, the music volume a quarter second later is expected
			// near 0.5, midway between 0 and 1. The range of 0.45 to 0.55 allows for frame steps.
			pMng.LerpBGMVolume(0f, 1f, 0.5f);
			EngineHost.Run(0.25f);
			Assert.InRange(pSourceArray[0].volume, 0.45f, 0.55f);
			// The pitch is set before pausing and is still 0.5 after PauseBGM and ResumeBGM.
			pMng.SetBGMSpeed(0.5f);
			pMng.PauseBGM();
			Assert.False(pSourceArray[0].isPlaying);
			pMng.ResumeBGM();
			Assert.True(pSourceArray[0].isPlaying);
			Assert.Equal(0.5f, pSourceArray[0].pitch);
		}

		[Fact]
		public void EncryptedTables_WriteUnderResourcesAndReadBack()
		{
			// The plain text mixes Korean and Latin characters, so the AES round trip must keep
			// non-ASCII text intact.
			string sCipher = MAESAlgorithmData.AESEncrypt256("password", "한글 text");
			Assert.NotEqual("한글 text", sCipher);
			Assert.Equal("한글 text", MAESAlgorithmData.AESDecrypt256("password", sCipher));

			// The Resources folder under Application.dataPath is created first. WriteSecurityData
			// stores the table there as ColorTable.txt.
			Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources"));
			// The table has three rows of two columns under the headers Id and Color. The third
			// row's empty Color must come back as an empty string, not be dropped.
			MExcelDataChunk pChunk = new MExcelDataChunk(new[,] { { "1", "Blue" }, { "2", "Red" }, { "3", "" } }, new[] { "Id", "Color" }, 2, 3);
			MBinarySecurityData.WriteSecurityData("ColorTable", pChunk);
			Assert.True(File.Exists(Path.Combine(Application.dataPath, "Resources", "ColorTable.txt")));

			// GetTuple indexes rows and GetAttributeData indexes columns, both from zero. Index 1
			// therefore gives the second row, "2","Red", and the whole Color column. The header
			// version is expected to be 1.
			MSecurityData pData = MBinarySecurityData.ReadSecurityData("ColorTable");
			Assert.Equal(new[] { "Id", "Color" }, pData.GetAttribute());
			Assert.Equal(new[] { "2", "Red" }, pData.GetTuple(1));
			Assert.Equal(new[] { "Blue", "Red", "" }, pData.GetAttributeData(1));
			Assert.Equal(1, pData.headerData.nVersion);

			// A sheet name containing a bracket and a semicolon makes ReadXLS return null instead
			// of a table.
			Assert.Null(MExcelParser.ReadXLS("table.xls", "Sheet]; DROP"));
		}

		[Fact]
		public void Config_ChangeLanguagePicksTheFirstEntryWithThatKey()
		{
			MConfigMng pMng = null;
			MConfigState pFirst = null;
			MConfigState pSecond = null;
			// There are two entries under the key ko and one under en, with en as the starting
			// target. As soon as Build returns, TargetData already points at the en entry.
			EngineHost.Build(() =>
			{
				pMng = new GameObject("MConfigMng").AddComponent<MConfigMng>();
				pFirst = new GameObject("Korean").AddComponent<MConfigState>();
				pSecond = new GameObject("KoreanOld").AddComponent<MConfigState>();
				MConfigState pEnglish = new GameObject("English").AddComponent<MConfigState>();
				pMng.ConfigDataList.Add(MakeConfigData("ko", pFirst));
				pMng.ConfigDataList.Add(MakeConfigData("ko", pSecond));
				pMng.ConfigDataList.Add(MakeConfigData("en", pEnglish));
				pMng.sTargetString = "en";
			});
			Assert.Equal("en", pMng.TargetData.sKey);

			// ChangeLanguage takes the first ko entry in list order. Only that state has its data
			// list loaded, and the second ko state's list stays null. The manager's dictionary is
			// the very object the first state returns.
			pMng.ChangeLanguage("ko");
			Assert.Same(pFirst, pMng.TargetData.configState);
			Assert.Same(pFirst.GetDataList(), pMng.GetDataDictionary());
			Assert.NotNull(pFirst.GetDataList());
			Assert.Null(pSecond.GetDataList());

			// An unknown key leaves TargetData null but is still stored in sTargetString.
			pMng.ChangeLanguage("fr");
			Assert.Null(pMng.TargetData);
			Assert.Equal("fr", pMng.sTargetString);
		}

		/// <summary>
		/// Activator is called with nonPublic set to true, which lets it use a non-public
		/// parameterless constructor of MConfigData.
		/// </summary>
		private static MConfigData MakeConfigData(string sKey, MConfigState pState)
		{
			MConfigData pData = (MConfigData)Activator.CreateInstance(typeof(MConfigData), true);
			pData.sKey = sKey;
			pData.configState = pState;
			return pData;
		}
	}
}
