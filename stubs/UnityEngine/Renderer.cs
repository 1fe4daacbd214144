// Stand-in for the Unity engine: renderers keep their materials and settings and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		// Nothing is drawn: an enabled renderer on an active object counts as seen.
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public bool castShadows = true;
		public bool receiveShadows = true;
		public int lightmapIndex = -1;
		public Vector4 lightmapTilingOffset;
		public Material[] sharedMaterials = new Material[0];
		bool instanced;	// materials already copied for this renderer alone

		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { sharedMaterials = new Material[] { value }; instanced = false; }
		}

		// Like the engine: the first read gives this renderer its own copies of the shared materials.
		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					for (int i = 0; i < sharedMaterials.Length; i++)
						if (sharedMaterials[i] != null) sharedMaterials[i] = new Material(sharedMaterials[i]);
					instanced = true;
				}
				return sharedMaterials;
			}
			set { sharedMaterials = value; instanced = true; }
		}

		public Material material
		{
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set { sharedMaterials = new Material[] { value }; instanced = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
		public SkinQuality quality;
		public bool updateWhenOffscreen;
		public bool useLightProbes;
	}

	public class TrailRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		public List<Vector3> positions = new List<Vector3>();
		public Color startColor = Color.white, endColor = Color.white;
		public float startWidth = 1f, endWidth = 1f;

		public void SetVertexCount(int count)
		{
			while (positions.Count < count) positions.Add(Vector3.zero);
			if (positions.Count > count) positions.RemoveRange(count, positions.Count - count);
		}

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}
}
