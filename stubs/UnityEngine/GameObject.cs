// Stand-in for the Unity engine: a scene object holding components, with its own active state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;	// DontDestroyOnLoad on the root
		bool self = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			asset = PlayerLoop.loadingAssets > 0;
			Attach(new Transform());
			foreach (Type type in components) AddComponent(type);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public bool activeSelf { get { return self; } internal set { self = value; } }
		public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			if (was != activeInHierarchy) PlayerLoop.ActiveChanged(this, !was);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			c.asset = asset;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && GetComponent(t) == null) AddComponent(t);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			PlayerLoop.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>() { return Convert<T>(GetComponents(typeof(T))); }
		public Component[] GetComponents(Type type) { return Collect(type, false, false).ToArray(); }

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component GetComponentInChildren(Type type)
		{
			List<Component> found = Collect(type, true, false);
			return found.Count > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Convert<T>(GetComponentsInChildren(typeof(T), includeInactive)); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Collect(type, true, includeInactive).ToArray(); }

		// Depth first: this object, then its children in order; inactive objects only when asked for.
		List<Component> Collect(Type type, bool children, bool includeInactive, List<Component> found = null)
		{
			found = found ?? new List<Component>();
			if (children && !includeInactive && !activeInHierarchy) return found;
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			if (children) foreach (Transform child in transform.children) child.gameObject.Collect(type, true, includeInactive, found);
			return found;
		}

		static T[] Convert<T>(Component[] found)
		{
			T[] result = new T[found.Length];
			for (int i = 0; i < found.Length; i++) result[i] = (T)(object)found[i];
			return result;
		}

		// Active scene objects only; a name with slashes is a path (from a root object when it starts with one).
		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject go in Scene())
			{
				if (go.name != path[0] || !go.activeInHierarchy || name.StartsWith("/") && go.transform.parent != null) continue;
				if (path.Length == 1) return go;
				Transform t = go.transform.Find(path[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Scene()) if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}

		internal static List<GameObject> Scene()
		{
			List<GameObject> found = new List<GameObject>();
			foreach (Object o in PlayerLoop.objects.ToArray()) if (o is GameObject go && !go.destroyed && !go.asset) found.Add(go);
			return found;
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			if (activeInHierarchy) PlayerLoop.ActiveChanged(this, false);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			for (int i = components.Count - 1; i >= 1; i--) components[i].DestroyNow();
			transform.AttachTo(null);
			transform.destroyed = true;
			destroyed = true;
		}
	}
}
