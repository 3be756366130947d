using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MBelvotecLibrary;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A test of the game as the player runs it: the logo scene is loaded, and the test types the
	/// player's commands and reads what the game's own code made of them.
	/// </summary>
	public abstract class GameTest : EngineTest
	{
		protected GameTest()
		{
			UnityEngine.Random.InitState(7);
			Commands.Start(sRootPath);
		}

		protected static void Do(params string[] sCommandArray)
		{
			foreach (string sCommand in sCommandArray)
				Commands.Execute(sCommand);
		}

		protected static void Wait(float fSeconds)
		{
			Do("wait " + fSeconds.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Frames until the condition holds, for at most fSeconds.
		/// </summary>
		protected static void WaitUntil(Func<bool> pCondition, float fSeconds = 30f)
		{
			for (float fTime = 0f; fTime < fSeconds && !pCondition(); fTime += Commands.fFrameTime)
				Commands.Step();
			Assert.True(pCondition(), "the game did not reach the expected state in time");
		}

		/// <summary>
		/// A scene loaded by the player's load command once the managers have started.
		/// </summary>
		protected static void Open(string sScene, float fSeconds)
		{
			Do("wait 0.1", "load " + sScene);
			Wait(fSeconds);
			Assert.Equal(sScene, Application.loadedLevelName);
		}

		/// <summary>
		/// The game scene, played from its normal state on.
		/// </summary>
		protected static SCharacterStateMng OpenGame()
		{
			Open("4_GameScene", 0.1f);
			WaitUntil(() => HasState(MMultiplexSingletonScene<SGameStateMng>.I.GetCurrentState(), "SGameNormalState"));
			return MMultiplexSingletonScene<SCharacterStateMng>.I;
		}

		protected static T Get<T>() where T : Component
		{
			return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
		}

		protected static T[] GetAll<T>() where T : Component
		{
			return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		}

		protected static bool HasState(List<HState> pStateList, string sState)
		{
			return pStateList.Exists(pState => pState.GetType().Name == sState);
		}

		protected static int Pref(string sKey)
		{
			return SSecurityPrefsMng.GetInt(sKey);
		}

		protected static List<string> Lines { get { return EngineHost.pLogList; } }

		protected static void AssertClean()
		{
			Assert.DoesNotContain(Lines, sLine => sLine.StartsWith("[Error]") || sLine.StartsWith("[Exception]"));
		}

		/// <summary>
		/// Touches the character with each damaging bullet in flight, while its collider is on,
		/// until the condition holds.
		/// </summary>
		protected static void HitUntil(Func<bool> pCondition, float fSeconds = 60f)
		{
			for (float fTime = 0f; fTime < fSeconds && !pCondition(); fTime += 0.25f)
			{
				foreach (SBulletBase pBullet in GetAll<SBulletBase>())
					if (!pCondition() && pBullet.eEnemyColorGroup != E_S_ENEMY_COLOR_GROUP.E_SAME_AS_CHARACTER && pBullet.gameObject.activeInHierarchy)
						Do("hit " + pBullet.name + " CharacterCollider");
				Wait(0.25f);
			}
			Assert.True(pCondition(), "the hits did not reach the expected state in time");
		}
	}
}
