/*
 * Turns text commands into engine input and frames. Execute splits a line into words and Run
 * dispatches on the lowercased first word. Most commands end by advancing one frame through Step.
 * The touch count, position and phase live in static fields: SetTouch writes them and Step turns
 * them into a Touch array each frame. Start must run first, because it resets the host, registers
 * the scenes and loads the logo scene. Every message goes through Print into the host's log list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// What the engine does for a user: runs frames of 1/60 s and passes taps, keys, clicks, swipes,
	/// touches, drags and hits in, one command a line; show and prefs print what the game holds.
	/// </summary>
	public static class Commands
	{
		/// <summary>
		/// With this step, wait 1 runs 60 frames.
		/// </summary>
		public const float fFrameTime = 1f / 60f;

		/// <summary>
		/// Zero means no finger is held. All held fingers share one phase and one base position.
		/// </summary>
		private static int nTouchCount;
		private static Vector2 pTouchPosition;
		private static TouchPhase eTouchPhase;

		/// <summary>
		/// An empty world with its data folders under sDataPath, then the logo scene.
		/// </summary>
		public static void Start(string sDataPath)
		{
			EngineHost.Reset(Path.Combine(sDataPath, "data"), Path.Combine(sDataPath, "persistent"));
			// Clears any held touch so that the first Step sends none.
			nTouchCount = 0;
			Scenes.Register();
			EngineHost.LoadScene("1_LogoScene");
		}

		public static void Execute(string sLine)
		{
			// Null separators split on any whitespace, and RemoveEmptyEntries drops the runs, so
			// "tap   Ok" gives two words.
			string[] sWordArray = sLine.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # do nothing and advance no frame.
			if (sWordArray.Length == 0 || sWordArray[0].StartsWith("#"))
				return;
			// A missing argument raises IndexOutOfRangeException and a bad number raises
			// FormatException. Both only print usage, so the input loop goes on. Any other
			// exception propagates.
			try
			{
				// Only the command word is case-insensitive. The raw line is passed too, because
				// text needs its spacing.
				Run(sWordArray[0].ToLowerInvariant(), sWordArray, sLine);
			}
			catch (Exception pException) when (pException is FormatException || pException is IndexOutOfRangeException)
			{
				Print("[Player] usage: " + sLine.Trim() + " (" + pException.Message + ")");
			}
		}

		private static void Run(string sCommand, string[] sWordArray, string sLine)
		{
			// Cases that end in break get one frame from the Step below. Those that return have
			// either stepped themselves (wait, click, swipe) or only print.
			switch (sCommand)
			{
				case "wait":
					// Number is re-read on every pass. For example, wait 0.5 steps while the sum
					// of 1/60 stays under 0.4999, which gives 30 frames: the margin stops float
					// drift from adding a 31st. It ends early if the game quits.
					for (float fTime = 0f; fTime < Number(sWordArray[1]) - 0.0001f && !EngineHost.bQuit; fTime += fFrameTime)
						Step();
					return;
				case "tap":
					// The third word, when given, replaces the default message.
					Tap(sWordArray[1], sWordArray.Length > 2 ? sWordArray[2] : "OnReleaseEvent");
					break;
				case "key":
					Input.PressKey(sWordArray[1]);
					break;
				case "click":
					// With equal points, Mouse skips the move frame, so click takes two frames and
					// swipe takes three.
					Mouse(V(sWordArray, 1), V(sWordArray, 1));
					return;
				case "swipe":
					Mouse(V(sWordArray, 1), V(sWordArray, 3));
					return;
				case "touch":
					// Needs both x and y to move the touch. touch 3 keeps the last position, and
					// touch 0 ends the touch.
					SetTouch(int.Parse(sWordArray[1]), sWordArray.Length > 3 ? V(sWordArray, 2) : pTouchPosition);
					break;
				case "drag":
					// Sends a press and one drag delta but no release: release is its own command.
					Drag(sWordArray[1], new Vector2(Number(sWordArray[2]), Number(sWordArray[3])));
					break;
				case "release":
					Send(sWordArray[1], "OnPress", false);
					break;
				case "hit":
				case "leave":
					Hit(sWordArray[1], sWordArray[2], sCommand == "hit" ? "OnTriggerEnter2D" : "OnTriggerExit2D");
					break;
				case "text":
					// Takes the rest of the line after the name, keeping its inner spacing. The
					// search starts at index 5, past "text ", so a name such as "ex" is not found
					// inside the command word. For example, "text Title  Hi  there" sets "Hi
					// there".
					SetText(sWordArray[1], sLine.Trim().Substring(sLine.Trim().IndexOf(sWordArray[1], 5, StringComparison.Ordinal) + sWordArray[1].Length).Trim());
					break;
				case "load":
					Application.LoadLevel(sWordArray[1]);
					break;
				case "spawn":
					Spawn(sWordArray[1]);
					break;
				case "room":
					PhotonNetwork.AddRoom(sWordArray[1], int.Parse(sWordArray[2]), int.Parse(sWordArray[3]));
					break;
				case "show":
					Show(sWordArray[1]);
					return;
				case "prefs":
					Prefs();
					return;
				default:
					Print("[Player] unknown command: " + sCommand);
					return;
			}
			// Lets the game react to the input before the next command.
			Step();
		}

		/// <summary>
		/// One frame, with the held touches moving, staying or ending.
		/// </summary>
		public static void Step()
		{
			// The touches are rebuilt each frame. For example, touch 2 100 50 sends fingers 0 and
			// 1 at (100,50) and (160,50).
			Touch[] pTouchArray = new Touch[nTouchCount];
			for (int i = 0; i < nTouchCount; i++)
				pTouchArray[i] = new Touch { fingerId = i, phase = eTouchPhase, position = new Vector2(pTouchPosition.x + 60f * i, pTouchPosition.y) };
			Input.SetTouches(pTouchArray);
			EngineHost.Frame(fFrameTime);
			// A phase of Began or Moved lasts exactly one frame before turning Stationary. After
			// the Ended frame, the fingers are gone.
			if (eTouchPhase == TouchPhase.Ended)
				nTouchCount = 0;
			else if (nTouchCount > 0)
				eTouchPhase = TouchPhase.Stationary;
		}

		private static void SetTouch(int nCount, Vector2 pPosition)
		{
			// When the count changes while fingers are held at the same spot, the phase is left as
			// it was.
			if (nCount == 0)
				eTouchPhase = TouchPhase.Ended;
			else if (nTouchCount == 0)
				eTouchPhase = TouchPhase.Began;
			else if (pPosition.x != pTouchPosition.x || pPosition.y != pTouchPosition.y)
				eTouchPhase = TouchPhase.Moved;
			// Count 0 keeps the old count, so the Ended frame still carries every finger.
			if (nCount > 0)
				nTouchCount = nCount;
			pTouchPosition = pPosition;
		}

		/// <summary>
		/// Pressed at the first point, moved to the second, released there: a click when they meet.
		/// </summary>
		private static void Mouse(Vector3 pFrom, Vector3 pTo)
		{
			Input.SetMouseButton(0, true, true, false, pFrom);
			Step();
			if (pFrom != pTo)
			{
				Input.SetMouseButton(0, false, true, false, pTo);
				Step();
			}
			Input.SetMouseButton(0, false, false, true, pTo);
			Step();
			// This last call gets no frame of its own; the next frame sees it.
			Input.SetMouseButton(0, false, false, false, pTo);
		}

		#region Objects

		/// <summary>
		/// The first active object of that name, of that name with "(Clone)", or named "name_…".
		/// </summary>
		public static GameObject Find(string sName)
		{
			// An exact or "(Clone)" match returns at once. A prefix match is kept only as a
			// fallback, and only the first one seen.
			GameObject pFound = null;
			foreach (UnityEngine.Object pObject in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			{
				GameObject pGameObject = (GameObject)pObject;
				if (pGameObject.name == sName || pGameObject.name == sName + "(Clone)")
					return pGameObject;
				if (pFound == null && pGameObject.name.StartsWith(sName + "_"))
					pFound = pGameObject;
			}
			if (pFound == null)
				Print("[Player] no active object named " + sName);
			return pFound;
		}

		/// <summary>
		/// The object of that name, unless, as NGUI does, its colliders are all switched off: then it
		/// takes no tap, press or drag.
		/// </summary>
		private static GameObject Touchable(string sName)
		{
			GameObject pObject = Find(sName);
			if (pObject == null)
				return null;
			// An object with no colliders still counts as touchable.
			Collider[] pColliderArray = pObject.GetComponents<Collider>();
			if (pColliderArray.Length > 0 && Array.TrueForAll(pColliderArray, pCollider => !pCollider.enabled))
			{
				Print("[Player] " + pObject.name + " takes no tap now");
				return null;
			}
			return pObject;
		}

		private static void Tap(string sName, string sMethod)
		{
			GameObject pObject = Touchable(sName);
			if (pObject != null)
				pObject.SendMessage(sMethod, null, SendMessageOptions.RequireReceiver);
		}

		private static void Send(string sName, string sMethod, object pValue)
		{
			GameObject pObject = Touchable(sName);
			if (pObject != null)
				EngineHost.Send(pObject, sMethod, pValue);
		}

		private static void Drag(string sName, Vector2 pDelta)
		{
			GameObject pObject = Touchable(sName);
			if (pObject == null)
				return;
			EngineHost.Send(pObject, "OnPress", true);
			EngineHost.Send(pObject, "OnDrag", pDelta);
		}

		private static void Hit(string sName, string sOther, string sMessage)
		{
			GameObject pObject = Find(sName);
			GameObject pOther = Find(sOther);
			if (pObject == null || pOther == null)
				return;
			// The object receives the other object's collider, as Unity's trigger callbacks do.
			Collider2D pCollider = pOther.GetComponent<Collider2D>();
			Collider2D pOwnCollider = pObject.GetComponent<Collider2D>();
			if (pCollider == null || pOwnCollider == null)
				Print("[Player] both objects need a 2D collider");
			else if (!pCollider.enabled || !pOwnCollider.enabled)
				Print("[Player] a collider is switched off: no contact");
			else
				EngineHost.Send(pObject, sMessage, pCollider);
		}

		private static void SetText(string sName, string sText)
		{
			GameObject pObject = Find(sName);
			if (pObject == null)
				return;
			// Only the first label is set, searching the object itself and its active children.
			UILabel[] pLabelArray = pObject.GetComponentsInChildren<UILabel>();
			if (pLabelArray.Length == 0)
				Print("[Player] " + pObject.name + " has no label");
			else
				pLabelArray[0].text = sText;
		}

		private static void Spawn(string sPath)
		{
			UnityEngine.Object pPrefab = Resources.Load(sPath);
			if (pPrefab is GameObject)
				UnityEngine.Object.Instantiate(pPrefab);
			else
				Print("[Player] no prefab at " + sPath);
		}

		#endregion

		#region Printing

		private static void Show(string sName)
		{
			GameObject pObject = Find(sName);
			if (pObject == null)
				return;
			StringBuilder pBuilder = new StringBuilder();
			pBuilder.Append("[Show] ").Append(pObject.name).Append(" active=").Append(pObject.activeInHierarchy)
				.Append(" position=").Append(pObject.transform.localPosition);
			// The true argument includes inactive children, so hidden parts are listed and marked.
			foreach (UIWidget pWidget in pObject.GetComponentsInChildren<UIWidget>(true))
			{
				pBuilder.Append("\n  ").Append(pWidget.name).Append(pWidget.gameObject.activeInHierarchy && pWidget.enabled ? "" : " (hidden)");
				if (pWidget is UILabel)
					pBuilder.Append(" text=\"").Append(((UILabel)pWidget).text).Append('"');
				if (pWidget is UISprite)
					pBuilder.Append(" sprite=").Append(((UISprite)pWidget).spriteName);
				// Invariant culture keeps the decimal point a dot.
				pBuilder.Append(" alpha=").Append(pWidget.alpha.ToString("0.00", CultureInfo.InvariantCulture));
			}
			Print(pBuilder.ToString());
		}

		/// <summary>
		/// The saved settings, decrypted by the game's own prefs manager; -1 is never set.
		/// </summary>
		private static void Prefs()
		{
			List<string> sKeyList = new List<string> { SStaticData.ETC.DataSet, SStaticData.ETC.FirstExcution };
			sKeyList.AddRange(SStaticData.ControllerStringArray);
			sKeyList.AddRange(SStaticData.JoystickSensitivityStringArray);
			sKeyList.AddRange(SStaticData.BGMStringArray);
			sKeyList.AddRange(SStaticData.ShockWaveStringArray);
			sKeyList.AddRange(SStaticData.QualityStringArray);
			sKeyList.Add(SStaticData.AnalysticsData.AppExcuteCount);
			sKeyList.Add(SStaticData.AnalysticsData.PlayCountPerAll);
			foreach (string sKey in sKeyList)
				Print("[Prefs] " + sKey + " = " + SSecurityPrefsMng.GetInt(sKey));
		}

		private static void Print(string sLine)
		{
			EngineHost.pLogList.Add(sLine);
			// Lines are always kept in the log, and go to the console only with echo on.
			if (EngineHost.bEcho)
				Console.WriteLine(sLine);
		}

		private static float Number(string sWord)
		{
			// "0.5" parses in any locale, while "0,5" throws a FormatException that Execute
			// reports.
			return float.Parse(sWord, CultureInfo.InvariantCulture);
		}

		private static Vector3 V(string[] sWordArray, int nIndex)
		{
			// Reads the words at nIndex and nIndex+1, with z set to 0.
			return new Vector3(Number(sWordArray[nIndex]), Number(sWordArray[nIndex + 1]), 0f);
		}

		#endregion
	}
}
