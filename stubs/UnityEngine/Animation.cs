// Stand-in for the Unity engine's legacy animation (UnityEngine.Animation), not the engine itself:
// nothing moves; a component plays the clips the host added, is playing until the clip's length
// in scaled time has passed (unless it loops), keeps each state's normalized time, and sends each
// clip event's function to its object when the clip passes the event's time.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		ClampForever = 8
	}

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public sealed class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> pEventList = new List<AnimationEvent>();

		public float length;
		public WrapMode wrapMode;

		public void AddEvent(AnimationEvent pEvent)
		{
			pEventList.Add(pEvent);
		}
	}

	public sealed class AnimationState
	{
		internal AnimationClip pClip;
		public float time;

		public float length { get { return pClip.length; } }
		public WrapMode wrapMode { get { return pClip.wrapMode; } }

		public float normalizedTime
		{
			get { return pClip.length > 0f ? time / pClip.length : 0f; }
			set { time = value * pClip.length; }
		}
	}

	public sealed class Animation : Behaviour, ITicked
	{
		private readonly Dictionary<string, AnimationState> pStateDict = new Dictionary<string, AnimationState>();
		private AnimationState pPlaying;

		public AnimationClip clip;
		public bool playAutomatically = true;

		public bool isPlaying { get { return pPlaying != null; } }

		public AnimationState this[string sName]
		{
			get
			{
				AnimationState pState;
				return pStateDict.TryGetValue(sName, out pState) ? pState : null;
			}
		}

		public void AddClip(AnimationClip pClip, string sNewName)
		{
			pClip.name = sNewName;
			pStateDict[sNewName] = new AnimationState { pClip = pClip };
			if (clip == null)
				clip = pClip;
		}

		public AnimationClip GetClip(string sName)
		{
			AnimationState pState = this[sName];
			return pState == null ? null : pState.pClip;
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string sName)
		{
			AnimationState pState = this[sName];
			if (pState == null)
				return false;
			pState.time = 0f;
			pPlaying = pState;
			return true;
		}

		public void Stop()
		{
			pPlaying = null;
		}

		public void Sample()
		{
		}

		/// <summary>
		/// Called by the engine each time the object wakes or is enabled.
		/// </summary>
		internal void OnEnabled()
		{
			if (playAutomatically)
				Play();
		}

		void ITicked.Tick(float fUnscaledDeltaTime)
		{
			if (pPlaying == null || !enabled || !gameObject.activeInHierarchy)
				return;
			AnimationState pState = pPlaying;
			float fFrom = pState.time;
			pState.time += Time.deltaTime;
			if (pState.wrapMode != WrapMode.Loop && pState.time >= pState.length)
			{
				pState.time = pState.length;
				pPlaying = null;
			}
			foreach (AnimationEvent pEvent in pState.pClip.pEventList.ToArray())
				if (pEvent.time > fFrom && pEvent.time <= pState.time)
					gameObject.SendMessage(pEvent.functionName, null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
