// Stand-in for the Unity engine's random numbers (UnityEngine.Random), not the engine itself.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random pRandom = new System.Random();

		public static void InitState(int nSeed)
		{
			pRandom = new System.Random(nSeed);
		}

		/// <summary>
		/// From nMin up to, not including, nMax.
		/// </summary>
		public static int Range(int nMin, int nMax)
		{
			return nMax <= nMin ? nMin : pRandom.Next(nMin, nMax);
		}
	}
}
