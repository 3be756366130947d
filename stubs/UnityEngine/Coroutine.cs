// Stand-in for the Unity engine's coroutine types (UnityEngine.Coroutine and the yield
// instructions), not the engine itself; the frame loop in EngineHost resumes them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour pOwner;
		internal readonly IEnumerator pRoutine;
		internal readonly string sMethodName;
		internal readonly List<Coroutine> pWaiterList = new List<Coroutine>();
		internal object pWaitFor;
		internal float fWakeTime;
		internal int nYieldFrame;
		internal bool bDone;

		internal Coroutine(MonoBehaviour pOwner, IEnumerator pRoutine, string sMethodName)
		{
			this.pOwner = pOwner;
			this.pRoutine = pRoutine;
			this.sMethodName = sMethodName;
		}
	}

	/// <summary>
	/// Waits in scaled time, so it never ends while Time.timeScale is 0.
	/// </summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float fSeconds;

		public WaitForSeconds(float fSeconds)
		{
			this.fSeconds = fSeconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool bIsDone;

		public bool isDone { get { return bIsDone; } }
	}
}
