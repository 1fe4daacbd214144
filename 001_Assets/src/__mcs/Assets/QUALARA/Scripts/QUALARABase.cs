using UnityEngine;

/*
 * Base of every QUALARA UI element: its anchor (which point of the element sits on its transform),
 * its hit box (a BoxCollider on the QUALARA layer, sized to the element) and its clipping rectangle.
 */
[AddComponentMenu("")]
public class QUALARABase : MonoBehaviour
{
	public TextAnchor anchorFrom = TextAnchor.MiddleCenter;
	public Rect clipRect;

	protected BoxCollider boxCollider;

	private TextAnchor lastAnchorFrom = TextAnchor.MiddleCenter;

	public virtual void Start()
	{
		if (boxCollider == null)
			boxCollider = (BoxCollider)GetComponent(typeof(BoxCollider));
		if (boxCollider != null)
		{
			// input elements are hit-tested by the QUALARASystem on their layer; the first one brings the system up
			if (this is QUALARAInputBase && QUALARASystem.instance != null && gameObject.layer == 0)
				gameObject.layer = QUALARASystem.QUALARALayer;
			if (GetColliderWidth() > 0.0f && GetColliderHeight() > 0.0f)
				boxCollider.size = new Vector3(GetColliderWidth(), GetColliderHeight(), boxCollider.size.z);
		}
		lastAnchorFrom = anchorFrom;
		UpdateColliderCenter();
	}

	public virtual void LateUpdate()
	{
	}

	// True once after the anchor has moved; keeps the hit box on the anchored element.
	public bool AnchorChanged()
	{
		UpdateColliderCenter();
		if (lastAnchorFrom == anchorFrom)
			return false;
		lastAnchorFrom = anchorFrom;
		return true;
	}

	private void UpdateColliderCenter()
	{
		if (boxCollider != null)
		{
			Vector2 offset = GetAnchorFromOffset();
			boxCollider.center = new Vector3(offset.x, offset.y, boxCollider.center.z);
		}
	}

	// Offset from the transform to the element's center for the current anchor.
	public virtual Vector2 GetAnchorFromOffset()
	{
		float w = GetColliderWidth() * 0.5f;
		float h = GetColliderHeight() * 0.5f;
		float x = 0.0f, y = 0.0f;
		switch (anchorFrom)
		{
		case TextAnchor.UpperLeft: case TextAnchor.MiddleLeft: case TextAnchor.LowerLeft: x = w; break;
		case TextAnchor.UpperRight: case TextAnchor.MiddleRight: case TextAnchor.LowerRight: x = -w; break;
		}
		switch (anchorFrom)
		{
		case TextAnchor.UpperLeft: case TextAnchor.UpperCenter: case TextAnchor.UpperRight: y = -h; break;
		case TextAnchor.LowerLeft: case TextAnchor.LowerCenter: case TextAnchor.LowerRight: y = h; break;
		}
		return new Vector2(x, y);
	}

	public virtual float GetColliderWidth()
	{
		return boxCollider != null ? boxCollider.size.x : 0.0f;
	}

	public virtual float GetColliderHeight()
	{
		return boxCollider != null ? boxCollider.size.y : 0.0f;
	}

	public virtual void SetPrivateAlpha(float alpha)
	{
	}

	public virtual void RefreshAssets()
	{
	}

	public void SetClipRect(Rect r)
	{
		if (clipRect != r)
		{
			clipRect = r;
			UpdateClipping();
		}
	}

	public virtual void UpdateClipping()
	{
	}

	// Clamps a quad (vertices 0..3) to the clip edges, moving each uv by the texture distance the vertex moved.
	protected void ClipQuadVertices(Vector3[] verts, Vector2[] uvs, float clipL, float clipB, float clipR, float clipT, Vector3 origin, Vector3 texOrigin, double dTexX, double dTexY)
	{
		for (int i = 0; i < verts.Length; i++)
		{
			Vector3 v = verts[i];
			float x = Mathf.Clamp(v.x, Mathf.Min(clipL, clipR), Mathf.Max(clipL, clipR));
			float y = Mathf.Clamp(v.y, Mathf.Min(clipB, clipT), Mathf.Max(clipB, clipT));
			uvs[i] = new Vector2((float)(uvs[i].x + (x - v.x) * dTexX), (float)(uvs[i].y + (y - v.y) * dTexY));
			verts[i] = new Vector3(x, y, v.z);
		}
	}

	// Clamps a 4x4 grid (row by row, bottom to top) to the clip edges; uvs follow the grid's piecewise mapping.
	protected void ClipScale9Grid(Vector3[] verts, Vector2[] uvs, float clipL, float clipB, float clipR, float clipT)
	{
		float[] xs = new float[4], us = new float[4], ys = new float[4], vs = new float[4];
		for (int i = 0; i < 4; i++)
		{
			xs[i] = verts[i].x; us[i] = uvs[i].x;
			ys[i] = verts[i * 4].y; vs[i] = uvs[i * 4].y;
		}
		for (int i = 0; i < verts.Length; i++)
		{
			float x = Mathf.Clamp(verts[i].x, Mathf.Min(clipL, clipR), Mathf.Max(clipL, clipR));
			float y = Mathf.Clamp(verts[i].y, Mathf.Min(clipB, clipT), Mathf.Max(clipB, clipT));
			verts[i] = new Vector3(x, y, verts[i].z);
			uvs[i] = new Vector2(Interpolate(xs, us, x), Interpolate(ys, vs, y));
		}
	}

	private static float Interpolate(float[] pos, float[] val, float p)
	{
		for (int i = 0; i < pos.Length - 1; i++)
		{
			float a = pos[i], b = pos[i + 1];
			if ((p >= Mathf.Min(a, b) && p <= Mathf.Max(a, b)) || i == pos.Length - 2)
				return a == b ? val[i] : val[i] + (val[i + 1] - val[i]) * (p - a) / (b - a);
		}
		return val[0];
	}
}
