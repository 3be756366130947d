// Stand-in for the Unity engine (UnityEngine.GameObject), not the engine itself: a named, tagged
// object holding components, active or not, found by name or tag, and reached by SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> pComponentList = new List<Component>();
		internal bool bKeepOnLoad;
		internal Action<GameObject> pPrefabBuilder;
		private bool bActiveSelf = true;
		private Transform pTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string sName) : this(sName, true) { }

		internal GameObject(string sName, bool bInScene)
		{
			name = sName;
			pTransform = new Transform();
			pTransform.pGameObject = this;
			pComponentList.Add(pTransform);
			if (bInScene)
				EngineHost.Register(this);
		}

		public Transform transform { get { return pTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return bActiveSelf; } }

		public bool activeInHierarchy
		{
			get { return bActiveSelf && !bDestroyed && (pTransform.parent == null || pTransform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Sends OnEnable or OnDisable down the hierarchy; a first activation also sends Awake.
		/// Deactivating stops the coroutines of its behaviours.
		/// </summary>
		public void SetActive(bool bValue)
		{
			if (bActiveSelf == bValue)
				return;
			bool bWasActive = activeInHierarchy;
			bActiveSelf = bValue;
			if (bWasActive != activeInHierarchy)
				EngineHost.PropagateActive(this, bValue);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type pType)
		{
			Component pComponent = (Component)Activator.CreateInstance(pType, true);
			pComponent.pGameObject = this;
			pComponentList.Add(pComponent);
			EngineHost.RegisterComponent(pComponent);
			return pComponent;
		}

		public T GetComponent<T>()
		{
			foreach (Component pComponent in pComponentList)
				if (pComponent is T && !pComponent.bDestroyed)
					return (T)(object)pComponent;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> pResultList = new List<T>();
			foreach (Component pComponent in pComponentList)
				if (pComponent is T && !pComponent.bDestroyed)
					pResultList.Add((T)(object)pComponent);
			return pResultList.ToArray();
		}

		public Component GetComponent(Type pType)
		{
			foreach (Component pComponent in pComponentList)
				if (pType.IsInstanceOfType(pComponent) && !pComponent.bDestroyed)
					return pComponent;
			return null;
		}

		/// <summary>
		/// Depth first from this object; inactive objects are skipped unless asked for.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool bIncludeInactive = false)
		{
			List<T> pResultList = new List<T>();
			CollectComponents(this, bIncludeInactive, pResultList);
			return pResultList.ToArray();
		}

		private static void CollectComponents<T>(GameObject pGameObject, bool bIncludeInactive, List<T> pResultList)
		{
			if (!bIncludeInactive && !pGameObject.activeInHierarchy)
				return;
			foreach (Component pComponent in pGameObject.pComponentList)
				if (pComponent is T && !pComponent.bDestroyed)
					pResultList.Add((T)(object)pComponent);
			foreach (Transform pChild in pGameObject.transform.pChildList)
				CollectComponents(pChild.gameObject, bIncludeInactive, pResultList);
		}

		/// <summary>
		/// Calls the named method, public or private, on each enabled script of this active object.
		/// A single value goes to a method that takes it, or else to one that takes nothing.
		/// </summary>
		public void SendMessage(string sMethodName, object pValue = null, SendMessageOptions eOptions = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy)
				return;
			bool bReceived = false;
			foreach (Component pComponent in pComponentList.ToArray())
			{
				MonoBehaviour pBehaviour = pComponent as MonoBehaviour;
				if (pBehaviour == null || pBehaviour.bDestroyed || !pBehaviour.enabled)
					continue;
				MethodInfo pMethod = EngineHost.FindMethod(pBehaviour.GetType(), sMethodName, 1, pValue);
				if (pMethod == null)
					pMethod = EngineHost.FindMethod(pBehaviour.GetType(), sMethodName, 0);
				if (pMethod == null)
					continue;
				bReceived = true;
				EngineHost.Invoke(pBehaviour, pMethod, pMethod.GetParameters().Length == 1 ? new object[] { pValue } : null);
			}
			if (!bReceived && eOptions == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + sMethodName + " has no receiver!");
		}

		/// <summary>
		/// The first active object of that name, in creation order.
		/// </summary>
		public static GameObject Find(string sName)
		{
			foreach (GameObject pGameObject in EngineHost.pGameObjectList)
				if (pGameObject.name == sName && pGameObject.activeInHierarchy)
					return pGameObject;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string sTag)
		{
			List<GameObject> pResultList = new List<GameObject>();
			foreach (GameObject pGameObject in EngineHost.pGameObjectList)
				if (pGameObject.tag == sTag && pGameObject.activeInHierarchy)
					pResultList.Add(pGameObject);
			return pResultList.ToArray();
		}
	}
}
