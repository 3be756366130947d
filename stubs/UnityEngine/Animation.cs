// Stand-in for the Unity engine's legacy animation (UnityEngine.Animation), not the engine itself:
// nothing moves; a component plays the clips the host added, is playing until the clip's length
// in scaled time has passed (unless it loops), and keeps each state's normalized time.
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

	public sealed class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public sealed class AnimationState
	{
		internal AnimationClip pClip;
		public float time;

		public string name { get { return pClip.name; } }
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

		void ITicked.Tick(float fUnscaledDeltaTime)
		{
			if (pPlaying == null || !enabled)
				return;
			pPlaying.time += Time.deltaTime;
			if (pPlaying.wrapMode != WrapMode.Loop && pPlaying.time >= pPlaying.length)
			{
				pPlaying.time = pPlaying.length;
				pPlaying = null;
			}
		}
	}
}
