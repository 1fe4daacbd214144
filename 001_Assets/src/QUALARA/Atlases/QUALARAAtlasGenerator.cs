/*
 * Packs queued textures into one or more atlas textures. RegisterTexture and UnregisterTextures
 * fill newTextures. Generate sorts that queue by area and lays it out greedily with
 * QUALARAAtlasTextureNode split trees: the largest unplaced texture opens an atlas, then the
 * largest remaining texture that fits fills it. It halves the last atlas while its contents still
 * fit in one, copies pixels with a clamped edge border, and empties the queue. CalculateAtlasInfo
 * and CalculateAtlasCount run the same layout without building textures and leave the queue
 * registered, though reordered. Layout results are indices into newTextures, so the list must not
 * change between layout and use.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class QUALARAAtlasGenerator
{
	/// <summary>
	/// Starting size for each new atlas, replaced by the constructor's values; layout doubles a
	/// dimension until the largest texture plus padding on both sides fits.
	/// </summary>
	public int maxAtlasWidth = 1024;
	public int maxAtlasHeight = 1024;
	/// <summary>
	/// Added on each side of a texture when sizing an atlas, and passed doubled to each node.
	/// </summary>
	public int defaultPadding = 3;

	/// <summary>
	/// Pending textures; the same reference may appear several times, and sorting keeps copies
	/// adjacent so they share one placement.
	/// </summary>
	private List<Texture2D> newTextures = new List<Texture2D>();

	/// <summary>
	/// Copies the three values from atlasParams, which must not be null.
	/// </summary>
	public QUALARAAtlasGenerator(QUALARAAtlasCreationParams atlasParams)
	{
		this.maxAtlasWidth = atlasParams.maxAtlasWidth;
		this.maxAtlasHeight = atlasParams.maxAtlasHeight;
		this.defaultPadding = atlasParams.padding;
	}

	// this is the regular API, used by the Asset pipeline.  Can also be used by future runtime systems
	public void RegisterTexture(Texture2D texture)
	{
		newTextures.Add(texture);
	}

	/// <summary>
	/// Removes one occurrence per array entry, so a texture registered twice must be listed twice;
	/// textures not in the queue are skipped.
	/// </summary>
	public void UnregisterTextures(Texture2D[] textures)
	{
		if (textures == null)
		{
			return;
		}

		for (int i = 0; i < textures.Length; i++)
		{
			int index = newTextures.IndexOf(textures[i]);
			if (index != -1)
			{
				newTextures.RemoveAt(index);
			}
		}
	}

	/// <summary>
	/// Because the queue is cleared, a second call without new registrations returns empty arrays.
	/// </summary>
	public QUALARAAtlasOutput Generate()
	{
		QUALARAAtlasOutput result = CreateAtlases();
		newTextures.Clear();
		return result;
	}

	// helper function to go through the entire generation process and spit out the
	//  same arrays that the runtime generator currently returns
	public int CalculateAtlasInfo(out Texture2D[] textures, out int[] atlasTextureMap, out Vector2[] atlasSizes)
	{
		SortBySize(newTextures);
		List<List<int>> atlases;
		List<List<Rect>> newTexLocations;
		List<QUALARAAtlasTextureNode> atlasNodes;
		GenerateAtlasLayout_Full(out atlases, out newTexLocations, out atlasNodes);

		List<Texture2D> textureList = new List<Texture2D>();
		List<int> atlasMapList = new List<int>();

		for (int i = 0; i < atlases.Count; i++)
		{
			List<Texture2D> newTexs = new List<Texture2D>();
			for (int j = 0; j < atlases[i].Count; j++)
			{
				newTexs.Add(newTextures[atlases[i][j]]);
			}
			for (int j = 0; j < newTexs.Count; j++)
			{
				// Copies of the same texture share a placement, so only the first is recorded.
				if (!textureList.Contains(newTexs[j]))
				{
					textureList.Add(newTexs[j]);
					atlasMapList.Add(i);
				}
			}
		}

		textures = textureList.ToArray();
		atlasTextureMap = atlasMapList.ToArray();
		atlasSizes = new Vector2[atlasNodes.Count];
		for (int i = 0; i < atlasNodes.Count; i++)
		{
			// The root node's rect is the final atlas size, after any doubling for large textures
			// or halving of the last atlas.
			atlasSizes[i] = new Vector2(atlasNodes[i].rect.width, atlasNodes[i].rect.height);
		}

		return atlasNodes.Count;
	}


	public int CalculateAtlasCount()
	{
		SortBySize(newTextures);
		List<List<int>> atlases;
		List<List<Rect>> newTexLocations;
		List<QUALARAAtlasTextureNode> atlasNodes;
		GenerateAtlasLayout_Full(out atlases, out newTexLocations, out atlasNodes);

		return atlasNodes.Count;
	}

	/// <summary>
	/// Builds each atlas image and records where every distinct texture landed, as pixel rects in
	/// atlas space.
	/// </summary>
	private QUALARAAtlasOutput CreateAtlases()
	{
		List<List<int>> atlases;
		List<List<Rect>> newTexLocations;
		List<QUALARAAtlasTextureNode> atlasNodes;
		GenerateAtlasLayout_Full(out atlases, out newTexLocations, out atlasNodes);

		Texture2D[] atlasList = new Texture2D[atlases.Count];
		List<Texture2D> textureList = new List<Texture2D>();
		List<Rect> texCoordList = new List<Rect>();
		List<int> atlasMapList = new List<int>();

		for (int i = 0; i < atlases.Count; i++)
		{
			List<Texture2D> newTexs = new List<Texture2D>();
			for (int j = 0; j < atlases[i].Count; j++)
			{
				newTexs.Add(newTextures[atlases[i][j]]);
			}
			Texture2D atlas = null;
			CreateAtlas(atlasNodes[i], newTexs, newTexLocations[i], out atlas);
			atlasList[i] = atlas;

			if (newTexLocations[i] == null)
			{
				GeneratedPlugin.DebugLogError("failed to create atlas");
			}

			for (int j = 0; j < newTexs.Count; j++)
			{
				Rect texRect = new Rect(0, 0, newTexs[j].width, newTexs[j].height);
				// texRect starts at 0,0, so texX and texY are 0 and the position comes only from
				// the layout.
				float texX = (texRect.xMin / newTexs[j].width) * atlas.width;
				float texY = (texRect.yMin / newTexs[j].height) * atlas.height;

				float rectX = texX + newTexLocations[i][j].x;
				float rectY = texY + newTexLocations[i][j].y;
				// Flips y to count from the opposite edge: in a 512-high atlas, a 64-high texture
				// written from row 10 gives 512 - 10 - 64 = 438.
				float rectY2 = atlas.height - rectY - texRect.height;
				Rect texCoords = new Rect(rectX, rectY2, texRect.width, texRect.height);

				// Keeps the first occurrence only, matching the order CalculateAtlasInfo produces.
				if (!textureList.Contains(newTexs[j]))
				{
					textureList.Add(newTexs[j]);
					texCoordList.Add(texCoords);
					atlasMapList.Add(i);
				}
			}
		}

		return new QUALARAAtlasOutput()
		{
			atlases = atlasList,
			textures = textureList.ToArray(),
			texCoords = texCoordList.ToArray(),
			atlasPerTexture = atlasMapList.ToArray()
		}; ;
	}

	/// <summary>
	/// Lays out every queued texture at the maximum size, then tries to shrink only the last atlas.
	/// It halves both dimensions and re-lays out that atlas's textures, keeping the smallest size
	/// that still holds them in one atlas.
	/// </summary>
	private void GenerateAtlasLayout_Full(out List<List<int>> atlases, out List<List<Rect>> newTexLocations, out List<QUALARAAtlasTextureNode> atlasNodes)
	{
		SortBySize(newTextures);

		// Flags, by queue index, which textures are placed; GenerateAtlasLayout sets them, and the
		// shrink loop clears the last atlas's set before each retry.
		bool[] processedTextures = new bool[newTextures.Count];

		atlases = new List<List<int>>();
		newTexLocations = new List<List<Rect>>();
		atlasNodes = new List<QUALARAAtlasTextureNode>();

		GenerateAtlasLayout(processedTextures, atlases, newTexLocations, atlasNodes, maxAtlasWidth, maxAtlasHeight);

		// With an empty queue no atlas is made and the shrink step is skipped.
		if (atlases.Count > 0)
		{
			int lastAtlasWidth = (int)(atlasNodes[atlases.Count - 1].rect.width);
			int lastAtlasHeight = (int)(atlasNodes[atlases.Count - 1].rect.height);

			int reductionCount = 0;

			List<int> savedAtlas = null;
			List<Rect> savedNewTexLocations = null;
			QUALARAAtlasTextureNode savedAtlasNode = null;

			while (lastAtlasHeight > 1 && lastAtlasWidth > 1)
			{
				int nextAtlasWidth = lastAtlasWidth;
				int nextAtlasHeight = lastAtlasHeight;

				nextAtlasWidth /= 2;
				nextAtlasHeight /= 2;

				// mark the textures of the last atlas as unprocessed again
				for (int i = 0; i < atlases[atlases.Count - 1].Count; i++)
				{
					// A successful retry places the same set of textures, so this original index
					// list stays valid for clearing flags on later passes.
					processedTextures[atlases[atlases.Count - 1][i]] = false;
				}

				reductionCount++;

				List<List<int>> reducedAtlases = new List<List<int>>();
				List<List<Rect>> reducedNewTexLocations = new List<List<Rect>>();
				List<QUALARAAtlasTextureNode> reducedAtlasNodes = new List<QUALARAAtlasTextureNode>();

				// regenerate the last atlas, but this time as a better fit
				GenerateAtlasLayout(processedTextures, reducedAtlases, reducedNewTexLocations, reducedAtlasNodes, nextAtlasWidth, nextAtlasHeight);

				// More than one atlas means the halved size can't hold everything, so the previous
				// size is kept. A texture larger than the halved size still doubles its atlas back
				// up inside GenerateAtlasLayout.
				if (reducedAtlasNodes.Count != 1)
				{
					// too small to hold all of the contents, just go with the previous one
					break;
				}

				lastAtlasWidth = nextAtlasWidth;
				lastAtlasHeight = nextAtlasHeight;
				savedAtlas = reducedAtlases[0];
				savedNewTexLocations = reducedNewTexLocations[0];
				savedAtlasNode = reducedAtlasNodes[0];
			}

			// reductionCount reaches 2 only after the first halving succeeded, so the saved layout
			// is set. Example: for a 1024 atlas where 512 fits and 256 doesn't, the count is 2 and
			// the 512 layout is used; if 512 already fails, the count is 1 and the original stays.
			if (reductionCount >= 2)
			{
				atlases[atlases.Count - 1] = savedAtlas;
				newTexLocations[atlases.Count - 1] = savedNewTexLocations;
				atlasNodes[atlases.Count - 1] = savedAtlasNode;
			}
		}

	}

	/// <summary>
	/// Appends atlases to the given lists, which must be empty on entry because ai counts from 0 as
	/// the index of the atlas being filled. Each pass opens an atlas for the largest unplaced
	/// texture, then adds the largest remaining texture that fits until none does.
	/// </summary>
	private void GenerateAtlasLayout(
		bool[] processedTextures, List<List<int>> atlases, List<List<Rect>> newTexLocations,
		List<QUALARAAtlasTextureNode> atlasNodes, int atlasWidth, int atlasHeight)
	{
		int ai = 0;

		// keep making atlases until we're finished with the textures
		while (true)
		{
			int iLargest = FindLargestTexture(newTextures, processedTextures);
			if (iLargest == -1)
			{
				break;
			}

			atlases.Add(new List<int>());
			newTexLocations.Add(new List<Rect>());
			Texture2D tex = newTextures[iLargest];

			int aWidth = atlasWidth;
			// Example: with atlasWidth 256 and padding 3, a 300-wide texture needs 306 > 256, so
			// the width becomes 512.
			while (aWidth < (tex.width + defaultPadding * 2))
			{
				aWidth = aWidth * 2;
			}
			int aHeight = atlasHeight;
			while (aHeight < (tex.height + defaultPadding * 2))
			{
				aHeight *= 2;
			}
			// The node pads by twice defaultPadding, and the sizing above makes the first insert
			// fit.
			QUALARAAtlasTextureNode atlasNode = new QUALARAAtlasTextureNode(defaultPadding * 2, new Rect(0, 0, aWidth, aHeight));
			atlasNodes.Add(atlasNode);

			QUALARAAtlasTextureNode node = atlasNode.Insert(newTextures[iLargest]);

			// add in any other textures that have the same source texture, which should always fit
			int i = iLargest;
			// Relies on SortBySize grouping equal references, and on the scans choosing the first
			// index of the largest area, which is the first of its group.
			while ((i < newTextures.Count) && (newTextures[i] == newTextures[iLargest]))
			{
				atlases[ai].Add(i);
				newTexLocations[ai].Add(node.rect);
				processedTextures[i] = true;
				i++;
			}

			while (true)
			{
				Rect newLocation;
				// Returns -1 once no unplaced texture fits, which ends this atlas.
				int index = AddLargestTextureThatFits(newTextures, processedTextures, atlasNode, out newLocation);

				if (index != -1)
				{
					// add in any other textures that have the same source texture, which should always fit
					i = index;
					while ((i < newTextures.Count) && (newTextures[i] == newTextures[index]))
					{
						atlases[ai].Add(i);
						newTexLocations[ai].Add(newLocation);
						processedTextures[i] = true;
						i++;
					}
				}
				else
				{
					break;
				}
			}

			ai++;
		}

	}

	/// <summary>
	/// Selection sort by area, largest first; after each pick, later copies of the same reference
	/// are swapped in right behind it. Example: [B 4, A 16, C 4, A 16] becomes [A, B, C, A] after
	/// the swap, then [A, A, C, B].
	/// </summary>
	private void SortBySize(List<Texture2D> textures)
	{
		// build atlases with biggest textures first, but keep textures of the same type in adjacent atlases
		for (int i = 0; i < textures.Count; i++)
		{
			int iLargest = -1;
			int largestSize = 0;
			for (int j = i; j < textures.Count; j++)
			{
				int size = textures[j].width * textures[j].height;
				if (size > largestSize)
				{
					largestSize = size;
					iLargest = j;
				}
			}

			Texture2D tempTex = textures[i];
			textures[i] = textures[iLargest];
			textures[iLargest] = tempTex;

			// search for any additional atlases that are the same atlas and move them
			int oldIndex = 0;
			for (int j = iLargest + 1; j < textures.Count; j++)
			{
				if (textures[i] == textures[j])
				{
					oldIndex++;
					tempTex = textures[i + oldIndex];
					textures[i + oldIndex] = textures[j];
					textures[j] = tempTex;
				}
			}
		}
	}

	/// <summary>
	/// Allocates an ARGB32 atlas the size of the root rect without mipmaps and clears it to
	/// transparent.
	/// </summary>
	private void CreateAtlas(QUALARAAtlasTextureNode rootNode, List<Texture2D> textures, List<Rect> newLocations, out Texture2D atlas)
	{
		atlas = new Texture2D((int)rootNode.rect.width, (int)rootNode.rect.height, TextureFormat.ARGB32, false);

		int width = (int)rootNode.rect.width;
		int height = (int)rootNode.rect.height;

		int pcount = width * height;
		Color[] pixels = new Color[pcount];
		Color emptyColor = new Color(0f, 0f, 0f, 0f);
		for (int i = 0; i < pixels.Length; i++)
		{
			pixels[i] = emptyColor;
		}
		atlas.SetPixels(pixels);

		// Fixed border of 3 pixels, independent of defaultPadding.
		int minPad = 3;

		for (int i = 0; i < textures.Count; i++)
		{

			Color[] textureColors = textures[i].GetPixels();
		
			// Covers the texture plus the border; source coordinates are clamped so the border
			// repeats edge pixels. Both arrays are indexed row-major, y times width plus x.
			for (int x = -minPad; x < textures[i].width + minPad; x++)
			{
				for (int y = -minPad; y < textures[i].height + minPad; y++)
				{
					Color c = textureColors[Mathf.Clamp(x, 0, textures[i].width - 1) + (Mathf.Clamp(y, 0, textures[i].height - 1) * textures[i].width)];

					int atX = Mathf.Clamp(x + (int)newLocations[i].x, 0, atlas.width - 1);
					// Clamping to the atlas keeps border pixels near the atlas edge inside the
					// array, writing them onto the edge row or column.
					int atY = Mathf.Clamp(y + (int)newLocations[i].y, 0, atlas.height - 1);

					pixels[atY * atlas.width + atX] = c;
		
				}
			}
		}

		atlas.SetPixels(pixels);
		// Uploads without generating mipmaps and keeps the texture readable.
		atlas.Apply(false, false);
	}

	/// <summary>
	/// Returns the first index with the largest area among unplaced textures, or -1 when none with
	/// nonzero area remains.
	/// </summary>
	private int FindLargestTexture(List<Texture2D> textures, bool[] processedTextures)
	{
		int iLargest = -1;
		int largestSize = 0;
		
		for (int i = 0; i < textures.Count; i++)
		{
			if (!processedTextures[i])
			{
				int size = textures[i].width * textures[i].height;
				if (size > largestSize)
				{
					largestSize = size;
					iLargest = i;
				}
			}
		}

		return iLargest;
	}

	// returns which index of texture was packed into the atlas.
	// newLocation can be used to position the added texture in the atlas
	private int AddLargestTextureThatFits(List<Texture2D> textures, bool[] processedTextures, QUALARAAtlasTextureNode node, out Rect newLocation)
	{
		newLocation = new Rect();

		// don't want to pick the same element each time
		bool[] fitFailures = new bool[textures.Count];
		// Starting from the placed flags excludes placed textures; each failed candidate is then
		// marked so it is tried only once.
		Array.Copy(processedTextures, fitFailures, processedTextures.Length);

		// keep trying to find textures to pack in until we get null back, then we're done with this atlas
		while (true)
		{
			int iLargest = -1;
			int largestSize = 0;

			for (int i = 0; i < textures.Count; i++)
			{
				if (!fitFailures[i])
				{
					int size = textures[i].width * textures[i].height;
					if (size > largestSize)
					{
						largestSize = size;
						iLargest = i;
					}
				}
			}

			if (iLargest == -1)
			{
				return -1;
			}

			// A successful insert changes the node tree; the caller then marks the texture and its
			// copies as placed.
			QUALARAAtlasTextureNode inserted = node.Insert(textures[iLargest]);
			if (inserted != null)
			{
				newLocation = inserted.rect;
				return iLargest;
			}
			else
			{
				fitFailures[iLargest] = true;
			}
		}
	}

	// having all of these loaded after an atlas bake leads to crashes
	private void UnloadOriginalTextures()
	{
		Resources.UnloadUnusedAssets();
		
	}
}
