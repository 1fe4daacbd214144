// Stand-in for the Unity engine: legacy animation keeps its clips and the play state, time, weight and speed
// of each; no bones move. The time of a playing clip of some length runs with the game's time, and the clip's events
// call their function on the object's scripts as the time passes them (e.g. a screen's clip that despawns it at its
// end); the default clip plays when the object becomes active.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public sealed class AnimationClip : Object
	{
		public float length;
		public AnimationEvent[] events = new AnimationEvent[0];
	}

	// A call that a clip makes at a time of its own: the function of that name on the animated object's scripts.
	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public bool enabled;
		public float time;
		public float speed = 1f;
		public float weight;
		public int layer;
		public AnimationBlendMode blendMode;
		public readonly List<Transform> mixingTransforms = new List<Transform>();

		public float length { get { return clip != null ? clip.length : 0f; } }

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		public void AddMixingTransform(Transform mix) { mixingTransforms.Add(mix); }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;				// the default clip
		public bool playAutomatically = true;	// the default clip plays when the object becomes active

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		public int GetClipCount() { return states.Count; }

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null)
			{
				s = new AnimationState { name = newName };
				states.Add(s);
			}
			s.clip = clip;
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		// Starts the state from its beginning (unless it is already playing) and stops the others that mode names.
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			StopOthers(s, mode);
			if (!s.enabled) s.time = 0f;
			s.enabled = true;
			s.weight = 1f;
			return true;
		}

		// Nothing blends here: the fade ends at once, as Play with the state kept where it is.
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

		public void Stop(string name) { AnimationState s = this[name]; if (s != null) Stop(s); }

		void StopOthers(AnimationState keep, PlayMode mode)
		{
			foreach (AnimationState s in states)
				if (s != keep && (mode == PlayMode.StopAll || s.layer == keep.layer)) Stop(s);
		}

		// The object became active: its default clip plays from the start.
		internal void Activated()
		{
			if (!playAutomatically || clip == null) return;
			AddClip(clip, clip.name);
			Stop(clip.name);
			Play(clip.name);
		}

		// One frame: the playing states of the active animations advance, and the events that they pass are called.
		internal static void Advance(float deltaTime)
		{
			foreach (Object o in PlayerLoop.objects.ToArray())
				if (o is Animation a && !a.destroyed && a.enabledSelf && !a.gameObject.asset && a.gameObject.activeInHierarchy)
					foreach (AnimationState s in a.states.ToArray())
					{
						if (!s.enabled || s.length <= 0f) continue;
						float from = s.time;
						s.time += deltaTime * s.speed;
						foreach (AnimationEvent e in s.clip.events)
							if (e.time > from && e.time <= s.time && a.gameObject.activeInHierarchy)
								foreach (Component c in a.gameObject.components.ToArray())
									if (c is MonoBehaviour) PlayerLoop.Send(c, e.functionName);
					}
		}

		static void Stop(AnimationState s)
		{
			s.enabled = false;
			s.time = 0f;
			s.weight = 0f;
		}
	}
}
