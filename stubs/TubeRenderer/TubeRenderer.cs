// Stand-in for the TubeRenderer community script (a line drawn as a tube of radial segments): draws nothing here,
// keeps the tube it is given.
using UnityEngine;

public class TubeRenderer : MonoBehaviour
{
	public Material material;

	public bool useWorldSpace = true;

	private Vector3[] positions = new Vector3[0];

	private float startRadius = 1f;

	private float endRadius = 1f;

	private int radialSegmentCount = 6;

	private Color startColor = Color.white;

	private Color endColor = Color.white;

	private float alphaScale = 1f;

	public void SetVertexCount(int count)
	{
		System.Array.Resize(ref positions, count);
	}

	public void SetPosition(int index, Vector3 position)
	{
		positions[index] = position;
	}

	public void SetRadius(float start, float end)
	{
		startRadius = start;
		endRadius = end;
	}

	public void SetRadialSegmentCount(int count)
	{
		radialSegmentCount = count;
	}

	public void SetColors(Color start, Color end)
	{
		startColor = start;
		endColor = end;
	}

	// Fades the tube: the colours' alpha times a, without losing the colours that SetColors gave.
	public void ScaleAlpha(float a)
	{
		alphaScale = a;
	}
}
