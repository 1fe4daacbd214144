/*
 * Draws one texture asset as a flat mesh, either a single quad or a nine-slice grid whose corner
 * borders keep a fixed world size under scaling. Assigning a texture (SetImageTexture, SetDynamic,
 * SetDynamicWithAlpha, RestoreOriginalImageTexture, RefreshAssets or OnEnable) funnels through
 * InitTextureFromTexAsset, which copies size, rect and border data and marks the mesh dirty. The
 * setters only raise needsRebuild; LateUpdate adds anchor and scale changes, then SpriteUpdate
 * creates the renderer and filter on first use and rebuilds once per frame when dirty. RebuildMesh
 * rounds the size to the system pixel grid, applies anchor offset, flips and clipping, and uploads
 * vertices, UVs, colours and material.
 */
using UnityEngine;

using VersionedRef;

[ExecuteInEditMode]
[AddComponentMenu("")]	// hide this script in the menu.
public class QUALARAImage : QUALARABase
{

	[RequireType(typeof(QUALARATextureAsset))]
	
	public AssetManagerRef textureAssetRef;
	/// <summary>
	/// The asset actually drawn, which can differ from textureAssetRef after SetImageTexture or
	/// SetDynamic; RestoreOriginalImageTexture and RefreshAssets go back to the referenced one.
	/// </summary>
	public QUALARATextureAsset textureAsset;
	protected int textureWidth;
	protected int textureHeight;
	public bool isScale9;
	public bool isGray;
	public bool flipVertical;
	public bool flipHorizontal;
	
	/// <summary>
	/// Multiplied by privateAlpha at rebuild time, so the alpha that reaches the mesh is the
	/// product of both, e.g. 0.8 times 0.5 gives 0.4.
	/// </summary>
	public Color color = Color.white;
	public MeshRenderer mr;
	public MeshFilter mf;
	protected Mesh mesh;
	
	public float width;
	public float height;
	
	internal int scale9borderLeft;
	internal int scale9borderRight;
	internal int scale9borderTop;
	internal int scale9borderBottom;
	/// <summary>
	/// Border sizes converted from pixels to world units at one hundredth, e.g. a 16 pixel border
	/// becomes 0.16.
	/// </summary>
	private float scale9borderLeftAdjusted;
	private float scale9borderRightAdjusted;
	private float scale9borderTopAdjusted;
	private float scale9borderBottomAdjusted;
	private bool scale9hideCenter;

	private Color lastColor = Color.white;
	/// <summary>
	/// Starts at zero so the first LateUpdate of a nine-slice image always sees a changed scale and
	/// rebuilds.
	/// </summary>
	private Vector3 lastScale = Vector3.zero;
	internal bool initialized = false;
	protected bool _needsRebuild = false;
	public Rect clippingRect;
	
	protected float privateAlpha = 1.0f;
	
	/// <summary>
	/// Sub-rectangle of the texture in UV space; replaced by InitTextureFromTexAsset and narrowed
	/// by TruncateWidth and TruncateHeight.
	/// </summary>
	[SerializeField]
	protected Rect  texCoords = new Rect(0, 0, 1, 1);
	
	
    public bool needsRebuild
    {
        get { return _needsRebuild; }
        set { _needsRebuild = value; }
    }
    
    /// <summary>
    /// Shows a given asset without changing textureAssetRef.
    /// </summary>
    public void SetImageTexture(QUALARATextureAsset textureAssetIn)
    {
    	textureAsset = textureAssetIn;
    	InitTextureFromTexAsset();
    }
    
    //Call this to dynamically set a new texture
    public void SetDynamic(Texture2D texture)
    {
   		// The runtime asset is built from the texture alone, so the image's borders and rect come
   		// from whatever that asset reports.
   		textureAsset = QUALARATextureAsset.CreateRuntimeTextureAsset(texture, null);
   		InitTextureFromTexAsset();
    }
    
    //Call this to dynamically set a new texture, which needs alpha(so copied the main texture's alpha as base)
    public void SetDynamicWithAlpha(Texture2D texture)
    {
    	// Needs textureAssetRef to resolve, because its material's main texture is passed to the
    	// runtime asset.
    	QUALARATextureAsset textureAssetBase = textureAssetRef.Get<QUALARATextureAsset>();
    	textureAsset = QUALARATextureAsset.CreateRuntimeTextureAsset(texture, (Texture2D)textureAssetBase.mat.mainTexture, true);
   		InitTextureFromTexAsset();
    }
    
    public void RestoreOriginalImageTexture()
    {
    	textureAsset = textureAssetRef.Get<QUALARATextureAsset>();
		InitTextureFromTexAsset();
    }
    
    /// <summary>
    /// If textureAsset is null the previous size, rect and border values stay in place.
    /// </summary>
    protected void OnEnable()
    {
    	InitTextureFromTexAsset();
    }
    
    public override void LateUpdate()
    {
    	base.LateUpdate();
    	
    	// Anchor changes move every vertex through GetAnchorFromOffset, so the mesh has to be
    	// regenerated.
    	if (AnchorChanged())
    	{
    		needsRebuild = true;
    	}
    	
    	// Only nine-slice meshes depend on lossyScale, since their border offsets are divided by
    	// it; a plain quad is left alone when the scale changes.
    	if(isScale9 && transform.lossyScale != lastScale)
    	{
    		lastScale = transform.lossyScale;
    		needsRebuild = true;
    	}
		SpriteUpdate();
    }
    
    private void InitTextureFromTexAsset()
    {
    	if (textureAsset != null)
    	{
    		textureWidth = textureAsset.textureWidth;
    		textureHeight = textureAsset.textureHeight;
    		texCoords = textureAsset.rect;
    		scale9borderLeft = textureAsset.scale9GridBorderLeft;
    		scale9borderLeftAdjusted = scale9borderLeft * 0.01f;
    		scale9borderRight = textureAsset.scale9GridBorderRight;
    		scale9borderRightAdjusted = scale9borderRight * 0.01f;
    		scale9borderTop = textureAsset.scale9GridBorderTop;
    		scale9borderTopAdjusted = scale9borderTop * 0.01f;
    		scale9borderBottom = textureAsset.scale9GridBorderBottom;
    		scale9borderBottomAdjusted = scale9borderBottom * 0.01f;
    		scale9hideCenter = textureAsset.scale9GridHideCenter;
    		
    		// Nine-slice layout is chosen purely from the borders: all four zero means a plain
    		// quad.
    		isScale9 = scale9borderLeft != 0 || scale9borderRight != 0 || scale9borderTop != 0 || scale9borderBottom != 0;
    		needsRebuild = true;
    	}
    }

	public void SpriteUpdate()
	{
		// Initialisation is deferred to the first update rather than OnEnable, and SpriteOnEnable
		// already builds the mesh, so a first frame does not rebuild twice.
		if (!initialized) SpriteOnEnable();
		
		if (lastColor != color) {
			lastColor = color;
			needsRebuild = true;
		}

		// The flag is cleared only after rebuilding, so changes made by setters during the frame
		// are drawn in the same LateUpdate.
		if (needsRebuild) {
			RebuildMesh();
			needsRebuild = false;
		}
	}

	private void SpriteOnEnable()
	{
		if (initialized && Application.isPlaying) return;
		

		if (mr == null) {
			mr = (MeshRenderer)GetComponent(typeof(MeshRenderer));
			if (mr == null) mr = gameObject.AddComponent<MeshRenderer>();
		}
		// DontSave keeps the renderer and filter out of the saved scene; they are looked up or
		// created again on the next initialisation.
		mr.hideFlags = HideFlags.DontSave;
		if (mf == null) {
			mf = (MeshFilter)GetComponent(typeof(MeshFilter));
			if (mf == null) mf = gameObject.AddComponent<MeshFilter>();
		}
		mf.hideFlags = HideFlags.DontSave;
	
		RebuildMesh();
		needsRebuild = false;
		initialized = true;
	}

	/// <summary>
	/// Hide, Show and IsVisible use mr directly, so they need the image to have gone through its
	/// first SpriteUpdate.
	/// </summary>
	public bool IsVisible()
	{
		return mr.enabled;
	}

	public void Hide()
	{
		mr.enabled = false;
	}

	public void Show()
	{
		mr.enabled = true;
	}
	
	public void ResizeToTexture(float extraScale = 1)
	{
		// Zero on both axes makes MakeSpriteSizeBasedOnTextureSize take its last branch and use
		// the natural size.
		width = 0; //Reset size. An easy way to force resize to the default size.
		height = 0;
		MakeSpriteSizeBasedOnTextureSize(extraScale);
		RebuildMesh();
	}
	
	/// <summary>
	/// Natural size is texture pixels times rect fraction over one hundred, e.g. 128 pixels, rect
	/// width 0.5 and extraScale 2 give 1.28 units. A dimension below 1 counts as unset: with a
	/// natural size of 1.28 by 0.64 and height 2, width becomes 4 to keep the aspect ratio. If both
	/// or neither are set, both are overwritten with the natural size.
	/// </summary>
	protected void MakeSpriteSizeBasedOnTextureSize(float extraScale = 1)
	{
		float pwidth = textureWidth * texCoords.width * 0.01f * extraScale;
		float pheight = textureHeight * texCoords.height * 0.01f * extraScale;
		
		if (width < 1 && height >= 1)
		{
			width = pwidth * height/pheight;
		}
		else if (width >= 1 && height < 1) 
		{
			height = pheight * width/pwidth;
		}
		else 
		{
			width = pwidth;
			height = pheight;
		}
	}
	
	/// <summary>
	/// Bakes the local scale into the size and resets the scale to one, e.g. width 2 at scale.x 1.5
	/// becomes width 3 at scale 1, so the picture keeps its extent.
	/// </summary>
	public void ApplyTransform()
	{
		Vector3 scale = transform.localScale;
		width *= scale.x;
		height *= scale.y;
		transform.localScale = Vector3.one;
		needsRebuild = true;
	}
	
	/// <summary>
	/// Rebuilds at once instead of waiting for the next LateUpdate, before the base class handles
	/// its own clipping work.
	/// </summary>
	public override void UpdateClipping() {
		RebuildMesh();
		base.UpdateClipping();
	}

	public virtual void RebuildMesh()
	{
		// Nothing can be drawn before SpriteOnEnable has found or created both components.
		if (mf == null || mr == null) return;

		// A missing sharedMesh on the filter also forces a new mesh, so a mesh lost from the
		// filter is replaced rather than edited unseen.
		if (mesh == null || mf.sharedMesh == null)
		{
			mesh = new Mesh();
			mesh.name = "Sprite";
			if (mf != null)
				mf.sharedMesh = mesh;
		}

		if(width == 0 || height == 0) {
			// Only in the editor is a missing size filled from the texture; at play time a zero
			// dimension leaves an empty mesh.
			if (!Application.isPlaying) {
				MakeSpriteSizeBasedOnTextureSize();
			}
		}
		if (width == 0 || height == 0) {
			mesh.Clear();
			mesh.RecalculateBounds();
			return;			
		}
		
		// Rounds the size up to whole units of the system pixel size, e.g. width 1.03 with
		// pixelWidth 0.02 gives 52 steps and a final width of 1.04.
		int pixelWidth = Mathf.CeilToInt(width/QUALARASystem.instance.pixelWidth);
		int pixelHeight = Mathf.CeilToInt(height/QUALARASystem.instance.pixelHeight);
		float finalWidth = pixelWidth * QUALARASystem.instance.pixelWidth;
		float finalHeight = pixelHeight * QUALARASystem.instance.pixelHeight;
	
		Vector3 scaleFactor = transform.lossyScale;
		
		float x0 = 0, x1 = 0;
		float y0 = 0, y1 = 0;
		
		// Anchor offset is added to every vertex after the mesh is centred on the origin; it is
		// computed from width and height, not the rounded final size.
		Vector3 offset = GetAnchorFromOffset();
		offset.z = 0;
		
		// With low 0 and high 1, x0..x1 and y0..y1 span the whole centred rectangle and the
		// texture coordinates span the whole rect.
		float low = 0.0f, high = 1.0f;
		x0 = low * finalWidth - finalWidth * 0.5f;
		x1 = high * finalWidth - finalWidth * 0.5f;
		
		y0 = (low) * finalHeight - finalHeight * 0.5f;
		y1 = (high) * finalHeight - finalHeight * 0.5f;
				
		float texLeft = texCoords.xMin + low * texCoords.width;
		float texRight = texCoords.xMin + high * texCoords.width;
		// texTop is the rect's yMin and is mapped to the y0 edge, while texBottom (yMax) goes to
		// the y1 edge.
		float texTop = texCoords.yMin + low * texCoords.height;
		float texBottom = texCoords.yMin + high * texCoords.height;
		// Flipping only swaps texture coordinates; vertex positions and triangle winding are
		// unchanged.
		if (flipHorizontal)
		{
			var tt = texLeft;
			texLeft = texRight;
			texRight = tt;
		}
		if (flipVertical)
		{
			var tt = texTop;
			texTop = texBottom;
			texBottom = tt;
		}
		

	
		Vector3[] vertices;
		int[] triangles;
		Vector2[] uvs;
		Color[] colours;
	
		Color color4 = new Color(color.r, color.g, color.b, color.a * privateAlpha);
		if (!isScale9) {
				vertices = new Vector3[4];
				vertices[0] = new Vector3(x0, y0, 0) + offset;
				vertices[1] = new Vector3(x1, y0, 0) + offset;
				vertices[2] = new Vector3(x1, y1, 0) + offset;
				vertices[3] = new Vector3(x0, y1, 0) + offset;
				
				triangles = new int[6];
				// Vertices run 0 (x0,y0), 1 (x1,y0), 2 (x1,y1), 3 (x0,y1), and the two triangles
				// share the diagonal from 1 to 3.
				triangles[0] = 1;
				triangles[1] = 0;
				triangles[2] = 3;
				triangles[3] = 1;
				triangles[4] = 3;
				triangles[5] = 2;
				
				
				uvs = new Vector2[] {
					new Vector2(texLeft, texTop),
					new Vector2(texRight, texTop),
					new Vector2(texRight, texBottom),
					new Vector2(texLeft, texBottom),
				};

				colours = new Color[4];
		}
		else {
			// Under a horizontal flip the left column shows the texture's right border, so the
			// widths swap; the signs make each offset point inward from its edge.
			float FirstBorderXValueScale9 = flipHorizontal ? scale9borderRightAdjusted : scale9borderLeftAdjusted;
			float SecondBorderXValueScale9 = flipHorizontal ? -scale9borderLeftAdjusted : -scale9borderRightAdjusted;
			float FirstBorderYValueScale9 = flipVertical ? -scale9borderBottomAdjusted : -scale9borderTopAdjusted;
			float SecondBorderYValueScale9 = flipVertical ? scale9borderTopAdjusted : scale9borderBottomAdjusted;
			
			// Four rows of four points: 1,2,5,6 on the y1 edge, 0,3,4,7 one top border in,
			// 9,10,13,14 one bottom border in from y0, and 8,11,12,15 on the y0 edge. Columns are
			// x0, x0 plus the left border, x1 minus the right border and x1. Dividing by
			// lossyScale keeps borders at constant world size, e.g. a 0.16 border at scale 2 is
			// placed 0.08 in local space.
			vertices = new Vector3[16];
			vertices[0] = new Vector3(x0, y1 + FirstBorderYValueScale9 / scaleFactor.y, 0.0f) + offset;
			vertices[1] = new Vector3(x0, y1, 0.0f) + offset;
			vertices[2] = new Vector3(x0 + FirstBorderXValueScale9 / scaleFactor.x, y1, 0.0f) + offset;
			vertices[3] = new Vector3(x0 + FirstBorderXValueScale9 / scaleFactor.x, y1 + FirstBorderYValueScale9 / scaleFactor.y, 0.0f) + offset;
			vertices[4] = new Vector3(x1 + SecondBorderXValueScale9 / scaleFactor.x, y1 + FirstBorderYValueScale9 / scaleFactor.y, 0.0f) + offset;
			vertices[5] = new Vector3(x1 + SecondBorderXValueScale9 / scaleFactor.x, y1, 0.0f) + offset;
			vertices[6] = new Vector3(x1, y1, 0.0f) + offset;
			vertices[7] = new Vector3(x1, y1 + FirstBorderYValueScale9 / scaleFactor.y, 0.0f) + offset;
			vertices[8] = new Vector3(x0, y0, 0.0f) + offset;
			vertices[9] = new Vector3(x0, y0 + SecondBorderYValueScale9 / scaleFactor.y, 0.0f) + offset;
			vertices[10] = new Vector3(x0 + FirstBorderXValueScale9 / scaleFactor.x, y0 + SecondBorderYValueScale9 / scaleFactor.y, 0.0f) + offset;
			vertices[11] = new Vector3(x0 + FirstBorderXValueScale9 / scaleFactor.x, y0, 0.0f) + offset;
			vertices[12] = new Vector3(x1 + SecondBorderXValueScale9 / scaleFactor.x, y0, 0.0f) + offset;
			vertices[13] = new Vector3(x1 + SecondBorderXValueScale9 / scaleFactor.x, y0 + SecondBorderYValueScale9 / scaleFactor.y, 0.0f) + offset;
			vertices[14] = new Vector3(x1, y0 + SecondBorderYValueScale9 / scaleFactor.y, 0.0f) + offset;
			vertices[15] = new Vector3(x1, y0, 0.0f) + offset;
			
			// Nine cells of two triangles of three indices make 54; hiding the centre cell (3, 4,
			// 10, 13) drops six and leaves 48.
			int triangleCount = scale9hideCenter ? 48 : 54;
			triangles = new int[triangleCount];
			int triangleIndex = 0;
			triangles[triangleIndex] = 1; triangles[triangleIndex + 1] = 2; triangles[triangleIndex + 2] = 0; triangleIndex += 3;
			triangles[triangleIndex] = 2; triangles[triangleIndex + 1] = 3; triangles[triangleIndex + 2] = 0; triangleIndex += 3;
			triangles[triangleIndex] = 2; triangles[triangleIndex + 1] = 5; triangles[triangleIndex + 2] = 3; triangleIndex += 3;
			triangles[triangleIndex] = 5; triangles[triangleIndex + 1] = 4; triangles[triangleIndex + 2] = 3; triangleIndex += 3;
			triangles[triangleIndex] = 5; triangles[triangleIndex + 1] = 6; triangles[triangleIndex + 2] = 4; triangleIndex += 3;
			triangles[triangleIndex] = 6; triangles[triangleIndex + 1] = 7; triangles[triangleIndex + 2] = 4; triangleIndex += 3;
			triangles[triangleIndex] = 0; triangles[triangleIndex + 1] = 3; triangles[triangleIndex + 2] = 9; triangleIndex += 3;
			triangles[triangleIndex] = 3; triangles[triangleIndex + 1] = 10; triangles[triangleIndex + 2] = 9; triangleIndex += 3;
			if (!scale9hideCenter) {
				triangles[triangleIndex] = 3; triangles[triangleIndex + 1] = 4; triangles[triangleIndex + 2] = 10; triangleIndex += 3;
				triangles[triangleIndex] = 4; triangles[triangleIndex + 1] = 13; triangles[triangleIndex + 2] = 10; triangleIndex += 3;
			}
			triangles[triangleIndex] = 4; triangles[triangleIndex + 1] = 7; triangles[triangleIndex + 2] = 13; triangleIndex += 3;
			triangles[triangleIndex] = 7; triangles[triangleIndex + 1] = 14; triangles[triangleIndex + 2] = 13; triangleIndex += 3;
			triangles[triangleIndex] = 9; triangles[triangleIndex + 1] = 10; triangles[triangleIndex + 2] = 8; triangleIndex += 3;
			triangles[triangleIndex] = 10; triangles[triangleIndex + 1] = 11; triangles[triangleIndex + 2] = 8; triangleIndex += 3;
			triangles[triangleIndex] = 10; triangles[triangleIndex + 1] = 13; triangles[triangleIndex + 2] = 11; triangleIndex += 3;
			triangles[triangleIndex] = 13; triangles[triangleIndex + 1] = 12; triangles[triangleIndex + 2] = 11; triangleIndex += 3;
			triangles[triangleIndex] = 13; triangles[triangleIndex + 1] = 14; triangles[triangleIndex + 2] = 12; triangleIndex += 3;
			triangles[triangleIndex] = 14; triangles[triangleIndex + 1] = 15; triangles[triangleIndex + 2] = 12; triangleIndex += 3;
			
			float FirstBorderXUVValue = flipHorizontal? -scale9borderRight : scale9borderLeft;
			float SecondBorderXUVValue = flipHorizontal ? scale9borderLeft : -scale9borderRight;
			float FirstBorderYUVValue = flipVertical ? scale9borderBottom : -scale9borderTop;
			float SecondBorderYUVValue = flipVertical ? -scale9borderTop : scale9borderBottom ;
			// Borders are in pixels of the full texture, recovered from the asset's size and rect
			// fraction: 64 pixels at rect width 0.25 gives 256, so an 8 pixel border spans 8/256 =
			// 0.03125 in UV.
			float ImageWidth = Mathf.Round(textureWidth / texCoords.width), ImageHeight = Mathf.Round(textureHeight / texCoords.height);
			float FirstBorderUVXValue = FirstBorderXUVValue / ImageWidth;
			float SecondBorderUVXValue = SecondBorderXUVValue / ImageWidth;
			float FirstBorderUVYValue = FirstBorderYUVValue / ImageHeight;
			float SecondBorderUVYValue = SecondBorderYUVValue / ImageHeight;
			
			uvs = new Vector2[16];
			// Each UV uses the same row and column pattern as the vertex with the same index, so
			// index n in both arrays describes one grid point.
			uvs[0] = new Vector2(texLeft, texBottom + FirstBorderUVYValue);
			uvs[1] = new Vector2(texLeft, texBottom);
			uvs[2] = new Vector2(texLeft + FirstBorderUVXValue, texBottom);
			uvs[3] = new Vector2(texLeft + FirstBorderUVXValue, texBottom + FirstBorderUVYValue);
			uvs[4] = new Vector2(texRight + SecondBorderUVXValue, texBottom + FirstBorderUVYValue);
			uvs[5] = new Vector2(texRight + SecondBorderUVXValue, texBottom);
			uvs[6] = new Vector2(texRight, texBottom);
			uvs[7] = new Vector2(texRight, texBottom + FirstBorderUVYValue);
			uvs[8] = new Vector2(texLeft, texTop);
			uvs[9] = new Vector2(texLeft, texTop + SecondBorderUVYValue);
			uvs[10] = new Vector2(texLeft + FirstBorderUVXValue, texTop + SecondBorderUVYValue);
			uvs[11] = new Vector2(texLeft + FirstBorderUVXValue, texTop);
			uvs[12] = new Vector2(texRight + SecondBorderUVXValue, texTop);
			uvs[13] = new Vector2(texRight + SecondBorderUVXValue, texTop + SecondBorderUVYValue);
			uvs[14] = new Vector2(texRight, texTop + SecondBorderUVYValue);
			uvs[15] = new Vector2(texRight, texTop);
			
			colours = new Color[16];
		}
		
		// Clipping runs only for a clip rectangle with positive width and height; its edges are
		// turned into offsets from the world position.
		if (clipRect.width > 0 && clipRect.height > 0) {
			float clipLeft = clipRect.xMin - transform.position.x;
			float clipRight = clipRect.xMax - transform.position.x;
			float clipBottom = clipRect.yMax - transform.position.y;
			float clipTop = clipRect.yMin - transform.position.y;
			if (!isScale9) {
				// UV change per local unit, e.g. 0.5 of UV across a width of 2 gives 0.25.
				double globalDeltaTexCoordsBymesh = (double)(texRight - texLeft) / (double)(x1 - x0);
				double globalDeltaTexCoordsBymeshVertical = (double)(texBottom - texTop) / (double)(y1 - y0);
				ClipQuadVertices(vertices, uvs, clipLeft, clipBottom, clipRight, clipTop, new Vector3(x0, y0), new Vector3(texLeft, texTop), globalDeltaTexCoordsBymesh, globalDeltaTexCoordsBymeshVertical);
			} else {
				// Lays the grid out row by row from the y0 edge to the y1 edge, each row from the
				// x0 side to the x1 side; the same map writes the results back, so the triangle
				// indices stay valid.
				int[] reOrderVertices = new int []{8, 11, 12, 15, 9, 10, 13, 14, 0, 3, 4, 7, 1, 2, 5, 6};
				Vector3[] quadVertices = new Vector3[16];
				Vector2[] quadUvs = new Vector2[16];
				for (int i = 0; i < reOrderVertices.Length; ++i) {
					quadVertices[i] = vertices[reOrderVertices[i]];
					quadUvs[i] = uvs[reOrderVertices[i]];
				}
				ClipScale9Grid(quadVertices, quadUvs, clipLeft, clipBottom, clipRight, clipTop);
				for (int i = 0; i < reOrderVertices.Length; ++i) {
					vertices[reOrderVertices[i]] = quadVertices[i];
					uvs[reOrderVertices[i]] = quadUvs[i];
				}
			}
		}

		// Every vertex gets the same colour, with alpha already multiplied by privateAlpha.
		for (int i = 0; i < colours.Length; ++i)
		{
			colours[i] = color4;
		}

		// Clearing first lets a vertex array of a different length (4 or 16) be assigned without
		// clashing with the previous triangle indices.
		mesh.Clear();
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.colors = colours;
		mesh.triangles = triangles;
		mesh.RecalculateBounds();
		
		// Material is chosen after the geometry from the gray flag and the combined alpha.
		if(textureAsset != null)
			mr.sharedMaterial = textureAsset.GetMat(isGray, color.a * privateAlpha);
	}

	/// <summary>
	/// Shifts the centred mesh so the pivot sits at the chosen anchor, e.g. UpperLeft with width 2
	/// and height 1 returns (1, -0.5), giving a mesh from x 0 to 2 and y -1 to 0.
	/// </summary>
	public override Vector2 GetAnchorFromOffset()
	{
		switch (anchorFrom)
		{
		
						case TextAnchor.UpperLeft:
							return new Vector2(width * 0.5f, -height * 0.5f);
		
		
						case TextAnchor.UpperCenter:
							return new Vector2(0.0f, -height * 0.5f);
		
		
						case TextAnchor.UpperRight:
							return new Vector2(-width * 0.5f, -height * 0.5f);
		
		
						case TextAnchor.MiddleLeft:
							return new Vector2(width * 0.5f, 0.0f);

		
						case TextAnchor.MiddleCenter:
							return Vector2.zero;
		
		
						case TextAnchor.MiddleRight:
							return new Vector2(-width * 0.5f, 0.0f);
		
		
		
						case TextAnchor.LowerLeft:
							return new Vector2(width * 0.5f, height * 0.5f);
		
		
						case TextAnchor.LowerCenter:
							return new Vector2(0.0f, height * 0.5f);
		
		
						case TextAnchor.LowerRight:
							return new Vector2(-width * 0.5f, height * 0.5f);
					
		
						default: 
							return base.GetAnchorFromOffset();	
		}
	}
	

	public void SetColor(Color color)
	{
		if (this.color != color) {
			needsRebuild = true;
			this.color = color;
		}
	}
	
	public void SetAlpha(float alpha)
	{
		if (color.a != alpha) {
			needsRebuild = true;
			color.a = alpha;
		}
	}
	
	/// <summary>
	/// Kept apart from color.a so SetAlpha and SetPrivateAlpha can each change alpha without
	/// overwriting the other.
	/// </summary>
	public override void SetPrivateAlpha(float alpha)
	{
		if (privateAlpha != alpha) {
		    privateAlpha = alpha;
			needsRebuild = true;			
		}
    }

	public float GetAlpha()
	{
		return color.a;
	}

	public override float GetColliderWidth()
	{
		return width;
	}
	
	public override float GetColliderHeight()
	{
		return height;
	}
	
	/// <summary>
	/// During play the material is swapped at once; in edit mode the new flag is read at the next
	/// rebuild.
	/// </summary>
	public void SetGray(bool gray)
	{
		if (gray != isGray)
		{
			isGray = gray;
			if (Application.isPlaying && textureAsset != null)
			{
				mr.sharedMaterial = textureAsset.GetMat(isGray, color.a * privateAlpha);
			}
		}
	}
	
	public void SetWidth(float newWidth)
	{
		if (newWidth != width) {
			width = newWidth;
			needsRebuild = true;
		}
	}
	
	public void SetHeight(float newHeight)
	{
		if (newHeight != height) {
			height = newHeight;
			needsRebuild = true;
		}
	}
	
	
	/// <summary>
	/// Unlike ApplyTransform this multiplies the size without touching the transform.
	/// </summary>
	public void ApplyScale(Vector3 scale)
	{
		float newWidth = width * scale.x;
		float newHeight = height * scale.y;
		if (width != newWidth) {
			width = newWidth;
			needsRebuild = true;
		}
		if (height != newHeight) {
			height = newHeight;
			needsRebuild = true;
		}
	}
	
	/// <summary>
	/// Truncation baselines, captured on the first call only, so each portion is relative to the
	/// original rather than to the last truncation.
	/// </summary>
	private bool widthDefaults = false;
	private bool heightDefaults = false;
	private float initialTextCoordWidth = -1;
	private float initialWidth = -1;
	private float initialX = -1;
	private float initialTextCoordHeight = -1;
	private float initialHeight = -1;
	private float initialY = -1;
	/// <summary>
	/// Keeps the left part of the texture by shrinking the rect width while leaving its x alone,
	/// e.g. initial width 4: portion 0.5 gives 2, then portion 0.25 gives 1 rather than 0.5.
	/// </summary>
	public void TruncateWidth(float portion, TextAlignment alignment = TextAlignment.Left)
	{		
		float originalWidth = width;
		Vector3 localpos = transform.localPosition;
		if (!widthDefaults) {
			initialX = localpos.x;
			initialWidth = width;
			initialTextCoordWidth = texCoords.width;
			widthDefaults = true;
		}
		texCoords = new Rect(texCoords.x, texCoords.y, portion * initialTextCoordWidth, texCoords.height);
		width = portion * initialWidth;
		
		float delta = width - originalWidth;
		// The rect is already updated at this point even when the width did not change.
		if (delta == 0) {
			return;
		}
		needsRebuild = true;
		// Position is recomputed from the saved start, not shifted from the current one, so
		// repeated calls do not drift.
		localpos.x = initialX;
		switch (alignment) {
		case TextAlignment.Left:
			// A left-anchored image already grows from its left edge; any other anchor is shifted
			// so the left edge stays put, e.g. initial width 4 at portion 0.5 moves left by 1.
			// Alignments other than Left and Right leave x at its start value.
			if (anchorFrom != TextAnchor.LowerLeft && anchorFrom != TextAnchor.MiddleLeft && anchorFrom != TextAnchor.UpperLeft) {
				localpos.x = initialX - initialWidth * 0.5f * (1 - portion);
			}
			break;
		case TextAlignment.Right:
			if (anchorFrom != TextAnchor.LowerRight && anchorFrom != TextAnchor.MiddleRight && anchorFrom != TextAnchor.UpperRight) {
				localpos.x = initialX + initialWidth * 0.5f * (1 - portion);
			}
			break;
		}
		Vector3 delta2 = transform.localPosition;
		transform.localPosition = localpos;
		delta2 = transform.localPosition - delta2;
	}
	
	/// <summary>
	/// Works like TruncateWidth on the vertical axis, keeping the region from the rect's y.
	/// </summary>
	public void TruncateHeight(float portion, TextAnchor alignment = TextAnchor.LowerCenter)
	{
		float originalHeight = height;
		Vector3 localpos = transform.localPosition;
		if (!heightDefaults) {
			initialY = localpos.y;
			initialHeight = height;
			initialTextCoordHeight = texCoords.height;
			heightDefaults = true;
		}
		texCoords = new Rect(texCoords.x, texCoords.y, texCoords.width, portion * initialTextCoordHeight);
		height = portion * initialHeight;
		
		float delta = height - originalHeight;
		if (delta == 0) {
			return;
		}
		needsRebuild = true;
		localpos.y = initialY;
		switch (alignment) {
		case TextAnchor.LowerCenter:
			// A bottom-anchored image already keeps its lower edge; others move down by half the
			// removed height. Anchors other than LowerCenter and UpperCenter leave y at its start
			// value.
			if (anchorFrom != TextAnchor.LowerLeft && anchorFrom != TextAnchor.LowerCenter && anchorFrom != TextAnchor.LowerRight) {
				localpos.y = initialY - initialHeight * 0.5f * (1 - portion);
			}
			break;
		case TextAnchor.UpperCenter:
			if (anchorFrom != TextAnchor.UpperLeft && anchorFrom != TextAnchor.UpperCenter && anchorFrom != TextAnchor.UpperRight) {
				localpos.y = initialY + initialHeight * 0.5f * (1 - portion);
			}
			break;
		}
		Vector3 delta2 = transform.localPosition;
		transform.localPosition = localpos;
		delta2 = transform.localPosition - delta2;
	}
	
	/// <summary>
	/// Re-reads the referenced asset and only reinitialises when it differs from the one shown.
	/// </summary>
	public override void RefreshAssets() {
		QUALARATextureAsset newTexts = textureAssetRef.Get<QUALARATextureAsset>();
		if (newTexts != textureAsset)
		{
			SetImageTexture(newTexts);
			needsRebuild = true;
		}
	}
	
}
