// Stand-in for the Unity engine: memory figures taken from the .NET heap and from the sizes of textures and meshes.
using System;

namespace UnityEngine
{
	public static class Profiler
	{
		public static uint usedHeapSize { get { return (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false)); } }
		public static uint GetMonoUsedSize() { return usedHeapSize; }
		public static uint GetMonoHeapSize() { return (uint)Math.Min(uint.MaxValue, GC.GetGCMemoryInfo().HeapSizeBytes); }

		// The bytes of pixel or vertex data that an object holds; other objects hold none here.
		public static int GetRuntimeMemorySize(Object o)
		{
			Texture t = o as Texture;
			if (t != null) return t.width * t.height * 4;
			Mesh m = o as Mesh;
			if (m != null) return m.vertexCount * (12 + 8 + 8 + 16) + m.triangles.Length * 4;
			return 0;
		}
	}
}
