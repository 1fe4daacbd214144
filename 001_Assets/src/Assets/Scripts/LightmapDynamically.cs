/*
 * Each LateUpdate, sets every vertex of this object's own mesh copy to one second-UV coordinate,
 * so the whole object samples the lightmap texel beneath the skater's ground object. Start must
 * run first, since it builds the mesh copy and reused UV buffer. Terrain ground uses a
 * position-derived coordinate; other renderers supply theirs.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class LightmapDynamically : MonoBehaviour {
	private MeshFilter filter;
	private MeshRenderer renderer;
	private Mesh lightmappedMesh;
	private Vector2[] uv2;
	
	void Start() {
		filter = GetComponent<MeshFilter>();
		renderer = GetComponent<MeshRenderer>();

		if ( filter.sharedMesh != null ) {
			// Reading filter.mesh gives this object its own mesh instance, so uv2 writes leave the
			// shared asset untouched.
			lightmappedMesh = filter.mesh;
			uv2 = new Vector2[lightmappedMesh.vertexCount];
		}
	}
	
	void LateUpdate() {
		if ( lightmappedMesh != null && Skater.instance != null && Skater.instance.isInitialized ) {
			Terrain terrain = null;

			if ( Skater.instance.board.groundObject ) {
				terrain = (Terrain)Skater.instance.board.groundObject.GetComponent( typeof( Terrain ) );
			}
			if ( terrain ) {
				renderer.lightmapIndex = terrain.lightmapIndex;
				// Unit tiling and zero offset let uv2 index the lightmap directly.
				renderer.lightmapTilingOffset = new Vector4( 1, 1, 0.0f, 0.0f );
				
				Vector3 skaterPos = Skater.instance.transform.position;
				Vector3 terrainPos = terrain.transform.position;
				Vector2 finalCoord;
				// Normalizes to 0–1 across the terrain, e.g. skater x 150, terrain x 100, width
				// 200 gives 0.25.
				finalCoord.x = ( skaterPos.x - terrainPos.x ) / terrain.terrainData.size.x;
				finalCoord.y = ( skaterPos.z - terrainPos.z ) / terrain.terrainData.size.z;

				for ( int i = 0; i < lightmappedMesh.vertexCount; ++i ) {
					uv2[i] = finalCoord;
				}

				lightmappedMesh.uv2 = uv2;
			} else {
				Renderer rend = null;

				if ( Skater.instance.board.groundObject != null ) {
					rend = (Renderer)Skater.instance.board.groundObject.GetComponent(typeof(Renderer));
				}

				if ( rend != null ) {
					renderer.lightmapIndex = rend.lightmapIndex;
					renderer.lightmapTilingOffset = new Vector4( 1, 1, 0.0f, 0.0f );

					Vector2 groundCoord = Skater.instance.board.GetGroundLightmapCoords();

					for ( int i = 0; i < lightmappedMesh.vertexCount; ++i ) {
						uv2[i] = groundCoord;
					}

					lightmappedMesh.uv2 = uv2;
				}
			}
		}
	}
}
