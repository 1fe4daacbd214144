/*
 * Builds a ribbon mesh of the board's footprint on a separate object, adding one cross-section
 * each time the skater moves past a minimum distance. Start sizes fixed ring buffers from the
 * maximum length and spacing and must run before the other methods, which index them. LateUpdate
 * measures the board's width from four tracked points and hands the two edge points to AddSegment,
 * which writes them into the ring, stitches a quad to the previous pair, cuts the quad ahead and
 * recomputes UVs and alpha fades. AddEmptySegment leaves a gap when drawing resumes, and Clear
 * drops every triangle.
 */
using System;
using UnityEngine;

public class SnowTrailRendererIPhone : MonoBehaviour
{
	public void Clear()
	{
		// Setting every index to 0 turns all triangles into degenerate ones, so nothing draws; the
		// vertex data stays but is no longer referenced.
		for (int i = 0; i < this.triangles.Length; i++)
		{
			this.triangles[i] = 0;
		}
		this.mesh.triangles = this.triangles;
		this.currentSegment = 0;
		this.numActiveSegments = 0;
		this.disabledLastFrame = false;
		this.prevPosition = Vector3.zero;
	}

	private void OnDestroy()
	{
		if (this.trailDecalGO != null)
		{
			// The decal object is created without a parent, so it has to be destroyed here along
			// with this component.
			UnityEngine.Object.Destroy(this.trailDecalGO);
		}
	}

	private void Start()
	{
		// The spacing is a divisor when sizing the buffers, so zero or a negative value is
		// replaced.
		if (this.minDistanceBetweenSegments <= 0f)
		{
			GeneratedPlugin.DebugLogError("Snowtrail ERROR - Minimum segment distance must be higher than zero.");
			this.minDistanceBetweenSegments = 0.1f;
		}
		this.skater = base.GetComponent<Skater>();
		this.trailDecalGO = new GameObject("TrailDecal");
		this.renderer = this.trailDecalGO.AddComponent<MeshRenderer>();
		this.filter = this.trailDecalGO.AddComponent<MeshFilter>();
		this.mesh = new Mesh();
		this.mesh.name = "TrailMesh";
		// With the defaults, 10 / 0.5 gives 20 segments, so 40 vertices and 120 triangle indices.
		this.maximumTrailSegments = Mathf.CeilToInt((float)this.maximumTrailLength / this.minDistanceBetweenSegments);
		this.vertices = new Vector3[this.maximumTrailSegments * 2];
		this.vertLength = new float[this.maximumTrailSegments];
		this.uvs = new Vector2[this.vertices.Length];
		this.colors = new Color[this.vertices.Length];
		this.triangles = new int[Mathf.Max(this.maximumTrailSegments * 6, 0)];
		this.renderer.sharedMaterial = this.normalObjectMaterial;
		this.filter.sharedMesh = this.mesh;
	}

	private void LateUpdate()
	{
		if (this.skater.bTeleportedLastFrame && this.skater.racing)
		{
			this.Clear();
			return;
		}
		Vector3 position = base.transform.position;
		// The direction is taken from the last sampled position before prevPosition is updated
		// below.
		Vector3 normalized = (position - this.prevPosition).normalized;
		bool flag = false;
		// A segment is due once the skater has moved more than the spacing, or at once when the
		// trail is empty.
		if (this.numActiveSegments > 0)
		{
			float magnitude = (this.prevPosition - position).magnitude;
			if (magnitude > this.minDistanceBetweenSegments)
			{
				flag = true;
				this.prevPosition = position;
			}
		}
		else
		{
			flag = true;
			this.prevPosition = position;
		}
		if (flag)
		{
			if (this.skater.ShouldDrawTrail())
			{
				Vector3 position2 = this.pointCenter.position;
				this.currentPoints[0] = this.pointToTrackTopLeft.position - position2;
				this.currentPoints[1] = this.pointToTrackTopRight.position - position2;
				this.currentPoints[2] = this.pointToTrackBotLeft.position - position2;
				this.currentPoints[3] = this.pointToTrackBotRight.position - position2;
				Vector3 groundNormal = this.skater.board.GetGroundNormal();
				Vector3 normalized2 = Vector3.Cross(normalized, groundNormal).normalized;
				for (int i = 0; i < 4; i++)
				{
					this.currentPointsProj[i] = Vector3.Dot(this.currentPoints[i], normalized2);
				}
				Array.Sort<float>(this.currentPointsProj);
				// Sorted projections on the sideways axis give the half-width: the largest minus
				// half the smallest, e.g. 0.3 - (-0.3 * 0.5) = 0.45.
				float num = this.currentPointsProj[3] - this.currentPointsProj[0] * 0.5f;
				for (int j = 0; j < 4; j++)
				{
					this.currentPointsProj[j] = Vector3.Dot(this.currentPoints[j], normalized);
				}
				Array.Sort<float>(this.currentPointsProj);
				// The centre moves forward to the front-most tracked point along the direction of
				// travel.
				position2 += normalized * this.currentPointsProj[3];
				Vector3 posA = position2 + normalized2 * num;
				Vector3 posB = position2 - normalized2 * num;
				// An empty segment first means the new quad is not joined to the pair laid down
				// before the pause.
				if (this.disabledLastFrame)
				{
					this.AddEmptySegment(posA, posB);
					this.disabledLastFrame = false;
				}
				this.AddSegment(posA, posB);
				return;
			}
			// Only set when a segment was due, so brief stops without movement do not break the
			// trail.
			this.disabledLastFrame = true;
		}
	}

	private void AddSegment(Vector3 posA, Vector3 posB)
	{
		// In fakey the two edges swap, so side A keeps the same screen side for winding and UVs.
		if (this.skater.fakey)
		{
			Vector3 vector = posA;
			posA = posB;
			posB = vector;
		}
		int num = this.currentSegment % this.maximumTrailSegments;
		int num2 = num * 2;
		int num3 = num * 6;
		// Slot before and after the write slot, wrapping around the ring.
		int num4 = (num == 0) ? (this.maximumTrailSegments - 1) : (num - 1);
		int num5 = (num + 1) % this.maximumTrailSegments;
		int num6 = num4 * 2;
		this.vertices[num2] = posA;
		this.vertices[num2 + 1] = posB;
		if (this.numActiveSegments > 0)
		{
			Vector3 b = (this.vertices[num6 + 1] + this.vertices[num6]) * 0.5f;
			Vector3 a = (this.vertices[num2 + 1] + this.vertices[num2]) * 0.5f;
			// Midpoint distance from the previous pair, stored in the next slot's entry.
			this.vertLength[num5] = (a - b).magnitude;
			Vector3 rhs = this.vertices[num6 + 1] - this.vertices[num6];
			Vector3 rhs2 = this.vertices[num2] - this.vertices[num6];
			Vector3 lhs = Vector3.Cross(rhs, rhs2);
			// The winding is flipped when the quad's normal faces downward, so the face points up.
			bool flag = Vector3.Dot(lhs, Vector3.up) < 0f;
			if (!flag)
			{
				this.triangles[num3] = num6;
				this.triangles[num3 + 1] = num6 + 1;
				this.triangles[num3 + 2] = num2;
				this.triangles[num3 + 3] = num2 + 1;
				this.triangles[num3 + 4] = num2;
				this.triangles[num3 + 5] = num6 + 1;
			}
			else
			{
				this.triangles[num3] = num6 + 1;
				this.triangles[num3 + 1] = num6;
				this.triangles[num3 + 2] = num2;
				this.triangles[num3 + 3] = num2;
				this.triangles[num3 + 4] = num2 + 1;
				this.triangles[num3 + 5] = num6 + 1;
			}
			// Clearing the next slot's quad cuts the ring there, so the oldest pair is not joined
			// to the newest.
			int num7 = num5 * 6;
			this.triangles[num7] = 0;
			this.triangles[num7 + 1] = 0;
			this.triangles[num7 + 2] = 0;
			this.triangles[num7 + 3] = 0;
			this.triangles[num7 + 4] = 0;
			this.triangles[num7 + 5] = 0;
		}
		this.currentSegment = (this.currentSegment + 1) % this.maximumTrailSegments;
		this.numActiveSegments = Mathf.Min(this.numActiveSegments + 1, this.maximumTrailSegments);
		if (this.numActiveSegments > 0)
		{
			float num8 = 0f;
			// Sums every stored length except the one at the starting index.
			int num9 = this.currentSegment % this.numActiveSegments;
			for (int i = 0; i < this.numActiveSegments; i++)
			{
				int num10 = (num9 + i) % this.numActiveSegments;
				if (i != 0)
				{
					num8 += this.vertLength[num10];
				}
			}
			float num11 = 0f;
			float num12 = 1f / num8;
			float num13 = 1f / this.trailStartBlendLength;
			float num14 = 1f / this.trailEndBlendLength;
			for (int j = 0; j < this.numActiveSegments; j++)
			{
				// Walks backward from the newest slot, so u and the distance grow from the front
				// of the trail.
				int num15 = (this.currentSegment == 0) ? (this.numActiveSegments - 1) : (this.currentSegment - 1);
				int num16 = (num15 - j + this.numActiveSegments) % this.numActiveSegments;
				if (j != 0)
				{
					num11 += this.vertLength[num16];
				}
				float num17 = num11 * num12;
				this.uvs[num16 * 2].x = num17 * this.uvDensity;
				this.uvs[num16 * 2].y = 0f;
				this.uvs[num16 * 2 + 1].x = num17 * this.uvDensity;
				this.uvs[num16 * 2 + 1].y = 1f;
				// Fade-in from the newest end times fade-out toward the oldest; with a total of 5,
				// start 0.2 and end 1, distance 0.1 gives 0.5 and distance 4.5 gives 0.5. Only the
				// alpha channel is written.
				float num18 = Mathf.Clamp01(num11 * num13) * Mathf.Clamp01((num8 - num11) * num14);
				this.colors[num16 * 2].a = num18;
				this.colors[num16 * 2 + 1].a = num18;
			}
		}
		this.mesh.vertices = this.vertices;
		this.mesh.triangles = this.triangles;
		this.mesh.uv = this.uvs;
		this.mesh.colors = this.colors;
		// A fixed one-unit box at the skater is used instead of bounds computed from the vertices.
		this.mesh.bounds = new Bounds(this.skater.transform.position, Vector3.one);
	}

	/// <summary>
	/// Writes a pair and clears the quads that would join it, without uploading the mesh; the
	/// AddSegment that follows in LateUpdate does the upload.
	/// </summary>
	private void AddEmptySegment(Vector3 posA, Vector3 posB)
	{
		int num = this.currentSegment % this.maximumTrailSegments;
		int num2 = num * 2;
		int num3 = num * 6;
		this.vertices[num2] = posA;
		this.vertices[num2 + 1] = posB;
		if (this.numActiveSegments > 0)
		{
			this.triangles[num3] = 0;
			this.triangles[num3 + 1] = 0;
			this.triangles[num3 + 2] = 0;
			this.triangles[num3 + 3] = 0;
			this.triangles[num3 + 4] = 0;
			this.triangles[num3 + 5] = 0;
		}
		this.currentSegment = (this.currentSegment + 1) % this.maximumTrailSegments;
		this.numActiveSegments = Mathf.Min(this.numActiveSegments + 1, this.maximumTrailSegments);
		// After advancing, the quad two slots past the written one is also cleared.
		num = (this.currentSegment + 1) % this.maximumTrailSegments;
		if (this.numActiveSegments > 0)
		{
			num3 = num * 6;
			this.triangles[num3] = 0;
			this.triangles[num3 + 1] = 0;
			this.triangles[num3 + 2] = 0;
			this.triangles[num3 + 3] = 0;
			this.triangles[num3 + 4] = 0;
			this.triangles[num3 + 5] = 0;
		}
	}

	/// <summary>
	/// Maximum length in world units; with the spacing it fixes the buffer sizes.
	/// </summary>
	public int maximumTrailLength = 10;

	public float minDistanceBetweenSegments = 0.5f;

	/// <summary>
	/// Texture repeats along the whole trail, since u runs from 0 to this value.
	/// </summary>
	public float uvDensity = 4f;

	/// <summary>
	/// Distances from the newest and oldest ends over which alpha fades.
	/// </summary>
	public float trailStartBlendLength = 0.2f;

	public float trailEndBlendLength = 1f;

	public Transform pointToTrackTopLeft;

	public Transform pointToTrackTopRight;

	public Transform pointToTrackBotLeft;

	public Transform pointToTrackBotRight;

	public Transform pointCenter;

	public Material normalObjectMaterial;

	private Skater skater;

	private GameObject trailDecalGO;

	private MeshRenderer renderer;

	private MeshFilter filter;

	private Mesh mesh;

	private Vector3[] vertices;

	/// <summary>
	/// Midpoint distance between consecutive pairs, one entry per slot.
	/// </summary>
	private float[] vertLength;

	private Vector2[] uvs;

	private Color[] colors;

	private int[] triangles;

	private int maximumTrailSegments;

	/// <summary>
	/// Ring write cursor; the slot written by the next segment.
	/// </summary>
	private int currentSegment;

	/// <summary>
	/// Number of filled slots, capped at the buffer size.
	/// </summary>
	private int numActiveSegments;

	private Vector3[] currentPoints = new Vector3[4];

	/// <summary>
	/// Scratch buffer, reused for both the sideways and forward projections.
	/// </summary>
	private float[] currentPointsProj = new float[4];

	private Vector3 prevPosition = Vector3.zero;

	private bool disabledLastFrame;
}
