// Stand-in for the Unity engine (UnityEngine.Object), not the engine itself: objects named like the
// engine's, a destroyed object that compares equal to null, deferred Destroy and the Find functions.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		private string sName = string.Empty;
		internal bool bDestroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return sName; }
		internal virtual void SetName(string sValue) { sName = sValue; }

		/// <summary>
		/// "name (Namespace.Type)", as the engine prints it; the state managers parse the type back out.
		/// </summary>
		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static bool operator ==(Object pLeft, Object pRight)
		{
			bool bLeftNull = ReferenceEquals(pLeft, null) || pLeft.bDestroyed;
			bool bRightNull = ReferenceEquals(pRight, null) || pRight.bDestroyed;
			if (bLeftNull || bRightNull)
				return bLeftNull && bRightNull;
			return ReferenceEquals(pLeft, pRight);
		}

		public static bool operator !=(Object pLeft, Object pRight)
		{
			return !(pLeft == pRight);
		}

		public static implicit operator bool(Object pObject)
		{
			return pObject != null;
		}

		public override bool Equals(object pOther)
		{
			if (pOther != null && !(pOther is Object))
				return false;
			return this == (Object)pOther;
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		/// <summary>
		/// Takes effect at the end of the frame, or after fTime seconds of scaled time.
		/// </summary>
		public static void Destroy(Object pObject, float fTime = 0f)
		{
			if (pObject == null)
				return;
			EngineHost.QueueDestroy(pObject, fTime);
		}

		public static void DestroyImmediate(Object pObject)
		{
			if (pObject == null)
				return;
			EngineHost.DestroyNow(pObject);
		}

		/// <summary>
		/// Keeps the root of the object's hierarchy across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object pObject)
		{
			GameObject pGameObject = pObject as GameObject;
			if (pGameObject == null && pObject is Component)
				pGameObject = ((Component)pObject).gameObject;
			if (pGameObject == null)
				return;
			pGameObject.transform.root.gameObject.bKeepOnLoad = true;
		}

		public static Object FindObjectOfType(Type pType)
		{
			foreach (Object pObject in EngineHost.FindActive(pType))
				return pObject;
			return null;
		}

		public static Object[] FindObjectsOfType(Type pType)
		{
			return new List<Object>(EngineHost.FindActive(pType)).ToArray();
		}

		/// <summary>
		/// Only prefabs from Resources are copied here: their builder runs again under the name
		/// "name(Clone)".
		/// </summary>
		public static Object Instantiate(Object pOriginal)
		{
			GameObject pPrefab = pOriginal as GameObject;
			if (pPrefab == null && pOriginal is Component)
				pPrefab = ((Component)pOriginal).gameObject;
			if (pPrefab == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			if (pPrefab.pPrefabBuilder == null)
				throw new ArgumentException("Only prefabs loaded from Resources can be instantiated here.");

			GameObject pCopy = EngineHost.BuildPrefab(pPrefab);
			if (pOriginal is Component)
				return pCopy.GetComponent(pOriginal.GetType());
			return pCopy;
		}

		public static Object Instantiate(Object pOriginal, Vector3 pPosition, Quaternion pRotation)
		{
			Object pCopy = Instantiate(pOriginal);
			GameObject pGameObject = pCopy as GameObject ?? ((Component)pCopy).gameObject;
			pGameObject.transform.position = pPosition;
			return pCopy;
		}
	}
}
