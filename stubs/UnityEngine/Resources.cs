// Stand-in for the Unity engine: assets loaded by name from the game's data folder (Resources.folder, else the
// environment variable UNITY_RESOURCES_DIR, else the first "001_Assets/Resources" found above the program or the
// current folder).
//   <path>.json  an asset: {"$type": "<class name>", <serialized fields>...}, "$type" optional when the caller names the
//                type. A prefab: {"$type": "GameObject", "name", "tag", "layer" (number or name), "active", "position", "rotation",
//                "scale", "components": [{"$type": "<component class>", <fields>...}], "children": [<same shape>]}.
//                Fields are the ones the engine serializes (public or [SerializeField]). A field holding an engine
//                object takes a string: "./child/grandchild" (or "." for the root) names an object inside the same
//                prefab (the field's component on it), any other string is an asset path loaded with the field's type.
//                A placeholder with field values: {"$type": "<component class>", <fields>..., "children": [{"name":
//                "<child>", "position", "components": [...]}]} (the children that the placeholder made, placed or given
//                more components).
//   <path>.*     any file asked for as a TextAsset (its text).
// A prefab with no data file is a blank placeholder: a GameObject named after it carrying the component of that name
// and a child object for each serialized public field of a component (or GameObject) type, wired to that field; the
// children that carry a collider each stand in a place of their own on the screen.
// Other engine asset types (textures, sounds, ...) with no data file are blank objects of that name; game data assets
// (ScriptableObjects) with no data file are missing (null), as in the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public sealed class Resources
	{
		static string dir;
		static Dictionary<string, string> files;	// lower-case path without extension -> file
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static GameObject prefabRoot;	// the prefab whose fields are being read
		internal static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
		{
			ContractResolver = new FieldResolver(),
			Converters = { new ObjectReference() },
			ObjectCreationHandling = ObjectCreationHandling.Replace,
		});

		public static string folder
		{
			get { return dir = dir ?? Environment.GetEnvironmentVariable("UNITY_RESOURCES_DIR") ?? Above(AppContext.BaseDirectory) ?? Above(Directory.GetCurrentDirectory()); }
			set { dir = value; files = null; loaded.Clear(); }
		}

		static string Above(string start)
		{
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				string candidate = Path.Combine(d.FullName, "001_Assets", "Resources");
				if (Directory.Exists(candidate)) return candidate;
			}
			return null;
		}

		static string FindFile(string path, bool anyExtension)
		{
			if (files == null)
			{
				files = new Dictionary<string, string>();
				if (folder != null)
					foreach (string f in Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => Path.GetExtension(f) != ".json"))
					{
						string key = Path.ChangeExtension(Path.GetRelativePath(folder, f), null).Replace('\\', '/').ToLowerInvariant();
						if (!files.ContainsKey(key)) files[key] = f;
					}
			}
			return files.TryGetValue(path.ToLowerInvariant(), out string file) && (anyExtension || file.EndsWith(".json")) ? file : null;
		}

		// A class named so: the game's first, then the engine's, then the system's.
		internal static Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type type)) return type;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().OrderBy(Rank))
			{
				Type[] all;
				try { all = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
				type = all.FirstOrDefault(t => t.Name == name || t.FullName == name);
				if (type != null) break;
			}
			return types[name] = type;
		}

		static int Rank(Assembly a)
		{
			string n = a.GetName().Name;
			return n == "UnityEngine" ? 1 : n.StartsWith("System") || n.StartsWith("Microsoft") || n == "mscorlib" || n == "netstandard" || n.StartsWith("Newtonsoft") || n.StartsWith("xunit") ? 2 : 0;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance;
			string file = type == typeof(TextAsset) ? FindFile(path, true) : FindFile(path, false);
			bool prefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
			string key = path.ToLowerInvariant() + "|" + (type == typeof(TextAsset) ? "text" : file != null || prefab ? "" : type.FullName);
			if (!loaded.TryGetValue(key, out Object asset) || asset == null) loaded[key] = asset = Read(path, type, file);
			if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) asset = go.GetComponent(type);
			return asset != null && type.IsInstanceOfType(asset) ? asset : null;
		}

		static Object Read(string path, Type type, string file)
		{
			string name = Path.GetFileName(path);
			if (type == typeof(TextAsset)) return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = name, asset = true };
			return file == null ? Blank(name, type) : Read(JObject.Parse(File.ReadAllText(file)), name, type);
		}

		internal static Object Read(JObject data, string name, Type type)
		{
			Type declared = data["$type"] != null ? FindType((string)data["$type"]) : data["components"] != null || data["children"] != null ? typeof(GameObject) : type;
			if (declared == typeof(GameObject)) return Prefab(data, name, null);
			if (typeof(Component).IsAssignableFrom(declared)) return Prefab(data, name, declared);
			Object result = CreateAsset(declared);
			if (result == null) return null;
			result.name = name;
			Populate(data, result);
			return result;
		}

		static Object CreateAsset(Type type)
		{
			if (type == null || type.IsAbstract || !typeof(Object).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)) return null;
			Object result = (Object)Activator.CreateInstance(type, true);
			result.asset = true;
			return result;
		}

		static void Populate(JObject data, object target)
		{
			using (JsonReader reader = data.CreateReader()) serializer.Populate(reader, target);
		}

		// A prefab described in full, or (with a component class) the placeholder for that class with its fields read.
		static GameObject Prefab(JObject data, string name, Type component)
		{
			List<KeyValuePair<JObject, Component>> fields = new List<KeyValuePair<JObject, Component>>();
			GameObject previous = prefabRoot;
			PlayerLoop.loadingAssets++;
			try
			{
				GameObject root = prefabRoot = component == null ? Node(data, name, null, fields) : Placeholder(name, component);
				if (component != null) fields.Add(new KeyValuePair<JObject, Component>(data, root.GetComponent(component)));
				if (component != null)	// the placeholder's children placed or given more components: "children": [{"name", "position", "components"}]
					foreach (JObject child in data["children"] ?? new JArray())
					{
						GameObject go = root.transform.Find((string)child["name"]).gameObject;
						if (child["position"] != null) go.transform.localPosition = child["position"].ToObject<Vector3>(serializer);
						foreach (JObject c in child["components"] ?? new JArray())
						{
							Type type = FindType((string)c["$type"]);
							fields.Add(new KeyValuePair<JObject, Component>(c, go.GetComponent(type) ?? go.AddComponent(type)));
						}
					}
				foreach (KeyValuePair<JObject, Component> f in fields) Populate(f.Key, f.Value);
				return root;
			}
			finally
			{
				PlayerLoop.loadingAssets--;
				prefabRoot = previous;
			}
		}

		static GameObject Node(JObject data, string name, Transform parent, List<KeyValuePair<JObject, Component>> fields)
		{
			GameObject go = new GameObject((string)data["name"] ?? name);
			go.transform.AttachTo(parent);
			if (data["tag"] != null) go.tag = (string)data["tag"];
			if (data["layer"] != null) go.layer = data["layer"].Type == JTokenType.String ? LayerMask.NameToLayer((string)data["layer"]) : (int)data["layer"];
			if (data["active"] != null) go.activeSelf = (bool)data["active"];
			if (data["position"] != null) go.transform.localPosition = data["position"].ToObject<Vector3>(serializer);
			if (data["rotation"] != null) go.transform.localEulerAngles = data["rotation"].ToObject<Vector3>(serializer);
			if (data["scale"] != null) go.transform.localScale = data["scale"].ToObject<Vector3>(serializer);
			foreach (JObject c in data["components"] ?? new JArray())
			{
				Type type = FindType((string)c["$type"]);
				if (type == null || !typeof(Component).IsAssignableFrom(type)) throw new InvalidDataException("No component class " + c["$type"] + " for prefab " + name);
				fields.Add(new KeyValuePair<JObject, Component>(c, go.GetComponent(type) ?? go.AddComponent(type)));
			}
			foreach (JObject child in data["children"] ?? new JArray()) Node(child, null, go.transform, fields);
			return go;
		}

		// No data file: a placeholder prefab when a prefab is asked for, a blank engine asset, or nothing.
		static Object Blank(string name, Type type)
		{
			Type component = FindType(name);
			if (component == null || !typeof(Component).IsAssignableFrom(component) || component.IsAbstract)
				component = typeof(Component).IsAssignableFrom(type) && !type.IsAbstract ? type : null;
			if (component != null && (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) || type == typeof(GameObject))
			{
				PlayerLoop.loadingAssets++;
				try { return Placeholder(name, component); }
				finally { PlayerLoop.loadingAssets--; }
			}
			if (type.Assembly != typeof(Object).Assembly || type == typeof(Object) || type == typeof(ScriptableObject)) return null;
			Object blank = CreateAsset(type);
			if (blank != null) blank.name = name;
			return blank;
		}

		static GameObject Placeholder(string name, Type component)
		{
			GameObject go = new GameObject(name);
			int previous = placed;
			placed = 0;
			try { if (component != null) Wire(go, component, new List<Type>()); }
			finally { placed = previous; }
			return go;
		}

		static int placed;	// the placeholder's children with a collider given a place so far

		// A child that can be hit (a button, a slider) gets a place of its own on an 8 x 5 grid over the UI camera's
		// view, below the top bar's row and clear of the centre, so that a tap reaches the one it aims at.
		static void Place(GameObject go)
		{
			int i = placed++ % 40;
			go.transform.position = new Vector3(-4.2f + 1.2f * (i % 8), 1.1f - 1.1f * (i / 8), go.transform.parent.position.z);
		}

		// The component and, for each of its public component fields, a child object carrying that component; the
		// components that it requires likewise.
		static void Wire(GameObject go, Type type, List<Type> path)
		{
			Component c = go.GetComponent(type) ?? go.AddComponent(type);
			path.Add(type);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType;
				if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsDefined(typeof(HideInInspector), true) || f.GetValue(c) as Object != null) continue;
				if (t == typeof(GameObject) || t == typeof(Transform)) f.SetValue(c, t == typeof(Transform) ? (object)Child(go, f.Name).transform : Child(go, f.Name));
				else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !path.Contains(t))
				{
					GameObject child = Child(go, f.Name);
					Wire(child, t, path);
					if (child.GetComponent<Collider>() != null) Place(child);
					f.SetValue(c, child.GetComponent(t));
				}
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))	// wired as the prefab's own
				foreach (Type r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (r != null && !r.IsAbstract && !path.Contains(r)) Wire(go, r, path);
			path.Remove(type);
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.AttachTo(parent.transform);
			return go;
		}

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			Object[] found = PlayerLoop.objects.Where(o => !o.destroyed && type.IsInstanceOfType(o)).ToArray();
			Array typed = Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}

		public static AsyncOperation UnloadUnusedAssets() { return PlayerLoop.Defer(() => { }); }

		// The fields the engine serializes: public or [SerializeField], not [NonSerialized], not read-only.
		class FieldResolver : DefaultContractResolver
		{
			// An engine object is read field by field, even one that lists its parts (Animation).
			protected override JsonContract CreateContract(Type objectType)
			{
				return typeof(Object).IsAssignableFrom(objectType) ? CreateObjectContract(objectType) : base.CreateContract(objectType);
			}

			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
			{
				List<JsonProperty> list = new List<JsonProperty>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !list.Any(p => p.PropertyName == f.Name))
						{
							JsonProperty p = CreateProperty(f, memberSerialization);
							p.Readable = p.Writable = true;
							list.Add(p);
						}
				return list;
			}
		}

		// A field holding an engine object: a path inside the prefab being read, an asset path, or inline asset data.
		class ObjectReference : JsonConverter
		{
			public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }
			public override bool CanWrite { get { return false; } }
			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }

			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				JToken token = JToken.Load(reader);
				if (token.Type == JTokenType.Null) return null;
				if (token.Type == JTokenType.String)
				{
					string path = (string)token;
					if (prefabRoot == null || !(path == "." || path.StartsWith("./"))) return Load(path, objectType);
					Transform t = path == "." ? prefabRoot.transform : prefabRoot.transform.Find(path.Substring(2));
					if (t == null) throw new InvalidDataException("No object " + path + " in prefab " + prefabRoot.name);
					return objectType == typeof(GameObject) || objectType == typeof(Object) ? t.gameObject : (object)t.GetComponent(objectType);
				}
				JObject data = (JObject)token;
				Object inline = CreateAsset(data["$type"] != null ? FindType((string)data["$type"]) : objectType);
				if (inline != null) Populate(data, inline);
				return inline;
			}
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(byte[] data) { this.data = data; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data; } }
	}
}
