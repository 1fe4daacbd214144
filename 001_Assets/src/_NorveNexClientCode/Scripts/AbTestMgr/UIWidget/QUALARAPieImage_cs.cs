using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("")]
public class QUALARAPieImage : QUALARAImage
{
	public float startAngle = 0.0f;
	public bool clockwise = false;
	public float unwrappedPct = 1.0f;
	public int totalSlices = 8;
	
	public override void RebuildMesh()
	{

		// If our MeshFilter or our MeshRenderer do not exist then we are still uninitialize.
		if( mf == null || mr == null ) {
			return;
		}
		
		// It could be the case that the rebuild mesh call gets called multiple times before a render.
		// In this case the widget should be fairly uninitialized. However since this case can occur,
		// we must make sure that the mesh/mat has not been created.
		if( mesh == null || mf.sharedMesh == null ) {
			mesh = new Mesh();
			mesh.name = "Sprite";
			if( mf != null ){
				mf.sharedMesh = mesh;
			}
		}
		
		// texCoords width/height of 0 signify that the sprite never got instantiated with a valid texture
		// it's later assumption that width != 0 when dealing with anchor offsets so this will hopefully
		// stop weirdness
		if( width == 0 || height == 0 ) {
			if( !Application.isPlaying ) {
				MakeSpriteSizeBasedOnTextureSize();
			}
		}

		// If our dimensions are empty then just clear our mesh.
		// When our x/y scales are zero we are wanted to NOT be rendered. This is used both in game and while reloading
		if( width == 0 || height == 0 ) {
			mesh.Clear();
			mesh.RecalculateBounds();
			return;
		}
		
		// Anchor offset
		Vector3 anchorOffset = ( Vector2 )GetAnchorFromOffset();
		anchorOffset.z = 0.0f;
		
		// Default extents for the mesh, this is we center our mesh around
		float halfWidth = ( this.width ) / 2.0f;
		float halfHeight = ( this.height ) / 2.0f;

		// Default vertex and texture coordinates for our mesh count, we are making meshes offcenter
		Vector2 vc = new Vector2( 0.0f, 0.0f );
		float uvs_halfWidth = texCoords.width / 2;
		float uvs_halfHeight = texCoords.height / 2;
		Vector2 tc = new Vector2( texCoords.xMin + uvs_halfWidth, 1.0f - texCoords.yMin - uvs_halfHeight );
		
		int totalVertices = totalSlices + 3;
		Vector3[] vertices = new Vector3[totalVertices];
		Vector2[] textures = new Vector2[totalVertices];
		
		vertices[0] = new Vector3( vc.x, vc.y, 0.0f ) + anchorOffset;
		textures[0] = tc;
		
		// totalSlices + 1 triangles are going to be generated
		float totalAngle = Mathf.PI * 2.0f * unwrappedPct;
		float delta = Mathf.PI * 2.0f / (float)totalSlices;
		float targAngle = 0.0f;
		float startRad = Mathf.PI / 180.0f * startAngle;
		for( int i = 0; i < totalSlices + 2; i++ ){
			
			float iha;
			
			if( clockwise ){
				targAngle = startRad + totalAngle;
				if( i == 0 ){ 
					iha = startRad;
				}
				else {
					float start = startRad + delta - Mathf.Repeat( startRad, delta );
					iha = start + ( i - 1 ) * delta;
				}
			
				// don't overshoot
				if( iha > targAngle ){
					iha = targAngle;
				}
			}
			else {
				targAngle = startRad - totalAngle;
				if( i == 0 ) {
					iha = startRad;
				}
				else {
					float d = Mathf.Repeat( startRad, delta );
					if( Mathf.Abs(d) < 0.0001f ){
						d = delta;
					}
					iha = startRad - d;
					iha -= ( i - 1 ) * delta;
				}
				
				// don't overshoot
				if( iha < targAngle ){
					iha = targAngle;	
				}
			}
			
			// offset from the parent is dependent on the width/height.. get the 
			// adjustment factor to find the correct vertex position on the parents border
			float ihb = halfHeight / halfWidth;
			
			// cos/sin will tell us our initial location on the sprite for the given angle
			// then the width/height adjustment will tell us how far we have to nudge it
			// to get on the actual border
			float xpos = Mathf.Cos( iha );
			float ypos = Mathf.Sin( iha ) * ihb;
			
			// depending on which one we should adjust we need to divide either x/y by the y/x
			// amount because that is how much we have to nudge it to get it to the border
			if( Mathf.Abs( xpos )* ihb >= Mathf.Abs( ypos ) )
			{
				float ihc = Mathf.Abs( xpos / halfWidth );
				xpos /= ihc;
				ypos /= ihc;
			}
			else
			{
				float ihc = Mathf.Abs( ypos / halfHeight );
				xpos /= ihc;
				ypos /= ihc;
			}
		

			// texture space our texture is from [0,1] rather than [-halfWidth,halfWidth]
			// but our points on the sprite also are still in relation to the half dims of the sprite
			float ihd = uvs_halfHeight / uvs_halfWidth;
			
			float ihe = Mathf.Cos( iha );
			float ihf = Mathf.Sin( iha ) * ihd;

			// same adjustments need to be made to lie on the border
			if( Mathf.Abs( ihe )* ihd >= Mathf.Abs( ihf ) )
			{
				float ihg = Mathf.Abs( ihe / uvs_halfWidth );
				ihe /= ihg;
				ihf /= ihg;
			}
			else
			{
				float ihg = Mathf.Abs( ihf / uvs_halfHeight );
				ihe /= ihg;
				ihf /= ihg;
			}

			// so x,y are now adjusted to lie on the border. we also need to adjust 
			// again by the transform so world space can be calculated when rendered
			vertices[i + 1] = new Vector3( vc.x + xpos, vc.y + ypos, 0.0f ) + anchorOffset;
			textures[i + 1] = new Vector2( tc.x + ihe, tc.y + ihf );
		}
		
		// the triangles will be 0->n->n+1 or 0->n+1->n depending on the orientation of the circle
		int numVertexIndices = ( totalSlices + 1 ) * 3;
		int[] triangles = new int[numVertexIndices];
		
		if( clockwise ){
			for( int i = 0; i < totalSlices + 1; i++ ){
				triangles[i * 3 + 0] = 0;
				triangles[i * 3 + 1] = i + 2;
				triangles[i * 3 + 2] = i + 1;
			}
		}
		else {
			for( int i = 0; i < totalSlices + 1; i++ ){
				triangles[i * 3 + 0] = 0;
				triangles[i * 3 + 1] = i + 1;
				triangles[i * 3 + 2] = i + 2;
			}
		}
		
		// clipping of the mesh
		if( clipRect.width > 0 && clipRect.height > 0 )
		{
			float lx = clipRect.xMin - transform.position.x;
			float rx = clipRect.xMax - transform.position.x;
			float ty = clipRect.yMax - transform.position.y;
			float by = clipRect.yMin - transform.position.y;
			
			QUALARAMeshClipper clipper = new QUALARAMeshClipper(); 
			clipper.Clip( ref vertices, ref textures, ref triangles, lx, ty, rx, by ); 
		}

		// finally set our colors and put data in the mesh
		Color colorVertex = new Color( color.r, color.g, color.b, color.a * privateAlpha );
		Color[] colors = new Color[vertices.Length];
		for( int i = 0; i < colors.Length; i++ ) {
			colors[i] = colorVertex;
		}
		
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.uv = textures;
		mesh.colors = colors;
		mesh.triangles = triangles;
		mesh.RecalculateBounds();
		mr.sharedMaterial = textureAsset.GetMat( isGray, color.a * privateAlpha );
	}
	
	public void SetStartAngle( float newStartAngle )
	{
		if( startAngle != newStartAngle ){
			startAngle = newStartAngle;
			needsRebuild = true;
		}
	}
	
	public void SetPct( float newUnwrappedPct ){
		newUnwrappedPct = Mathf.Clamp01( newUnwrappedPct );
		if( unwrappedPct != newUnwrappedPct ){
			unwrappedPct = newUnwrappedPct;
			needsRebuild = true;
		}
	}
	
	public void SetDirection( bool clockwise )
	{
		if( this.clockwise != clockwise ){
			this.clockwise = clockwise;
			needsRebuild = true;
		}
	}
	
	public void SetNumSlices( int newNumSlices ){
		if( totalSlices != newNumSlices ){
			totalSlices = newNumSlices;
			needsRebuild = true;
		}
	}
	
	public float GetStartAngle(){
		return startAngle;
	}
	
	public float GetPct(){
		return unwrappedPct;
	}
	
	public bool IsDirClockwise(){
		return clockwise;
	}
	
	public int GetNumSlices(){
		return totalSlices;
	}
	
}
