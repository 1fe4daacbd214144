// Stand-in for the Unity engine: colliders and the physics queries on them (rays, overlaps), trigger messages after each
// physics step, and rigid bodies that fall under gravity. No collision response between bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		// The engine's built-in layers; every other name gets the next free user layer (8 onwards) the first time.
		public static int NameToLayer(string layerName)
		{
			int i = names.IndexOf(layerName);
			if (i >= 0) return i;
			if (names.Count == 32) return -1;
			names.Add(layerName);
			return names.Count - 1;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public Vector2 lightmapCoord { get { return Vector2.zero; } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public abstract class Collider : Component
	{
		internal bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody { get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; } }
		public abstract Bounds bounds { get; }

		// The distance along a ray (unit direction) to where it enters this shape, with the surface normal there.
		internal abstract bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal);
		internal abstract Vector3 ClosestPoint(Vector3 p);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		public override Bounds bounds { get { return Box.Bounds(transform, center, size); } }
		internal override bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal) { return Box.Cast(transform, center, size, origin, direction, out distance, out normal); }
		internal override Vector3 ClosestPoint(Vector3 p) { return Box.ClosestPoint(transform, center, size, p); }
	}

	// A terrain's surface: flat at its object's height over the terrain's size, from the object's corner.
	public class TerrainCollider : Collider
	{
		Vector3 Size { get { Terrain t = GetComponent<Terrain>(); return t == null ? Vector3.zero : new Vector3(t.terrainData.size.x, 0f, t.terrainData.size.z); } }
		Vector3 Center { get { return new Vector3(Size.x / 2f, 0f, Size.z / 2f); } }

		public override Bounds bounds { get { return Box.Bounds(transform, Center, Size); } }
		internal override bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal) { return Box.Cast(transform, Center, Size, origin, direction, out distance, out normal); }
		internal override Vector3 ClosestPoint(Vector3 p) { return Box.ClosestPoint(transform, Center, Size, p); }
	}

	// A box in an object's own space.
	static class Box
	{
		public static Bounds Bounds(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 e = size * 0.5f;
			Bounds b = new Bounds(t.TransformPoint(center - e), Vector3.zero);
			for (int i = 1; i < 8; i++)
				b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
			return b;
		}

		// Slabs; a ray starting inside does not hit.
		public static bool Cast(Transform t, Vector3 center, Vector3 size, Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
		{
			Vector3 o = t.InverseTransformPoint(origin) - center;
			Vector3 d = t.InverseTransformPoint(origin + direction) - center - o;
			Vector3 e = size * 0.5f;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = -1;
			distance = 0f;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-12f)
				{
					if (o[i] < -e[i] || o[i] > e[i]) return false;
					continue;
				}
				float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
				if (t1 > near) { near = t1; axis = i; }
				far = Math.Min(far, t2);
			}
			if (axis < 0 || near < 0f || near > far) return false;
			distance = near;
			Vector3 n = Vector3.zero;
			n[axis] = d[axis] > 0 ? -1f : 1f;
			normal = t.TransformDirection(n);
			return true;
		}

		public static Vector3 ClosestPoint(Transform t, Vector3 center, Vector3 size, Vector3 p)
		{
			Vector3 l = t.InverseTransformPoint(p) - center, e = size * 0.5f;
			return t.TransformPoint(center + new Vector3(Mathf.Clamp(l.x, -e.x, e.x), Mathf.Clamp(l.y, -e.y, e.y), Mathf.Clamp(l.z, -e.z, e.z)));
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }

		public override Bounds bounds { get { return new Bounds(WorldCenter, Vector3.one * (2f * WorldRadius)); } }

		internal override bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
		{
			Vector3 c = WorldCenter, m = origin - c;
			float r = WorldRadius, b = Vector3.Dot(m, direction), q = Vector3.Dot(m, m) - r * r, disc = b * b - q;
			distance = -b - (float)Math.Sqrt(Math.Max(disc, 0f));
			normal = (origin + direction * distance - c).normalized;
			return q > 0f && disc >= 0f && distance >= 0f;
		}

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 c = WorldCenter, d = p - c;
			return d.magnitude <= WorldRadius ? p : c + d.normalized * WorldRadius;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		[SerializeField] bool m_IsKinematic;	// as a prefab's data names them
		[SerializeField] bool m_UseGravity = true;
		public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
		public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public sealed class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		static readonly HashSet<KeyValuePair<Collider, Collider>> ignored = new HashSet<KeyValuePair<Collider, Collider>>();
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		static IEnumerable<Collider> Colliders(int layerMask)
		{
			foreach (Object o in PlayerLoop.objects.ToArray())
				if (o is Collider c && !c.destroyed && !c.asset && c.on && (layerMask & (1 << c.gameObject.layer)) != 0 && c.gameObject.activeInHierarchy) yield return c;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			direction = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders(layerMask))
				if (c.Cast(origin, direction, out float d, out Vector3 n) && d <= distance)
					hits.Add(new RaycastHit { point = origin + direction * d, normal = n, distance = d, collider = c });
			return hits.ToArray();
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return RaycastAll(ray.origin, ray.direction, distance, layerMask); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, distance, layerMask);
			hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
			return hits.Length > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return Raycast(origin, direction, out RaycastHit hit, distance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders(layerMask).Where(c => (c.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(collider1, collider2);
			if (ignore) ignored.Add(pair);
			else ignored.Remove(pair);
		}

		static bool Ignored(Collider a, Collider b)
		{
			return ignored.Contains(new KeyValuePair<Collider, Collider>(a, b)) || ignored.Contains(new KeyValuePair<Collider, Collider>(b, a));
		}

		// After each physics step: bodies fall, then trigger colliders that overlap another collider, where a rigid body
		// takes part, get OnTriggerEnter/Stay/Exit on both sides.
		internal static void Step()
		{
			foreach (Object o in PlayerLoop.objects.ToArray())
				if (o is Rigidbody r && !r.destroyed && !r.asset && !r.isKinematic && r.gameObject.activeInHierarchy)
				{
					if (r.useGravity) r.velocity += gravity * Time.fixedDeltaTime;
					r.transform.position += r.velocity * Time.fixedDeltaTime;
				}
			List<Collider> all = Colliders(~0).ToList();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider t in all.Where(c => c.isTrigger))
				foreach (Collider c in all)
					if (c != t && (c.attachedRigidbody != null || t.attachedRigidbody != null) && c.attachedRigidbody != t.attachedRigidbody && !Ignored(t, c) && Overlap(t.bounds, c.bounds))
						now.Add(new KeyValuePair<Collider, Collider>(t, c));
			foreach (KeyValuePair<Collider, Collider> p in now) Tell(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (KeyValuePair<Collider, Collider> p in touching.Where(p => !now.Contains(p)).ToList()) Tell(p, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
		}

		static void Tell(KeyValuePair<Collider, Collider> pair, string message)
		{
			if (pair.Key) Send(pair.Key, message, pair.Value);
			if (pair.Value) Send(pair.Value, message, pair.Key);
		}

		static void Send(Collider to, string message, Collider other)
		{
			if (!other) return;
			List<GameObject> targets = new List<GameObject> { to.gameObject };
			Rigidbody body = to.attachedRigidbody;
			if (body != null && body.gameObject != to.gameObject) targets.Add(body.gameObject);
			foreach (GameObject go in targets)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.enabledSelf && !mb.destroyed && go.activeInHierarchy) PlayerLoop.Send(mb, message, other);
		}
	}
}
