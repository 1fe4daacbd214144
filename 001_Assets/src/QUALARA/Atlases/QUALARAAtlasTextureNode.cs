using UnityEngine;

public class QUALARAAtlasTextureNode
{
	public Rect rect;
	public QUALARAAtlasTextureNode[] children;
	public Texture texture = null;

	private Rect rectWithPadding;
	private int paddedWidth;
	private int paddedHeight;

	// default padding probably could be based on mipmap level count to ensure that you don't have to worry about it
	public int defaultPadding = 6;

	private QUALARAAtlasTextureNode(int padding)
	{
		defaultPadding = padding;
	}

	public QUALARAAtlasTextureNode(int padding, Rect rect)
	{
		defaultPadding = padding;
		this.rect = rect;
		this.rectWithPadding = rect;
	}

	// returns null if no more textures can fit in the atlas
	public QUALARAAtlasTextureNode Insert(Texture texture)
	{
		float aspect = rect.width / rect.height;

		return Insert(texture, aspect);
	}

	private QUALARAAtlasTextureNode Insert(Texture texture, float aspect)
	{
		if (children != null)
		{
			QUALARAAtlasTextureNode result = children[0].Insert(texture);
			if (result != null)
			{
				return result;
			}

			return children[1].Insert(texture);
		}

		if (this.texture != null)
		{
			return null; // already took this node, can't fit anywhere
		}

		if (this.rect == rectWithPadding)
		{
			if ((texture.width > (rect.width - defaultPadding)) || (texture.height > (rect.height - defaultPadding)))
			{
				return null; // texture doesn't fit
			}
		}
		else if ((texture.width > rect.width) || (texture.height > rect.height))
		{
			return null; // texture doesn't fit
		}

		// if the texture is exactly the right size, just stick it in here
		if (texture.width == rect.width && texture.height == rect.height)
		{
			this.texture = texture;
			return this; // take it, it's exactly the right size
		}

		// else split this node, so it has 2 children, with one hosting the texture and the other hosting the excess

		children = new QUALARAAtlasTextureNode[2];
		children[0] = new QUALARAAtlasTextureNode(defaultPadding);
		children[1] = new QUALARAAtlasTextureNode(defaultPadding);

		// figure out which direction to do the split
		float w = (rect.width - texture.width);
		float h = (rect.height - texture.height) * aspect; // adjust height to favor landscape, since it's easier to do in engine

		if (w > h)
		{
			// split left/right
			children[0].rectWithPadding = new Rect(rectWithPadding.xMin, rectWithPadding.yMin, texture.width + (2 * defaultPadding), rectWithPadding.height);
			children[0].rect = new Rect(rectWithPadding.xMin + defaultPadding, rectWithPadding.yMin, texture.width, rect.height);
			children[1].rectWithPadding = new Rect(rectWithPadding.xMin + texture.width + (2 * defaultPadding), rectWithPadding.yMin, rectWithPadding.width - texture.width - (2 * defaultPadding), rectWithPadding.height);
			children[1].rect = children[1].rectWithPadding;
		}
		else
		{
			// split top/bottom
			children[0].rectWithPadding = new Rect(rectWithPadding.xMin, rectWithPadding.yMin, rectWithPadding.width, texture.height + (defaultPadding * 2));
			children[0].rect = new Rect(rectWithPadding.xMin, rectWithPadding.yMin + defaultPadding, rect.width, texture.height);
			children[1].rectWithPadding = new Rect(rectWithPadding.xMin, rectWithPadding.yMin + texture.height + (defaultPadding * 2), rectWithPadding.width, rectWithPadding.height - texture.height - (defaultPadding * 2));
			children[1].rect = children[1].rectWithPadding;
		}


		// insert into the first child we created
		return children[0].Insert(texture);
	}
}
