// Stand-in for the Unity engine: audio sources keep their settings and play state; no sound is made.
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public sealed class AudioClip : Object
	{
		public float length;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public float pan;
		public bool loop;
		public int priority = 128;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public float dopplerLevel = 1f;
		public bool bypassEffects;
		public bool ignoreListenerVolume;
		public AudioRolloffMode rolloffMode;
		bool playing;

		// Playing from Play() until Stop() or Pause(); nothing ends a clip on its own.
		public bool isPlaying { get { return playing; } }

		public void Play() { playing = clip != null; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
	}

	public sealed class AudioListener : Behaviour
	{
		public static bool pause;
	}

	public sealed class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency = 5000f;
	}

	public sealed class AudioDistortionFilter : Behaviour { }
}
