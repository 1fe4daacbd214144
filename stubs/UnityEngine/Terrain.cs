// Stand-in for the Unity engine: a terrain keeps its data (size and splat map); nothing is drawn.
using System;

namespace UnityEngine
{
	public sealed class TerrainData : Object
	{
		public Vector3 size;
		public float[,,] alphamaps = new float[0, 0, 0];	// [z, x, layer]

		public int alphamapWidth { get { return alphamaps.GetLength(1); } }
		public int alphamapHeight { get { return alphamaps.GetLength(0); } }

		// The splat weights of a width x height block of cells; cells off the map weigh nothing.
		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			int layers = alphamaps.GetLength(2);
			float[,,] block = new float[height, width, layers];
			for (int j = 0; j < height; j++)
				for (int i = 0; i < width; i++)
				{
					int mz = y + j, mx = x + i;
					if (mz < 0 || mx < 0 || mz >= alphamapHeight || mx >= alphamapWidth) continue;
					for (int l = 0; l < layers; l++) block[j, i, l] = alphamaps[mz, mx, l];
				}
			return block;
		}
	}

	public sealed class Terrain : Behaviour
	{
		public TerrainData terrainData;
		public int lightmapIndex = -1;

		// The first terrain in the scene.
		public static Terrain activeTerrain { get { return (Terrain)FindObjectOfType(typeof(Terrain)); } }

		// A terrain here is flat: its surface lies at the terrain object's own height.
		public float SampleHeight(Vector3 worldPosition) { return 0f; }
	}
}
