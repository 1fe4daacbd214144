/*
 * Copies the world-space interpolated points of one attached Spline at Start and finds which of
 * them lie nearest a given position.
 */
using UnityEngine;

[RequireComponent (typeof (Spline))]
public class SplineRail : MonoBehaviour
{
	public bool top;
	public bool reverse;
	Spline spline;
	public Vector3[] points;
	public int num = 1;
	
	void Awake()
	{
	}
	
	void Start()
	{
		Spline[] splines = GetComponents<Spline>();
		// num counts from 1, so num 2 picks the second attached Spline.
		if(num > splines.Length) GeneratedPlugin.DebugLog("Spline Rail num higher than number of Splines attached");
		else spline = splines[num-1];
		
		if(spline == null) GeneratedPlugin.DebugLog("Spline Rail missing spline " + gameObject.name);
		else
		{
			int numPoints = spline.InterpolatedPoints.Length;
			points = new Vector3[numPoints];
			for(int i = 0; i < numPoints; i++)
			{
				points[i] = spline.InterpolatedPoints[i];
			}
		}
	}
	
	/// <summary>
	/// Returns the nearest index and sets the second nearest; distances 5, 2, 7 give 1 and 0.
	/// Either stays -1 when there are too few points or none lies within 100000 units.
	/// </summary>
	public int GetClosestIndex(Vector3 point, out int nextBestIndex)
	{
		int bestIndex = -1;
		nextBestIndex = -1;
		
		float bestDist = 100000;
		float nextBest = 100000;
		for(int i = 0; i < points.Length; i++)
		{
			Vector3 pos = points[i] - point;
			float d = pos.magnitude;
			if(d < bestDist)
			{
				nextBestIndex = bestIndex;
				nextBest = bestDist;
				
				bestIndex = i;
				bestDist = d;
			}
			else if(d < nextBest)
			{
				nextBestIndex = i;
				nextBest = d;
			}
		}
		
		return bestIndex;
	}
}
