// Stand-in for the Unity engine's sound (UnityEngine.AudioSource, AudioClip), not the engine itself:
// nothing is heard; a source only keeps its state, and a non-looping clip ends after its length
// (at its pitch, in unscaled time).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string sName, int nLengthSamples, int nChannels, int nFrequency, bool bStream)
		{
			return new AudioClip { name = sName, length = (float)nLengthSamples / nFrequency };
		}
	}

	public sealed class AudioSource : Behaviour, ITicked
	{
		private bool bPlaying;

		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public float time;
		private bool bPaused;

		public bool isPlaying { get { return bPlaying; } }

		public void Play()
		{
			time = 0f;
			bPaused = false;
			bPlaying = clip != null;
		}

		public void Stop()
		{
			bPlaying = false;
			bPaused = false;
			time = 0f;
		}

		public void Pause()
		{
			bPaused = bPlaying;
			bPlaying = false;
		}

		public void UnPause()
		{
			bPlaying = bPaused;
			bPaused = false;
		}

		void ITicked.Tick(float fUnscaledDeltaTime)
		{
			if (!bPlaying)
				return;
			time += fUnscaledDeltaTime * pitch;
			if (!loop && time >= clip.length)
				Stop();
		}
	}
}
