// Stand-in for the Unity engine's device and online services (UnityEngine.Handheld, Social,
// UnityEngine.Analytics), not the engine itself: the movie player, the sign-in, achievement and
// leaderboard service and the analytics service print what they are asked and answer success.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum FullScreenMovieControlMode
	{
		Full,
		Minimal,
		CancelOnInput,
		Hidden
	}

	public enum FullScreenMovieScalingMode
	{
		None,
		AspectFit,
		AspectFill,
		Fill
	}

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string sPath, Color pBackground, FullScreenMovieControlMode eControlMode, FullScreenMovieScalingMode eScalingMode)
		{
			EngineHost.Write("[Movie] " + sPath);
			return true;
		}
	}

	public static class Social
	{
		private sealed class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> pCallback)
			{
				EngineHost.Write("[Social] sign in");
				pCallback(true);
			}
		}

		private static readonly LocalUser pLocalUser = new LocalUser();

		public static ILocalUser localUser { get { return pLocalUser; } }

		public static void ReportProgress(string sAchievementId, double dProgress, Action<bool> pCallback)
		{
			EngineHost.Write("[Social] achievement " + sAchievementId + " " + dProgress);
			pCallback(true);
		}

		public static void ShowLeaderboardUI()
		{
			EngineHost.Write("[Social] leaderboard");
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> pCallback);
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string sEventName, IDictionary<string, object> pEventData)
		{
			EngineHost.Write("[Analytics] " + sEventName + " {" + string.Join(", ", pEventData.Select(pPair => pPair.Key + "=" + pPair.Value)) + "}");
		}
	}
}
