// Stand-in for the Unity engine's input (UnityEngine.Input), not the engine itself: the host sets
// keys, mouse buttons and touches, and what was pressed or released lasts one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		A,
		D,
		S,
		Escape
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		private static readonly HashSet<string> pKeyDownSet = new HashSet<string>();
		private static readonly HashSet<string> pKeyUpSet = new HashSet<string>();
		private static readonly bool[] bMouseDownArray = new bool[3];
		private static readonly bool[] bMouseHeldArray = new bool[3];
		private static readonly bool[] bMouseUpArray = new bool[3];
		private static Touch[] pTouchArray = new Touch[0];

		/// <summary>
		/// A plain writable field here; in Unity, mousePosition is a read-only property.
		/// </summary>
		public static Vector3 mousePosition;

		public static Touch[] touches { get { return (Touch[])pTouchArray.Clone(); } }
		public static int touchCount { get { return pTouchArray.Length; } }

		public static Touch GetTouch(int nIndex)
		{
			return pTouchArray[nIndex];
		}

		public static bool GetKeyDown(KeyCode eKey) { return pKeyDownSet.Contains(KeyName(eKey)); }
		/// <summary>
		/// An unknown key name just gives false here, where Unity throws an ArgumentException.
		/// </summary>
		public static bool GetKeyDown(string sKey) { return pKeyDownSet.Contains(sKey.ToLowerInvariant()); }
		public static bool GetKeyUp(KeyCode eKey) { return pKeyUpSet.Contains(KeyName(eKey)); }
		public static bool GetMouseButtonDown(int nButton) { return bMouseDownArray[nButton]; }
		public static bool GetMouseButton(int nButton) { return bMouseHeldArray[nButton]; }
		public static bool GetMouseButtonUp(int nButton) { return bMouseUpArray[nButton]; }

		private static string KeyName(KeyCode eKey)
		{
			return eKey.ToString().ToLowerInvariant();
		}

		#region Host

		/// <summary>
		/// A key pressed and released within the next frame: "Escape", "a" or any KeyCode name.
		/// </summary>
		public static void PressKey(string sKey)
		{
			pKeyDownSet.Add(sKey.ToLowerInvariant());
			pKeyUpSet.Add(sKey.ToLowerInvariant());
		}

		public static void SetMouseButton(int nButton, bool bDown, bool bHeld, bool bUp, Vector3 pPosition)
		{
			bMouseDownArray[nButton] = bDown;
			bMouseHeldArray[nButton] = bHeld;
			bMouseUpArray[nButton] = bUp;
			mousePosition = pPosition;
		}

		public static void SetTouches(Touch[] pTouches)
		{
			pTouchArray = pTouches ?? new Touch[0];
		}

		/// <summary>
		/// Touch phases stay as the host set them, whereas in Unity a Began phase lasts one frame.
		/// </summary>
		internal static void EndFrame()
		{
			pKeyDownSet.Clear();
			pKeyUpSet.Clear();
			Array.Clear(bMouseDownArray, 0, 3);
			Array.Clear(bMouseUpArray, 0, 3);
		}

		internal static void Reset()
		{
			EndFrame();
			Array.Clear(bMouseHeldArray, 0, 3);
			pTouchArray = new Touch[0];
			mousePosition = Vector3.zero;
		}

		#endregion
	}
}
