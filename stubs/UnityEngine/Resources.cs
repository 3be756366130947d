// Stand-in for the Unity engine's Resources folder (UnityEngine.Resources, TextAsset), not the
// engine itself: a prefab the host registered under that path, or else a file under
// <dataPath>/Resources with the extension .txt or .bytes.
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}

	public static class Resources
	{
		public static Object Load(string sPath)
		{
			GameObject pPrefab = EngineHost.LoadPrefab(sPath);
			if (pPrefab != null)
				return pPrefab;
			foreach (string sExtension in new[] { ".txt", ".bytes" })
			{
				string sFile = Path.Combine(Application.dataPath, "Resources", sPath + sExtension);
				if (File.Exists(sFile))
					return new TextAsset { name = Path.GetFileName(sPath), bytes = File.ReadAllBytes(sFile) };
			}
			return null;
		}
	}
}
