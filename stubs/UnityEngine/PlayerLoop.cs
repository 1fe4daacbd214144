// Stand-in for the Unity engine: the player's frame loop. A host calls RunFrame() once per frame; each frame advances
// game time by a fixed frame time (scaled by Time.timeScale), so runs repeat exactly, and runs the physics steps
// (FixedUpdate), Start for new scripts, Update, coroutines, animation, LateUpdate, end-of-frame work (level loads) and the
// destructions asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		// Seconds per frame; 0 (the default) follows Application.targetFrameRate, or 1/60 s while that is unset.
		public static float frameTime;
		static float FrameTime { get { return frameTime > 0f ? frameTime : 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); } }
		public static bool quitRequested;	// set by Application.Quit
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		// The builder creates the scene's objects when a level of that name is loaded; their Awake and OnEnable
		// follow once the builder has returned.
		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		internal static readonly List<Object> objects = new List<Object>();
		internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<AsyncOperation, Action>> endOfFrame = new List<KeyValuePair<AsyncOperation, Action>>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		static readonly List<Component> pending = new List<Component>();
		static int holdWake;
		internal static int loadingAssets;
		internal static bool inFixed, inFrame;

		const int FixedPhase = 0, UpdatePhase = 1, EndPhase = 2;

		public static void RunFrame()
		{
			inFrame = true;
			Time.frameCount++;
			float dt = FrameTime;
			Time.delta = dt * Time.timeScale;
			Time.now += Time.delta;
			Time.real += dt;
			Input.NextFrame();
			StartScripts();
			while (Time.fixedNow + Time.fixedDeltaTime <= Time.now)
			{
				Time.fixedNow += Time.fixedDeltaTime;
				inFixed = true;
				Call("FixedUpdate");
				Resume(FixedPhase);
				Physics.Step();
				inFixed = false;
			}
			StartScripts();
			Call("Update");
			Resume(UpdatePhase);
			Animation.Advance(Time.deltaTime);
			Call("LateUpdate");
			Resume(EndPhase);
			EndFrame();
			inFrame = false;
		}

		// Sends a message (e.g. "OnApplicationPause", true) to every running script, as the engine does for player events.
		public static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour mb in Running()) if (mb.awoken) Send(mb, message, args);
		}

		// Runs work at the end of this frame (or at once outside a frame); the operation reports when it is done.
		internal static AsyncOperation Defer(Action work)
		{
			AsyncOperation op = new AsyncOperation();
			if (inFrame) endOfFrame.Add(new KeyValuePair<AsyncOperation, Action>(op, work));
			else { work(); op.done = true; }
			return op;
		}

		// Creates objects as a whole (a scene, a copy): Awake and OnEnable follow once all of them exist.
		internal static void Build(Action build)
		{
			holdWake++;
			try { build(); }
			finally { holdWake--; }
			if (holdWake > 0) return;
			Component[] woken = pending.ToArray();
			pending.Clear();
			foreach (Component c in woken) Wake(c);
		}

		static void EndFrame()
		{
			while (endOfFrame.Count > 0)
			{
				KeyValuePair<AsyncOperation, Action> work = endOfFrame[0];
				endOfFrame.RemoveAt(0);
				work.Value();
				work.Key.done = true;
			}
			foreach (KeyValuePair<Object, double> d in destroyQueue.ToArray())
				if (d.Value <= Time.now)
				{
					destroyQueue.Remove(d);
					d.Key.DestroyNow();
				}
			objects.RemoveAll(o => o.destroyed);
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			foreach (Object o in objects.ToArray())
				if (o is MonoBehaviour mb && !mb.destroyed && mb.enabledSelf && !mb.asset && mb.gameObject.activeInHierarchy) yield return mb;
		}

		static void StartScripts()
		{
			foreach (MonoBehaviour mb in Running())
				if (mb.awoken && !mb.started)
				{
					mb.started = true;
					if (Send(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
				}
		}

		static void Call(string message, params object[] args)
		{
			foreach (MonoBehaviour mb in Running())
				if (mb.started && !mb.destroyed && mb.enabledSelf && mb.gameObject.activeInHierarchy) Send(mb, message, args);
		}

		// The most derived method of that name, whatever its access, as the engine finds it.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && !m.IsGenericMethod && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			return methods[key] = found;
		}

		// Calls a script's message method; an exception is logged and the loop goes on, as in the engine.
		internal static object Send(Object target, string message, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), message);
			if (m == null) return null;
			int n = m.GetParameters().Length;
			try { return m.Invoke(target, n == 0 ? null : args != null && args.Length == n ? args : new object[n]); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		internal static void Wake(Component c)
		{
			if (holdWake > 0) pending.Add(c);
			else if (!c.gameObject.asset && c.gameObject.activeInHierarchy) WakeOne(c);
		}

		internal static void Wake(GameObject go)
		{
			if (go.asset || go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Wake(c);
			foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
		}

		static void WakeOne(Component c)
		{
			if (c is Animation anim && anim.enabledSelf) anim.Activated();
			if (!(c is MonoBehaviour mb) || mb.destroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.enabledSelf && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.onEnabled = true;
				Send(mb, "OnEnable");
			}
		}

		static void Sleep(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, null);
					Disable(mb);
				}
			foreach (Transform child in go.transform.children.ToArray()) Sleep(child.gameObject);
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.onEnabled) return;
			mb.onEnabled = false;
			Send(mb, "OnDisable");
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (active) Wake(go);
			else Sleep(go);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabledSelf) WakeOne(mb);
			else Disable(mb);
		}

		internal static void Unload(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			StopCoroutines(mb, null);
			Disable(mb);
			if (mb.awoken) Send(mb, "OnDestroy");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string method)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)owner && (method == null || c.method == method))
				{
					c.stopped = true;
					coroutines.Remove(c);
				}
		}

		static void Step(Coroutine c)
		{
			c.frame = Time.frameCount;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (c.stopped) return;
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
				foreach (Coroutine waiting in coroutines.ToArray()) if (waiting.wait == c && !waiting.stopped) Step(waiting);
				return;
			}
			object yielded = c.routine.Current;
			if (yielded is IEnumerator nested) yielded = c.owner.StartCoroutine(nested);
			c.wait = yielded;
			if (yielded is WaitForSeconds w) c.resumeAt = Time.now + w.seconds;
		}

		static void Resume(int phase)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.stopped && !c.done && Ready(c, phase)) Step(c);
		}

		static bool Ready(Coroutine c, int phase)
		{
			object w = c.wait;
			if (w is WaitForFixedUpdate) return phase == FixedPhase;
			if (w is WaitForEndOfFrame) return phase == EndPhase;
			if (phase != UpdatePhase || c.frame >= Time.frameCount) return false;
			if (w is Coroutine k) return k.done;
			if (w is WaitForSeconds) return Time.now >= c.resumeAt;
			if (w is WWW www) return www.isDone;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}
	}
}
