// Stand-in for the Unity engine: a terrain. Its surface is the colliders on its object (a level's ground); its data
// holds the size and the texture weights (alphamap) that say what the ground is made of at each place.
namespace UnityEngine
{
	public class Terrain : Behaviour
	{
		public TerrainData terrainData { get; set; } = new TerrainData();
		public int lightmapIndex { get; set; } = -1;
		public static Terrain activeTerrain { get { return (Terrain)FindObjectOfType(typeof(Terrain)); } }

		// The surface's height under a point, measured from the terrain's own height.
		public float SampleHeight(Vector3 worldPosition)
		{
			float? height = null;
			foreach (Collider c in GetComponents<Collider>())
			{
				Vector3 top = new Vector3(worldPosition.x, c.bounds.max.y + 1f, worldPosition.z);
				if (c.on && c.Cast(top, Vector3.down, out float d, out Vector3 n) && (height == null || top.y - d > height)) height = top.y - d;
			}
			return (height ?? transform.position.y) - transform.position.y;
		}
	}

	// One cell, one layer (the first ground type) everywhere, unless painted.
	public sealed class TerrainData : Object
	{
		float[,,] alphamaps = new float[1, 1, 1] { { { 1f } } };

		public Vector3 size { get; set; } = new Vector3(1000f, 600f, 1000f);
		public int alphamapWidth { get { return alphamaps.GetLength(1); } }
		public int alphamapHeight { get { return alphamaps.GetLength(0); } }
		public int alphamapLayers { get { return alphamaps.GetLength(2); } }

		// Weights [y, x, layer] of the cells from (x, y), clamped to the map.
		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			float[,,] result = new float[height, width, alphamapLayers];
			for (int j = 0; j < height; j++)
				for (int i = 0; i < width; i++)
					for (int l = 0; l < alphamapLayers; l++)
						result[j, i, l] = alphamaps[Mathf.Clamp(y + j, 0, alphamapHeight - 1), Mathf.Clamp(x + i, 0, alphamapWidth - 1), l];
			return result;
		}

		// Paints weights [y, x, layer] from the cell (x, y) on; the map grows to hold them.
		public void SetAlphamaps(int x, int y, float[,,] map)
		{
			float[,,] old = alphamaps;
			alphamaps = new float[Mathf.Max(alphamapHeight, y + map.GetLength(0)), Mathf.Max(alphamapWidth, x + map.GetLength(1)), Mathf.Max(alphamapLayers, map.GetLength(2))];
			for (int j = 0; j < old.GetLength(0); j++)
				for (int i = 0; i < old.GetLength(1); i++)
					for (int l = 0; l < old.GetLength(2); l++)
						alphamaps[j, i, l] = old[j, i, l];
			for (int j = 0; j < map.GetLength(0); j++)
				for (int i = 0; i < map.GetLength(1); i++)
					for (int l = 0; l < alphamapLayers; l++)
						alphamaps[y + j, x + i, l] = l < map.GetLength(2) ? map[j, i, l] : 0f;
		}
	}
}
