// Stand-in for the Unity engine's saved preferences (UnityEngine.PlayerPrefs), not the engine
// itself: the values live in a file under Application.persistentDataPath, written on each change,
// so they survive a restart.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> pValueDict;
		private static string sLoadedFile;

		private static string sFile { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		private static Dictionary<string, string> Values
		{
			get
			{
				// Reloads whenever Application.persistentDataPath changes, which Unity, reading
				// its preferences once, does not.
				if (pValueDict == null || sLoadedFile != sFile)
				{
					pValueDict = new Dictionary<string, string>();
					sLoadedFile = sFile;
					if (File.Exists(sFile))
						foreach (string sLine in File.ReadAllLines(sFile))
						{
							int nTab = sLine.IndexOf('\t');
							if (nTab > 0)
								pValueDict[sLine.Substring(0, nTab)] = sLine.Substring(nTab + 1);
						}
				}
				return pValueDict;
			}
		}

		public static bool HasKey(string sKey)
		{
			return Values.ContainsKey(sKey);
		}

		public static string GetString(string sKey, string sDefault = "")
		{
			string sValue;
			return Values.TryGetValue(sKey, out sValue) ? sValue : sDefault;
		}

		public static void SetString(string sKey, string sValue)
		{
			Values[sKey] = sValue;
			StringBuilder pBuilder = new StringBuilder();
			foreach (KeyValuePair<string, string> pPair in Values)
				pBuilder.Append(pPair.Key).Append('\t').Append(pPair.Value).Append('\n');
			File.WriteAllText(sFile, pBuilder.ToString());
		}
	}
}
