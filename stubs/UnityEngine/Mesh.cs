// Stand-in for the Unity engine: meshes keep their vertex data and sub-meshes; nothing is uploaded or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Vector2[] uv2 = new Vector2[0];
		public Color[] colors = new Color[0];
		public Bounds bounds;
		List<int[]> subMeshes = new List<int[]>();	// triangle indices of each sub-mesh

		public int vertexCount { get { return vertices.Length; } }
		public int subMeshCount { get { return subMeshes.Count; } }

		// All triangles of all sub-meshes; setting them makes one sub-mesh.
		public int[] triangles
		{
			get
			{
				List<int> all = new List<int>();
				foreach (int[] t in subMeshes) all.AddRange(t);
				return all.ToArray();
			}
			set { subMeshes = new List<int[]> { value }; }
		}

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			uv2 = new Vector2[0];
			colors = new Color[0];
			subMeshes.Clear();
		}

		// The smallest box around the vertices.
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}

		// Replaces this mesh's data with the chosen sub-mesh of each instance, one after another
		// (each kept as its own sub-mesh unless merged); vertices stay in their meshes' own space.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			List<Vector3> v = new List<Vector3>();
			List<Vector2> t0 = new List<Vector2>(), t1 = new List<Vector2>();
			List<Color> c = new List<Color>();
			List<int[]> parts = new List<int[]>();
			foreach (CombineInstance ci in combine)
			{
				Mesh m = ci.mesh;
				if (m == null) continue;
				int[] tris = (int[])m.subMeshes[ci.subMeshIndex].Clone();
				for (int i = 0; i < tris.Length; i++) tris[i] += v.Count;
				parts.Add(tris);
				v.AddRange(m.vertices);
				t0.AddRange(Fill(m.uv, m.vertexCount));
				t1.AddRange(Fill(m.uv2, m.vertexCount));
				c.AddRange(Fill(m.colors, m.vertexCount));
			}
			vertices = v.ToArray();
			uv = t0.ToArray();
			uv2 = t1.ToArray();
			colors = c.ToArray();
			subMeshes = parts;
			if (mergeSubMeshes) triangles = triangles;
			RecalculateBounds();
		}

		static T[] Fill<T>(T[] values, int count) { return values.Length == count ? values : new T[count]; }
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}
}
