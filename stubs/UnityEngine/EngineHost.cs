// Stand-in for the Unity engine's player loop, not the engine itself: the one static world of
// objects, the messages it sends them, coroutines, the frame loop, scene loads and Resources
// prefabs. The host (the player or a test) registers the scene and prefab builders and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> pGameObjectList = new List<GameObject>();
		private static readonly List<Component> pComponentList = new List<Component>();
		private static readonly List<Component> pPendingAwakeList = new List<Component>();
		private static readonly List<Coroutine> pCoroutineList = new List<Coroutine>();
		private static readonly List<Object> pDestroyList = new List<Object>();
		private static readonly List<KeyValuePair<Object, float>> pTimedDestroyList = new List<KeyValuePair<Object, float>>();
		private static readonly Dictionary<string, Action> pSceneBuilderDict = new Dictionary<string, Action>();
		private static readonly Dictionary<string, Action<GameObject>> pPrefabBuilderDict = new Dictionary<string, Action<GameObject>>();
		private static readonly Dictionary<string, GameObject> pPrefabDict = new Dictionary<string, GameObject>();
		private static readonly Dictionary<string, MethodInfo> pMethodDict = new Dictionary<string, MethodInfo>();
		private static int nBuildDepth;
		private static string sPendingLevel;
		private static AsyncOperation pPendingOperation;

		/// <summary>
		/// Every log line, in order; each is also written to the console when bEcho is set.
		/// </summary>
		public static readonly List<string> pLogList = new List<string>();
		public static bool bEcho = true;

		public static int nFrameCount { get; private set; }

		/// <summary>
		/// Lets the other stand-ins empty their own state with the world's.
		/// </summary>
		internal static event Action pResetEvent;
		public static bool bQuit { get; internal set; }

		#region World

		/// <summary>
		/// Empties the world without sending any message, and points the data folders at new places.
		/// Registered scene and prefab builders stay.
		/// </summary>
		public static void Reset(string sDataPath, string sPersistentDataPath)
		{
			foreach (Component pComponent in pComponentList)
				pComponent.bDestroyed = true;
			foreach (GameObject pGameObject in pGameObjectList)
				pGameObject.bDestroyed = true;
			pGameObjectList.Clear();
			pComponentList.Clear();
			pPendingAwakeList.Clear();
			pCoroutineList.Clear();
			pDestroyList.Clear();
			pTimedDestroyList.Clear();
			pPrefabDict.Clear();
			pLogList.Clear();
			nBuildDepth = 0;
			nFrameCount = 0;
			sPendingLevel = null;
			pPendingOperation = null;
			bQuit = false;
			Time.Reset();
			Input.Reset();
			Application.Reset(sDataPath, sPersistentDataPath);
			if (pResetEvent != null)
				pResetEvent();
		}

		internal static void Register(GameObject pGameObject)
		{
			pGameObjectList.Add(pGameObject);
		}

		/// <summary>
		/// Outside a build a new component of an active object wakes at once; inside one it waits
		/// until the build is over, as the fields of a scene file are set before Awake.
		/// </summary>
		internal static void RegisterComponent(Component pComponent)
		{
			InitSerializedFields(pComponent, 0);
			pComponentList.Add(pComponent);
			if (nBuildDepth > 0)
				pPendingAwakeList.Add(pComponent);
			else if (pComponent.gameObject.activeInHierarchy)
				Wake(pComponent);
		}

		/// <summary>
		/// As the engine's serializer does, a serialized field left null gets an empty string, an
		/// empty array or list, or a new instance of a serializable class.
		/// </summary>
		private static void InitSerializedFields(object pTarget, int nDepth)
		{
			for (Type pType = pTarget.GetType(); pType != null && pType != typeof(MonoBehaviour) && pType != typeof(object); pType = pType.BaseType)
			{
				foreach (FieldInfo pField in pType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (pField.IsInitOnly || pField.IsNotSerialized || pField.GetValue(pTarget) != null)
						continue;
					if (!pField.IsPublic && !pField.IsDefined(typeof(SerializeField), false))
						continue;
					Type pFieldType = pField.FieldType;
					if (pFieldType == typeof(string))
						pField.SetValue(pTarget, string.Empty);
					else if (pFieldType.IsArray && pFieldType.GetArrayRank() == 1)
						pField.SetValue(pTarget, Array.CreateInstance(pFieldType.GetElementType(), 0));
					else if (pFieldType.IsGenericType && pFieldType.GetGenericTypeDefinition() == typeof(List<>))
						pField.SetValue(pTarget, Activator.CreateInstance(pFieldType));
					else if (IsSerializableClass(pFieldType) && nDepth < 5)
					{
						object pValue = Activator.CreateInstance(pFieldType, true);
						InitSerializedFields(pValue, nDepth + 1);
						pField.SetValue(pTarget, pValue);
					}
				}
			}
		}

		private static bool IsSerializableClass(Type pType)
		{
			return pType.IsClass && !pType.IsAbstract && pType.IsSerializable && !typeof(Object).IsAssignableFrom(pType)
				&& !typeof(Delegate).IsAssignableFrom(pType) && pType.Namespace?.StartsWith("System") != true;
		}

		internal static IEnumerable<Object> FindActive(Type pType)
		{
			if (pType == typeof(GameObject))
			{
				foreach (GameObject pGameObject in pGameObjectList.ToArray())
					if (pGameObject.activeInHierarchy)
						yield return pGameObject;
				yield break;
			}
			foreach (Component pComponent in pComponentList.ToArray())
				if (pType.IsInstanceOfType(pComponent) && !pComponent.bDestroyed && pComponent.gameObject.activeInHierarchy)
					yield return pComponent;
		}

		private static void Wake(Component pComponent)
		{
			if (!pComponent.bAwoken)
			{
				pComponent.bAwoken = true;
				CallMessage(pComponent, "Awake");
			}
			Behaviour pBehaviour = pComponent as Behaviour;
			if (pBehaviour != null && pBehaviour.enabled && !pComponent.bDestroyed && pComponent.gameObject.activeInHierarchy)
			{
				CallMessage(pComponent, "OnEnable");
				if (pComponent is Animation)
					((Animation)pComponent).OnEnabled();
			}
		}

		internal static void PropagateActive(GameObject pGameObject, bool bActive)
		{
			foreach (Component pComponent in pGameObject.pComponentList.ToArray())
			{
				if (pComponent.bDestroyed)
					continue;
				if (bActive)
				{
					if (nBuildDepth > 0 && !pComponent.bAwoken)
					{
						if (!pPendingAwakeList.Contains(pComponent))
							pPendingAwakeList.Add(pComponent);
						continue;
					}
					Wake(pComponent);
				}
				else
				{
					Behaviour pBehaviour = pComponent as Behaviour;
					if (pComponent is MonoBehaviour)
						StopCoroutines((MonoBehaviour)pComponent, pCoroutine => true);
					if (pBehaviour != null && pBehaviour.enabled && pComponent.bAwoken)
						CallMessage(pComponent, "OnDisable");
				}
			}
			foreach (Transform pChild in pGameObject.transform.pChildList.ToArray())
				if (pChild.gameObject.activeSelf)
					PropagateActive(pChild.gameObject, bActive);
		}

		#endregion

		#region Builders

		public static void RegisterScene(string sSceneName, Action pBuilder)
		{
			pSceneBuilderDict[sSceneName] = pBuilder;
		}

		/// <summary>
		/// The builder fills the root object of each copy; Resources.Load(sPath) gives the prefab.
		/// </summary>
		public static void RegisterPrefab(string sPath, Action<GameObject> pBuilder)
		{
			pPrefabBuilderDict[sPath] = pBuilder;
		}

		internal static bool HasScene(string sSceneName)
		{
			return pSceneBuilderDict.ContainsKey(sSceneName);
		}

		internal static GameObject LoadPrefab(string sPath)
		{
			GameObject pPrefab;
			if (pPrefabDict.TryGetValue(sPath, out pPrefab))
				return pPrefab;
			Action<GameObject> pBuilder;
			if (!pPrefabBuilderDict.TryGetValue(sPath, out pBuilder))
				return null;
			pPrefab = new GameObject(sPath.Substring(sPath.LastIndexOf('/') + 1), false);
			pPrefab.pPrefabBuilder = pBuilder;
			pPrefabDict[sPath] = pPrefab;
			return pPrefab;
		}

		internal static GameObject BuildPrefab(GameObject pPrefab)
		{
			GameObject pCopy = null;
			Build(() =>
			{
				pCopy = new GameObject(pPrefab.name + "(Clone)");
				pPrefab.pPrefabBuilder(pCopy);
			});
			return pCopy;
		}

		/// <summary>
		/// Runs a builder, then sends Awake and OnEnable to what it made, in creation order.
		/// </summary>
		public static void Build(Action pBuilder)
		{
			nBuildDepth++;
			try
			{
				pBuilder();
			}
			finally
			{
				nBuildDepth--;
			}
			if (nBuildDepth > 0)
				return;
			while (pPendingAwakeList.Count > 0)
			{
				Component[] pPendingArray = pPendingAwakeList.ToArray();
				pPendingAwakeList.Clear();
				foreach (Component pComponent in pPendingArray)
					if (!pComponent.bDestroyed && !pComponent.bAwoken && pComponent.gameObject.activeInHierarchy)
						Wake(pComponent);
			}
		}

		internal static AsyncOperation RequestLevel(string sLevelName)
		{
			if (!HasScene(sLevelName))
			{
				Debug.LogError("Scene '" + sLevelName + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			sPendingLevel = sLevelName;
			pPendingOperation = new AsyncOperation();
			return pPendingOperation;
		}

		/// <summary>
		/// Loads a scene now, as if a frame had just ended with the request.
		/// </summary>
		public static void LoadScene(string sLevelName)
		{
			if (RequestLevel(sLevelName) != null)
			{
				LoadPendingLevel();
				DestroyQueued();
			}
		}

		private static void LoadPendingLevel()
		{
			string sLevelName = sPendingLevel;
			AsyncOperation pOperation = pPendingOperation;
			sPendingLevel = null;
			pPendingOperation = null;

			foreach (GameObject pGameObject in pGameObjectList.ToArray())
				if (!pGameObject.bDestroyed && pGameObject.transform.parent == null && !pGameObject.bKeepOnLoad)
					DestroyNow(pGameObject);
			Application.sLoadedLevelName = sLevelName;
			Build(pSceneBuilderDict[sLevelName]);
			pOperation.bIsDone = true;
		}

		#endregion

		#region Messages

		/// <summary>
		/// The most derived method of that name, public or private, with that many parameters.
		/// </summary>
		internal static MethodInfo FindMethod(Type pType, string sMethodName, int nParameterCount, object pArgument = null)
		{
			string sKey = pType.FullName + ":" + sMethodName + ":" + nParameterCount + ":" + (pArgument == null ? "" : pArgument.GetType().FullName);
			MethodInfo pFound;
			if (pMethodDict.TryGetValue(sKey, out pFound))
				return pFound;
			for (Type pCurrent = pType; pCurrent != null && pFound == null; pCurrent = pCurrent.BaseType)
			{
				foreach (MethodInfo pMethod in pCurrent.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (pMethod.Name != sMethodName || pMethod.GetParameters().Length != nParameterCount || pMethod.ContainsGenericParameters)
						continue;
					if (nParameterCount == 1)
					{
						Type pParameterType = pMethod.GetParameters()[0].ParameterType;
						if (pArgument == null ? pParameterType.IsValueType : !pParameterType.IsInstanceOfType(pArgument))
							continue;
					}
					pFound = pMethod;
					break;
				}
			}
			pMethodDict[sKey] = pFound;
			return pFound;
		}

		internal static void CallMessage(Component pComponent, string sMethodName)
		{
			if (!(pComponent is MonoBehaviour))
				return;
			MethodInfo pMethod = FindMethod(pComponent.GetType(), sMethodName, 0);
			if (pMethod != null)
				Invoke((MonoBehaviour)pComponent, pMethod, null);
		}

		/// <summary>
		/// An exception thrown by a script is printed as one line and the frame goes on; a method
		/// that returns an enumerator starts as a coroutine.
		/// </summary>
		internal static void Invoke(MonoBehaviour pBehaviour, MethodInfo pMethod, object[] pArgumentArray)
		{
			object pResult;
			try
			{
				pResult = pMethod.Invoke(pBehaviour, pArgumentArray);
			}
			catch (TargetInvocationException pException)
			{
				LogException(pException.InnerException ?? pException);
				return;
			}
			if (pResult is IEnumerator)
				pBehaviour.StartCoroutine((IEnumerator)pResult);
		}

		internal static void LogException(Exception pException)
		{
			string sWhere = pException.TargetSite == null ? "" : " (at " + pException.TargetSite.DeclaringType?.Name + "." + pException.TargetSite.Name + ")";
			Write("[Exception] " + pException.GetType().Name + ": " + pException.Message + sWhere);
		}

		internal static void Write(string sLine)
		{
			pLogList.Add(sLine);
			if (bEcho)
				Console.WriteLine(sLine);
		}

		/// <summary>
		/// Sends a message with one value to an object, as the engine does for its own events.
		/// </summary>
		public static void Send(GameObject pGameObject, string sMethodName, object pValue = null)
		{
			pGameObject.SendMessage(sMethodName, pValue, SendMessageOptions.DontRequireReceiver);
		}

		#endregion

		#region Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour pOwner, IEnumerator pRoutine, string sMethodName)
		{
			if (pOwner.gameObject != null && !pOwner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + pOwner.name + "' is inactive!");
				return null;
			}
			Coroutine pCoroutine = new Coroutine(pOwner, pRoutine, sMethodName);
			pCoroutineList.Add(pCoroutine);
			Step(pCoroutine);
			return pCoroutine;
		}

		internal static void StopCoroutines(MonoBehaviour pOwner, Predicate<Coroutine> pMatch)
		{
			foreach (Coroutine pCoroutine in pCoroutineList.ToArray())
				if (pCoroutine.pOwner == pOwner && pMatch(pCoroutine))
					Finish(pCoroutine);
		}

		private static void Step(Coroutine pCoroutine)
		{
			if (pCoroutine.bDone)
				return;
			bool bMore;
			try
			{
				bMore = pCoroutine.pRoutine.MoveNext();
			}
			catch (Exception pException)
			{
				LogException(pException);
				bMore = false;
			}
			if (pCoroutine.bDone)
				return;
			if (!bMore)
			{
				Finish(pCoroutine);
				return;
			}

			pCoroutine.nYieldFrame = nFrameCount;
			pCoroutine.pWaitFor = pCoroutine.pRoutine.Current;
			if (pCoroutine.pWaitFor is WaitForSeconds)
				pCoroutine.fWakeTime = Time.time + ((WaitForSeconds)pCoroutine.pWaitFor).fSeconds;
			else if (pCoroutine.pWaitFor is IEnumerator)
				pCoroutine.pWaitFor = StartCoroutine(pCoroutine.pOwner, (IEnumerator)pCoroutine.pWaitFor, null);
			Coroutine pChild = pCoroutine.pWaitFor as Coroutine;
			if (pChild != null && !pChild.bDone)
				pChild.pWaiterList.Add(pCoroutine);
		}

		/// <summary>
		/// Ends a coroutine, and resumes at once those that were waiting for it.
		/// </summary>
		private static void Finish(Coroutine pCoroutine)
		{
			if (pCoroutine.bDone)
				return;
			pCoroutine.bDone = true;
			pCoroutineList.Remove(pCoroutine);
			foreach (Coroutine pWaiter in pCoroutine.pWaiterList.ToArray())
				if (pWaiter.pWaitFor == pCoroutine)
					Step(pWaiter);
		}

		private static bool IsReady(Coroutine pCoroutine, bool bEndOfFrame)
		{
			object pWaitFor = pCoroutine.pWaitFor;
			if (pWaitFor is WaitForEndOfFrame)
				return bEndOfFrame;
			if (bEndOfFrame || pCoroutine.nYieldFrame >= nFrameCount)
				return false;
			if (pWaitFor is WaitForSeconds)
				return Time.time >= pCoroutine.fWakeTime;
			if (pWaitFor is Coroutine)
				return ((Coroutine)pWaitFor).bDone;
			if (pWaitFor is AsyncOperation)
				return ((AsyncOperation)pWaitFor).isDone;
			if (pWaitFor is WWW)
				return ((WWW)pWaitFor).isDone;
			return true;
		}

		private static void ResumeCoroutines(bool bEndOfFrame)
		{
			foreach (Coroutine pCoroutine in pCoroutineList.ToArray())
				if (!pCoroutine.bDone && IsReady(pCoroutine, bEndOfFrame))
					Step(pCoroutine);
		}

		#endregion

		#region Frame

		/// <summary>
		/// One frame of fDeltaTime unscaled seconds: new behaviours' Start, Update, coroutines,
		/// LateUpdate, end-of-frame waits, destroys, then a requested scene load.
		/// </summary>
		public static void Frame(float fDeltaTime)
		{
			nFrameCount++;
			Time.Advance(fDeltaTime);
			foreach (Component pComponent in pComponentList.ToArray())
				if (pComponent is ITicked && !pComponent.bDestroyed)
					((ITicked)pComponent).Tick(fDeltaTime);

			Component[] pComponentArray = pComponentList.ToArray();
			foreach (Component pComponent in pComponentArray)
			{
				if (IsRunning(pComponent) && !pComponent.bStarted)
				{
					pComponent.bStarted = true;
					CallMessage(pComponent, "Start");
				}
			}
			CallRunning(pComponentArray, "Update");
			ResumeCoroutines(false);
			CallRunning(pComponentArray, "LateUpdate");
			ResumeCoroutines(true);
			Input.EndFrame();

			foreach (KeyValuePair<Object, float> pPair in pTimedDestroyList.ToArray())
			{
				if (Time.time >= pPair.Value)
				{
					pTimedDestroyList.Remove(pPair);
					pDestroyList.Add(pPair.Key);
				}
			}
			DestroyQueued();
			if (sPendingLevel != null)
			{
				LoadPendingLevel();
				DestroyQueued();
			}
		}

		/// <summary>
		/// What was destroyed while a scene loaded goes before the next frame, so it never starts.
		/// </summary>
		private static void DestroyQueued()
		{
			while (pDestroyList.Count > 0)
			{
				Object pObject = pDestroyList[0];
				pDestroyList.RemoveAt(0);
				DestroyNow(pObject);
			}
		}

		public static void Run(float fSeconds, float fDeltaTime = 1f / 60f)
		{
			for (float fTime = 0f; fTime < fSeconds - 0.0001f && !bQuit; fTime += fDeltaTime)
				Frame(fDeltaTime);
		}

		private static bool IsRunning(Component pComponent)
		{
			MonoBehaviour pBehaviour = pComponent as MonoBehaviour;
			return pBehaviour != null && !pBehaviour.bDestroyed && pBehaviour.bAwoken && pBehaviour.enabled && pBehaviour.gameObject.activeInHierarchy;
		}

		private static void CallRunning(Component[] pComponentArray, string sMethodName)
		{
			foreach (Component pComponent in pComponentArray)
				if (IsRunning(pComponent) && pComponent.bStarted)
					CallMessage(pComponent, sMethodName);
		}

		#endregion

		#region Destroy

		internal static void QueueDestroy(Object pObject, float fTime)
		{
			if (fTime > 0f)
				pTimedDestroyList.Add(new KeyValuePair<Object, float>(pObject, Time.time + fTime));
			else if (!pDestroyList.Contains(pObject))
				pDestroyList.Add(pObject);
		}

		/// <summary>
		/// OnDisable while it was active, then OnDestroy for whatever had woken; children go too.
		/// </summary>
		internal static void DestroyNow(Object pObject)
		{
			if (pObject.bDestroyed)
				return;
			GameObject pGameObject = pObject as GameObject;
			if (pGameObject == null)
			{
				DestroyComponent((Component)pObject, true);
				return;
			}
			bool bWasActive = pGameObject.activeInHierarchy;
			foreach (Component pComponent in pGameObject.pComponentList.ToArray())
				DestroyComponent(pComponent, bWasActive);
			foreach (Transform pChild in pGameObject.transform.pChildList.ToArray())
				DestroyNow(pChild.gameObject);
			if (pGameObject.transform.parent != null)
				pGameObject.transform.parent.pChildList.Remove(pGameObject.transform);
			pGameObject.bDestroyed = true;
			pGameObjectList.Remove(pGameObject);
		}

		private static void DestroyComponent(Component pComponent, bool bWasActive)
		{
			if (pComponent.bDestroyed)
				return;
			if (pComponent is MonoBehaviour)
				StopCoroutines((MonoBehaviour)pComponent, pCoroutine => true);
			Behaviour pBehaviour = pComponent as Behaviour;
			if (pBehaviour != null && pBehaviour.enabled && pComponent.bAwoken && bWasActive && pComponent.gameObject.activeInHierarchy)
				CallMessage(pComponent, "OnDisable");
			if (pComponent.bAwoken)
				CallMessage(pComponent, "OnDestroy");
			pComponent.bDestroyed = true;
			pComponentList.Remove(pComponent);
			if (!(pComponent is Transform))
				pComponent.gameObject.pComponentList.Remove(pComponent);
		}

		#endregion
	}

	/// <summary>
	/// A component whose state follows time, advanced by the frame loop before the scripts run.
	/// </summary>
	internal interface ITicked
	{
		void Tick(float fUnscaledDeltaTime);
	}
}
