using System;

using UnityEngine;

public class GetTerrainAlpha : MonoBehaviour {
	[Serializable]
	public class TerrainAlphas {
		public float[] ice;
		public float[] slush;
		public float[] oob;
	}

	static float Bilinear( int x1, int x2, float xt, int y1, int y2, float yt, float[] fArray, int height ) {
		float f = 0;
		int A = (x1*height)+y1;
		int B = (x2*height)+y1;
		int C = (x1*height)+y2;
		int D = (x2*height)+y2;
		float A_Value = fArray[A];
		float B_Value = fArray[B];
		float C_Value = fArray[C];
		float D_Value = fArray[D];

		f += ((1-xt)*(1-yt)*A_Value);
		f += ((  xt)*(1-yt)*B_Value);
		f += ((1-xt)*(  yt)*C_Value);
		f += ((  xt)*(  yt)*D_Value);

		return f;
	}
	
	public static TerrainType GetTerrainTypeDirect( Terrain terrain, Vector3 pos ) {
		float[] weights = GetTerrainWeights( terrain, pos );

		float maxWeight = 0;
		int maxIndex = 0;

		for ( int i = 0; i < weights.Length; ++i ) {
			if ( weights[i] > maxWeight ) {
				maxIndex = i;
				maxWeight = weights[i];
			}
		}
		//0 = powder
		//2 = fuckyou
		//3 = ice
		//other = packed

		switch ( maxIndex ) {
			case 0:
				return TerrainType.Powder;
			case 2:
				return TerrainType.FuckYou;
			case 3:
				return TerrainType.Ice;
			default:
				return TerrainType.PackedSnow;
		}
	}

	public static float[] GetTerrainWeights(Terrain terrain, Vector3 worldPos) {
		// returns an array containing the relative mix of textures
		// on the main terrain at this world position.
		
		// The number of elements in the array equals the number
		// of terrain textures (terrain.terrainData.alphamapLayers)
		// terrain - the terrain object
		// worldPos - the position in world space
		
		// calculate which splat map cell the worldPos falls within (ignoring y)
		TerrainData terrainData = terrain.terrainData;
		Vector3 terrainPos = terrain.transform.position;
		int mapX = (int)(((worldPos.x - terrainPos.x) / terrainData.size.x) * terrainData.alphamapWidth);
		int mapZ = (int)(((worldPos.z - terrainPos.z) / terrainData.size.z) * terrainData.alphamapHeight);
		
		// get the splat data for this cell as a 1x1xN 3d array (where N = number of textures)
		float[,,] splatmapData = terrainData.GetAlphamaps( mapX, mapZ, 1, 1);
		
		// extract the 3D array data to a 1D array:
		float[] terrainWeights = new float[splatmapData.GetUpperBound(2) + 1];
		
		for( int n=0; n < terrainWeights.Length; ++n ) {
			terrainWeights[n] = splatmapData[0,0,n];
		}
		
		return terrainWeights;
	}
}
