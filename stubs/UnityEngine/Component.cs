// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour), not the engine
// itself: components on game objects, enabled state with its messages, and coroutines.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Component : Object
	{
		internal GameObject pGameObject;
		internal bool bAwoken;
		internal bool bStarted;

		public GameObject gameObject { get { return pGameObject; } }
		public Transform transform { get { return pGameObject == null ? null : pGameObject.transform; } }

		public string tag
		{
			get { return pGameObject.tag; }
			set { pGameObject.tag = value; }
		}

		internal override string GetName() { return pGameObject == null ? base.GetName() : pGameObject.name; }
		internal override void SetName(string sValue) { if (pGameObject == null) base.SetName(sValue); else pGameObject.name = sValue; }

		public T GetComponent<T>() { return pGameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return pGameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool bIncludeInactive = false) { return pGameObject.GetComponentsInChildren<T>(bIncludeInactive); }
	}

	public class Behaviour : Component
	{
		private bool bEnabled = true;

		/// <summary>
		/// Switching it on an awake component of an active object sends OnEnable or OnDisable.
		/// </summary>
		public bool enabled
		{
			get { return bEnabled; }
			set
			{
				if (bEnabled == value)
					return;
				bEnabled = value;
				if (bAwoken && !bDestroyed && pGameObject != null && pGameObject.activeInHierarchy)
					EngineHost.CallMessage(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs to the first yield at once; the coroutine belongs to this behaviour.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator pRoutine)
		{
			return EngineHost.StartCoroutine(this, pRoutine, null);
		}

		public Coroutine StartCoroutine(string sMethodName)
		{
			MethodInfo pMethod = EngineHost.FindMethod(GetType(), sMethodName, 0);
			if (pMethod == null)
			{
				Debug.LogError("Coroutine '" + sMethodName + "' couldn't be started!");
				return null;
			}
			return EngineHost.StartCoroutine(this, (IEnumerator)pMethod.Invoke(this, null), sMethodName);
		}

		/// <summary>
		/// Stops only the coroutine that was started with this same enumerator object.
		/// </summary>
		public void StopCoroutine(IEnumerator pRoutine)
		{
			EngineHost.StopCoroutines(this, pCoroutine => pCoroutine.pRoutine == pRoutine);
		}

		public void StopCoroutine(string sMethodName)
		{
			EngineHost.StopCoroutines(this, pCoroutine => pCoroutine.sMethodName == sMethodName);
		}

		public void StopAllCoroutines()
		{
			EngineHost.StopCoroutines(this, pCoroutine => true);
		}
	}
}
