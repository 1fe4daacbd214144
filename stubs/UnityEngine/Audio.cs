// Stand-in for the Unity engine: audio sources keep their settings, play state and play time; a clip that doesn't loop
// ends at its length (time runs unscaled, as the engine's audio does). No sound is made: starting a clip prints it.
using System;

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
		bool playing, paused;
		float played;		// seconds of the clip played up to the last Play or Pause
		float playedFrom;	// Time.realtimeSinceStartup at the last Play

		// Playing from Play() until Stop() or Pause(), or until a clip that doesn't loop reaches its length.
		public bool isPlaying { get { return playing && clip != null && (loop || PlayTime() < clip.length); } }

		float PlayTime() { return played + (playing ? (Time.realtimeSinceStartup - playedFrom) * Math.Abs(pitch) : 0f); }

		// Resumes a paused clip, else starts the clip from its beginning.
		public void Play()
		{
			if (!paused && clip != null) Console.WriteLine("AudioSource " + name + ": plays " + clip.name);
			played = paused ? played : 0f;
			paused = false;
			playing = clip != null;
			playedFrom = Time.realtimeSinceStartup;
		}

		public void Pause() { played = PlayTime(); paused = playing; playing = false; }
		public void Stop() { playing = paused = false; played = 0f; }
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
