// Stand-in for the Unity engine: an object's place in the hierarchy and in space.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentT;

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public bool IsChildOf(Transform other)
		{
			for (Transform t = this; t != null; t = t.parentT) if (t == other) return true;
			return false;
		}

		// A path of child names separated by slashes; inactive children are found too.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void SetParent(Transform parent)
		{
			bool was = gameObject.activeInHierarchy;
			AttachTo(parent);
			if (was != gameObject.activeInHierarchy) PlayerLoop.ActiveChanged(gameObject, !was);
		}

		internal void AttachTo(Transform parent)
		{
			if (parentT != null) parentT.children.Remove(this);
			parentT = parent;
			if (parent != null) parent.children.Add(this);
		}

		internal void CopyLocal(Transform from) { }
	}
}
