using System;
using System.IO;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The player: does the engine's part for the game. It builds 1_LogoScene and reads commands
	/// from standard input, one a line, until the input ends or the game quits.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] sArgArray)
		{
			string sDataPath = Path.Combine(Path.GetTempPath(), "game-player");
			int nData = Array.IndexOf(sArgArray, "--data");
			if (nData >= 0 && nData + 1 < sArgArray.Length)
				sDataPath = sArgArray[nData + 1];

			EngineHost.bEcho = true;
			Commands.Start(sDataPath);
			string sLine;
			while (!EngineHost.bQuit && (sLine = Console.ReadLine()) != null)
			{
				if (Console.IsInputRedirected)
					Console.WriteLine("> " + sLine);
				Commands.Execute(sLine);
			}
			return 0;
		}
	}
}
