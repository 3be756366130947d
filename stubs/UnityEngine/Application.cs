// Stand-in for the Unity engine's application services (UnityEngine.Application), not the engine
// itself: data folders and network reachability are host settings, scene loads go to EngineHost,
// and opening a URL or quitting prints a line.
using System.IO;

namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		internal static string sLoadedLevelName = string.Empty;

		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string dataPath { get; private set; }
		public static string persistentDataPath { get; private set; }
		public static string loadedLevelName { get { return sLoadedLevelName; } }

		internal static void Reset(string sDataPath, string sPersistentDataPath)
		{
			dataPath = sDataPath;
			persistentDataPath = sPersistentDataPath;
			Directory.CreateDirectory(sDataPath);
			Directory.CreateDirectory(sPersistentDataPath);
			sLoadedLevelName = string.Empty;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		/// <summary>
		/// The scene changes at the end of the frame; an unknown name prints an error and changes
		/// nothing.
		/// </summary>
		public static void LoadLevel(string sLevelName)
		{
			EngineHost.RequestLevel(sLevelName);
		}

		public static AsyncOperation LoadLevelAsync(string sLevelName)
		{
			return EngineHost.RequestLevel(sLevelName);
		}

		public static void OpenURL(string sUrl)
		{
			EngineHost.Write("[OpenURL] " + sUrl);
		}

		public static void Quit()
		{
			EngineHost.Write("[Quit]");
			EngineHost.bQuit = true;
		}
	}
}
