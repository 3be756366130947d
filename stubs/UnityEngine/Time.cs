// Stand-in for the Unity engine's clock (UnityEngine.Time), not the engine itself: the host's frame
// loop advances it by a given unscaled step, so runs are deterministic.
namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance(float fUnscaledDeltaTime)
		{
			unscaledDeltaTime = fUnscaledDeltaTime;
			deltaTime = fUnscaledDeltaTime * timeScale;
			time += deltaTime;
			realtimeSinceStartup += fUnscaledDeltaTime;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			time = 0f;
			realtimeSinceStartup = 0f;
		}
	}
}
