using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Assets
{
	public class AtlasGeneratorTests
	{
		[Fact]
		public void EveryTextureIsPlacedInsideItsAtlasWithoutOverlapAndCopiedThere()
		{
			QUALARAAtlasGenerator generator = new QUALARAAtlasGenerator(new QUALARAAtlasCreationParams { maxAtlasWidth = 64, maxAtlasHeight = 64, padding = 2 });
			int[][] sizes = { new[] { 20, 10 }, new[] { 8, 8 }, new[] { 30, 12 }, new[] { 5, 17 }, new[] { 12, 12 } };
			Texture2D[] textures = sizes.Select((s, i) =>
			{
				Texture2D t = new Texture2D(s[0], s[1], TextureFormat.ARGB32, false);
				t.SetPixels(Enumerable.Repeat(new Color(i / 10f, 1f, 0f, 1f), s[0] * s[1]).ToArray());
				generator.RegisterTexture(t);
				return t;
			}).ToArray();

			QUALARAAtlasOutput output = generator.Generate();
			Assert.Equal(textures.OrderBy(t => t.GetHashCode()), output.textures.OrderBy(t => t.GetHashCode()));
			for (int i = 0; i < output.textures.Length; i++)
			{
				Texture2D atlas = output.atlases[output.atlasPerTexture[i]];
				Rect r = output.texCoords[i];
				Assert.Equal(new Vector2(output.textures[i].width, output.textures[i].height), new Vector2(r.width, r.height));
				Assert.True(r.xMin >= 0 && r.yMin >= 0 && r.xMax <= atlas.width && r.yMax <= atlas.height && atlas.width <= 64 && atlas.height <= 64);
				for (int j = 0; j < i; j++)
				{
					Rect o = output.texCoords[j];
					Assert.False(output.atlasPerTexture[j] == output.atlasPerTexture[i] && o.xMin < r.xMax && r.xMin < o.xMax && o.yMin < r.yMax && r.yMin < o.yMax);
				}
				// texCoords count rows from the other edge of the atlas than its pixels do
				Color c = atlas.GetPixels()[(int)(atlas.height - r.yMin - r.height / 2) * atlas.width + (int)(r.xMin + r.width / 2)];
				Assert.Equal(output.textures[i].GetPixels()[0], c);
			}
		}
	}
}
