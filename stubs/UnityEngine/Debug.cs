// Stand-in for the Unity engine's log (UnityEngine.Debug), not the engine itself: each call prints
// one line.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object pMessage)
		{
			EngineHost.Write("[Log] " + pMessage);
		}

		public static void LogError(object pMessage)
		{
			EngineHost.Write("[Error] " + pMessage);
		}
	}
}
