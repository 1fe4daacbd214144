/*
 * Static helpers that turn control points into sampled curves: linear segments, Bezier curves
 * built by repeatedly easing between neighbouring points, and Catmull-Rom curves with a fixed or
 * distance-based number of slices per segment. Each curve builder has a List-based form that
 * returns a fresh array and a buffered form that writes into the static pointBuffer and reports
 * how many entries it wrote through numPoints. The easing functions map elapsed time to a value
 * between start and start+distance; Ease(EaseType) picks one as an EaseDelegate, which
 * Ease(Vector3) and both Bezier builders call once per axis.
 */
using UnityEngine;
using System.Collections.Generic;

public class SplineUtility
{
	/// <summary>
	/// An ease function returns start moved toward start+distance by elapsedTime over duration; the
	/// Bezier builders reuse it as the blend between neighbouring points.
	/// </summary>
	public delegate float EaseDelegate(float start, float distance, float elapsedTime, float duration);
	
	public enum EaseType {
		Linear = 0,
		EaseInQuad,
		EaseOutQuad,
		EaseInOutQuad,
		EaseInCubic,
		EaseOutCubic,
		EaseInOutCubic,
		EaseInQuart,
		EaseOutQuart,
		EaseInOutQuart,
		EaseInQuint,
		EaseOutQuint,
		EaseInOutQuint,
		EaseInSine,
		EaseOutSine,
		EaseInOutSine,
		EaseInExpo,
		EaseOutExpo,
		EaseInOutExpo,
		EaseInCirc,
		EaseOutCirc,
		EaseInOutCirc
	};
	
	/// <summary>
	/// tempBuffer is scratch space for the buffered Bezier and pointBuffer receives the output of
	/// every buffered builder; both are static, so all callers share them.
	/// </summary>
	static MemoryBuffer<Vector3> tempBuffer = new MemoryBuffer<Vector3>(200);
	static MemoryBuffer<Vector3> pointBuffer = new MemoryBuffer<Vector3>(200);
	
	// NOT GARBAGE FRIENDLY - List<Vector3> is created each call
	public static Vector3[] NewLinear(Vector3[] points, int slices, bool loop)
	{
		List<Vector3> list = new List<Vector3>();
		if(points.Length >= 2)
		{
			for(int i = 0; i < points.Length; i++)
			{
				int primaryIndex = i;
				int nextPrimaryIndex = i + 1;
				
				// Past the last node an open spline adds that node as its final point and stops; a
				// looped one wraps to node 0.
				if(nextPrimaryIndex == points.Length)
				{
					if(loop)
						nextPrimaryIndex = 0;
					else
					{
						list.Add(points[primaryIndex]);
						break;
					}
				}
				
				// j*increment runs 0, 1/(slices+1), ... and stops short of 1, so each next node is
				// added once, by the following segment.
				float increment = 1.0f / (slices + 1);
				for(int j=0; j<slices + 1; j++)
				{
					list.Add(Vector3.Lerp(points[primaryIndex], points[nextPrimaryIndex], j * increment));
				}
			}
			
			if(loop) {
				list.Add(points[0]);
			}
		}
		
	return list.ToArray();
	}
	
	// NOT GARBAGE FRIENDLY - List<Vector3> is created each call
	public static Vector3[] NewBezier(EaseDelegate easeFunction, Vector3[] points, float numInterpolatedPoints)
	{
		List<Vector3> list = new List<Vector3>();
		if(points.Length >= 2)
		{
			// Bezier overwrites the array it is given, so points is copied afresh before every
			// sample.
			Vector3[] tempPoints = new Vector3[points.Length];
			for(int i=0; i<=numInterpolatedPoints; i++)
			{
				for(int k=0; k<points.Length; k++)
				{
					tempPoints[k] = points[k];
				}
				list.Add( Bezier(easeFunction, tempPoints, (float)i, numInterpolatedPoints) );
			}
		}

		return list.ToArray();
	}
	
	// Bezier Helper
    private static Vector3 Bezier(EaseDelegate EaseFunction, Vector3[] points, float currentPosition, float length)
    {
		for(int i=points.Length-1; i>0; i--)
		{
			for(int j=0; j<i; j++)
			{
				points[j].x = EaseFunction(points[j].x, points[j+1].x - points[j].x, currentPosition, length);
                points[j].y = EaseFunction(points[j].y, points[j+1].y - points[j].y, currentPosition, length);
                points[j].z = EaseFunction(points[j].z, points[j+1].z - points[j].z, currentPosition, length);
			}
		}
		
        return points[0];
    }
	
	// Allocates memory. Use NewCatmullRom(Vector3[] points, int slices, bool loop, out int numPoints);
	public static Vector3[] NewCatmullRom(Vector3[] points, int slices, bool loop)
	{
		List<Vector3> list = new List<Vector3>();
		if(points.Length >= 2)
		{
			// The first node is added once here because every segment's samples start after its
			// own start node.
			list.Add(points[0]);
			// Open curves run i over 0..n-1; looped ones run over 0..n, adding the closing segment
			// from the last node back to node 0.
			for(int i=0, n=points.Length-1; (loop || i<n); i++)
			{
				if(loop && i > n) break;
				
				// Open ends repeat the endpoint as the missing neighbour and looped curves wrap to
				// the other end; with n=3 and loop on, i=0 uses indices 3,0,1,2 and i=3 uses
				// 2,3,0,1.
				int previousPointIndex = (i == 0) ? ((loop) ? n : i) : i - 1;
				int primaryPointIndex = i;
				int nextPointIndex  = (i == n) ? ((loop) ? 0 : i) : i + 1;
				int nextNextPointIndex = (nextPointIndex == n) ? ((loop) ? 0 : nextPointIndex) : nextPointIndex + 1;
		
				// j runs 1..m so t=j/m ends at exactly 1, putting the last sample of each segment
				// on the next node.
				for(int j = 1, m = slices + 1; j <= m; j++) {
					list.Add( CatmullRom(points[previousPointIndex], points[primaryPointIndex], points[nextPointIndex], points[nextNextPointIndex], (float)j, m) );
				}
	
			}
		}
		
		return list.ToArray();
	}
	
	// NO MEMORY ALLOCATION - Use pointBuffer.GetBufferData() instead of Vector3[] to reference points in editor/manual assignment.
	public static Vector3[] NewCatmullRom(Vector3[] points, int slices, bool loop, out int numPoints)
	{
		return NewCatmullRom(points, points.Length, slices, loop, false, out numPoints);
	}
	
	// NO MEMORY ALLOCATION - Use pointBuffer.GetBufferData() instead of Vector3[] to reference points in editor/manual assignment.
	public static Vector3[] NewCatmullRom(Vector3[] points, int slices, bool loop, bool slicePerMeter, out int numPoints)
	{
		return NewCatmullRom(points, points.Length, slices, loop, slicePerMeter, out numPoints);
	}
	
	// NO MEMORY ALLOCATION - Use pointBuffer.GetBufferData() instead of Vector3[] to reference points in editor/manual assignment.
	public static Vector3[] NewCatmullRom(Vector3[] points, int arrayLength, int slices, bool loop, bool slicePerMeter, out int numPoints)
	{	
		pointBuffer.StartBufferWrite();
		
		if(arrayLength >= 2)
		{
			pointBuffer.Add(points[0]);
			
			for(int i=0, n=arrayLength-1; (loop || i<n); i++)
			{
				if(loop && i > n) break;
				
				int previousPointIndex = (i == 0) ? ((loop) ? n : i) : i - 1;
				int primaryPointIndex = i;
				int nextPointIndex  = (i == n) ? ((loop) ? 0 : i) : i + 1;
				int nextNextPointIndex = (nextPointIndex == n) ? ((loop) ? 0 : nextPointIndex) : nextPointIndex + 1;
		
				int numSlices = slices + 1;
				// diff spans from the neighbour before the segment to the one after it, so it
				// measures the segment's reach rather than its own length.
				Vector3 diff = (points[nextNextPointIndex] - points[previousPointIndex]);
				
				if(slicePerMeter) {
					// The slice count scales with that span: a span of 4 with slices 3 gives
					// floor(4*2)+1 = 9, and slices 1 always gives 1.
					numSlices = Mathf.FloorToInt(diff.magnitude*(slices-1)) + 1;
				}
				
				for(int j = 1; j <= numSlices; j++) {
					pointBuffer.Add( CatmullRom(points[previousPointIndex], points[primaryPointIndex], points[nextPointIndex], points[nextNextPointIndex], j, numSlices) );
				}
	
			}
		}
		// numPoints, taken from EndBufferWrite, is the number of entries this call wrote.
		numPoints = pointBuffer.EndBufferWrite();
		return pointBuffer.GetBufferData();
	}
	
	// NO MEMORY ALLOCATION - Use pointBuffer.GetBufferData() instead of Vector3[] to reference points in editor/manual assignment.
	public static Vector3[] NewCatmullRomScreenSpace(Vector3[] points, int slices, bool loop, out int numPoints)
	{
		return NewCatmullRomScreenSpace(points, points.Length, slices, loop, out numPoints);
	}
	
	// NO MEMORY ALLOCATION - Use pointBuffer.GetBufferData() instead of Vector3[] to reference points in editor/manual assignment.
	public static Vector3[] NewCatmullRomScreenSpace(Vector3[] points, int arrayLength, int slices, bool loop, out int numPoints)
	{	if(Camera.main == null) return NewCatmullRom(points, arrayLength, slices, loop, true, out numPoints);
		
		pointBuffer.StartBufferWrite();
		
		if(arrayLength >= 2)
		{
			pointBuffer.Add(points[0]);
			
			for(int i=0, n=arrayLength-1; (loop || i<n); i++)
			{
				if(loop && i > n) break;
				
				int previousPointIndex = (i == 0) ? ((loop) ? n : i) : i - 1;
				int primaryPointIndex = i;
				int nextPointIndex  = (i == n) ? ((loop) ? 0 : i) : i + 1;
				int nextNextPointIndex = (nextPointIndex == n) ? ((loop) ? 0 : nextPointIndex) : nextPointIndex + 1;
		
				// Convert to viewport (0,1) range and use aspect ratio to determine vertical size
				int numSlices = slices + 1;
				// The span between the two outer neighbours is measured in viewport coordinates,
				// where x and y run 0..1 across the view and z is the distance from the camera in
				// world units, so depth differences add slices too. A span of 0.5 with slices 11
				// gives floor(0.5*10)+1 = 6.
				Vector3 v1 = Camera.main.WorldToViewportPoint(points[previousPointIndex]);
				Vector3 v2 = Camera.main.WorldToViewportPoint(points[nextNextPointIndex]);
				Vector3 diff = (v2 - v1);
				numSlices = Mathf.FloorToInt(diff.magnitude*(slices-1)) + 1;
				
				for(int j = 1; j <= numSlices; j++) {
					pointBuffer.Add( CatmullRom(points[previousPointIndex], points[primaryPointIndex], points[nextPointIndex], points[nextNextPointIndex], j, numSlices) );
				}
	
			}
		}
		numPoints = pointBuffer.EndBufferWrite();
		return pointBuffer.GetBufferData();
	}
	
	/// <summary>
	/// Uniform Catmull-Rom with t = currentPosition/length: t=0 returns start, t=1 returns end, and
	/// the four weights sum to 1 for every t. At t=0.5 they are -0.0625, 0.5625, 0.5625 and
	/// -0.0625.
	/// </summary>
	public static Vector3 CatmullRom(Vector3 previous, Vector3 start, Vector3 end, Vector3 next, float currentPosition, float length)
	{
		float total = currentPosition / length;
		float totalsqr = total*total;
		float totalcube = total* totalsqr;

		return  previous*(-0.5f*totalcube+totalsqr-0.5f*total)
			    + start*(1.5f*totalcube-2.5f*totalsqr+1)
			     + end*(-1.5f*totalcube+2*totalsqr+0.5f*total)
			    + next*(0.5f*totalcube-0.5f*totalsqr);
	}
	
	// Writes into pointBuffer - Use pointBuffer.GetBufferData() instead of Vector3[] to reference points in editor/manual assignment.
	public static Vector3[] NewBezier(EaseDelegate easeFunction, Vector3[] points, int arrayLength, float numInterpolatedPoints, out int numPoints)
	{
		pointBuffer.StartBufferWrite();
		
		if(arrayLength >= 2)
		{
			for(int i=0; i<=numInterpolatedPoints; i++)
			{
				// Bezier overwrites the array it receives, which is why tempBuffer is set from
				// points again before every sample rather than once.
				tempBuffer.SetArray(points, arrayLength);
				pointBuffer.Add( Bezier(easeFunction, tempBuffer.GetBufferData(), tempBuffer.Count, (float)i, numInterpolatedPoints) );
			}
		}
		
		numPoints = pointBuffer.EndBufferWrite();
		return pointBuffer.GetBufferData();
	}
	
	// Bezier Helper
    private static Vector3 Bezier(EaseDelegate EaseFunction, Vector3[] points, int arrayLength, float currentPosition, float length)
    {
		for(int i=arrayLength-1; i>0; i--)
		{
			for(int j=0; j<i; j++)
			{
				points[j].x = EaseFunction(points[j].x, points[j+1].x - points[j].x, currentPosition, length);
                points[j].y = EaseFunction(points[j].y, points[j+1].y - points[j].y, currentPosition, length);
                points[j].z = EaseFunction(points[j].z, points[j+1].z - points[j].z, currentPosition, length);
			}
		}
		
        return points[0];
    }
	
	/// <summary>
	/// Applies one ease function to each axis on its own; Linear from (0,0,0) by (10,20,0) at half
	/// time gives (5,10,0).
	/// </summary>
	public static Vector3 Ease(EaseDelegate EaseFunction, Vector3 start, Vector3 distance, float elapsedTime, float duration)
	{
		start.x = EaseFunction(start.x, distance.x, elapsedTime, duration);
		start.y = EaseFunction(start.y, distance.y, elapsedTime, duration);
		start.z = EaseFunction(start.z, distance.z, elapsedTime, duration);
		return start;
	}
	
	/// <summary>
	/// Returns null for a value outside the listed EaseType members.
	/// </summary>
	public static EaseDelegate Ease(EaseType type)
	{
		EaseDelegate ease = null;
		
		switch(type)
		{
			case EaseType.Linear:
				ease = new EaseDelegate(Linear);
				break;
			case EaseType.EaseInQuad:
				ease = new EaseDelegate(EaseInQuad);
				break;
			case EaseType.EaseOutQuad:
				ease = new EaseDelegate(EaseOutQuad);
				break;
			case EaseType.EaseInOutQuad:
				ease = new EaseDelegate(EaseInOutQuad);
				break;
			case EaseType.EaseInCubic:
				ease = new EaseDelegate(EaseInCubic);
				break;
			case EaseType.EaseOutCubic:
				ease = new EaseDelegate(EaseOutCubic);
				break;
			case EaseType.EaseInOutCubic:
				ease = new EaseDelegate(EaseInOutCubic);
				break;
			case EaseType.EaseInQuart:
				ease = new EaseDelegate(EaseInQuart);
				break;	
			case EaseType.EaseOutQuart:
				ease = new EaseDelegate(EaseOutQuart);
				break;
			case EaseType.EaseInOutQuart:
				ease = new EaseDelegate(EaseInOutQuart);
				break;
			case EaseType.EaseInQuint:
				ease = new EaseDelegate(EaseInQuint);
				break;				
			case EaseType.EaseOutQuint:
				ease = new EaseDelegate(EaseOutQuint);
				break;
			case EaseType.EaseInOutQuint:
				ease = new EaseDelegate(EaseInOutQuint);
				break;
			case EaseType.EaseInSine:
				ease = new EaseDelegate(EaseInSine);
				break;
			case EaseType.EaseOutSine:
				ease = new EaseDelegate(EaseOutSine);
				break;
			case EaseType.EaseInOutSine:
				ease = new EaseDelegate(EaseInOutSine);
				break;
			case EaseType.EaseInExpo:
				ease = new EaseDelegate(EaseInExpo);
				break;
			case EaseType.EaseOutExpo:
				ease = new EaseDelegate(EaseOutExpo);
				break;
			case EaseType.EaseInOutExpo:
				ease = new EaseDelegate(EaseInOutExpo);
				break;
			case EaseType.EaseInCirc:
				ease = new EaseDelegate(EaseInCirc);
				break;
			case EaseType.EaseOutCirc:
				ease = new EaseDelegate(EaseOutCirc);
				break;
			case EaseType.EaseInOutCirc:
				ease = new EaseDelegate(EaseInOutCirc);
				break;
		}
		
		return ease;
	}
	
	/* Linear tweening.
	 * 
	 * t = current time
	 * b = start value
	 * c = change in value
	 * d = duration
	 * 
	 * t and d can be in frames or seconds/milliseconds
	 */	
	public static float Linear(float start, float distance, float elapsedTime, float duration) {
		// Times past duration hold the end value; negative times are not clamped, and duration 0
		// with elapsed 0 divides 0 by 0, giving NaN. Start 2, distance 10, elapsed 3 of 4 gives
		// 9.5.
		if (elapsedTime > duration) elapsedTime = duration;
		return (distance * (elapsedTime / duration) + start);
	}
	
	/* Quadratic tweening.
	 * 
	 * Indicates a power of 2, ie. x^2
	 * 
	 * t = current time
	 * b = start value
	 * c = change in value
	 * d = duration
	 * 
	 * t and d can be in frames or seconds/milliseconds
	 */
	public static float EaseInQuad(float start, float distance, float elapsedTime, float duration)
	{
		// Time is normalised to 0..1 and clamped above; start 0, distance 10, elapsed 1 of 2 gives
		// 2.5.
		elapsedTime = (elapsedTime > duration) ? 1 : elapsedTime / duration;
		return ((distance * elapsedTime ) * elapsedTime + start);
	}
	
	public static float EaseOutQuad(float start, float distance, float elapsedTime, float duration)
	{
		elapsedTime = (elapsedTime > duration) ? 1 : elapsedTime / duration;
		// Mirror of EaseInQuad: the same inputs give 7.5, fast at first and slowing into the end.
		return (-distance * elapsedTime * (elapsedTime - 2) + start);
	}
	
	public static float EaseInOutQuad(float start, float distance, float elapsedTime, float duration)
	{
		// Time is scaled to 0..2; below 1 the first half eases in, from 1 up the second half eases
		// out. Start 0, distance 10, elapsed 1.5 of 2 gives t 1.5, then 0.5 after the decrement,
		// and 8.75.
		elapsedTime = (elapsedTime > duration) ? 2 : elapsedTime / (duration/2);
		if (elapsedTime < 1) return (distance/2 * elapsedTime * elapsedTime + start);
		--elapsedTime;
		return (-distance/2 * ((elapsedTime)*(elapsedTime-2) - 1) + start);
	}
	
	/* Cubic tweening.
	 * 
	 * Indicates a power of 3, ie. x^3
	 * 
	 * t = current time
	 * b = start value
	 * c = change in value
	 * d = duration
	 * 
	 * t and d can be in frames or seconds/milliseconds
	 */
	public static float EaseInCubic (float start, float distance, float elapsedTime, float duration) 
	{
		elapsedTime = (elapsedTime > duration) ? 1 : elapsedTime / duration;
		return (distance * elapsedTime * elapsedTime * elapsedTime + start);
	}

	public static float EaseOutCubic (float start, float distance, float elapsedTime, float duration) 
	{
		elapsedTime = (elapsedTime > duration) ? 1 : elapsedTime / duration;
		// Shifting t to t-1 maps 0..1 onto -1..0, so the cube gives -1 at the start (value start)
		// and 0 at the end (value start+distance).
		elapsedTime--;
		return (distance * (elapsedTime * elapsedTime * elapsedTime + 1) + start);
	}
	
	public static float EaseInOutCubic(float start, float distance, float elapsedTime, float duration) 
	{
		elapsedTime = (elapsedTime > duration) ? 2 : elapsedTime / (duration/2);
		if (elapsedTime < 1) return (distance/2 * elapsedTime * elapsedTime * elapsedTime + start);
		// Shifting by 2 maps 1..2 onto -1..0, so at t=2 the result reaches start+distance.
		elapsedTime -= 2;	
		return (distance/2*(elapsedTime * elapsedTime * elapsedTime + 2) + start);
	}

	/* Quartic tweening.
	 * 
	 * Indicates a power of 4, ie. x^4
	 * 
	 * t = current time
	 * b = start value
	 * c = change in value
	 * d = duration
	 * 
	 * t and d can be in frames or seconds/milliseconds
	 */
	public static float EaseInQuart (float start, float distance, float elapsedTime, float duration) 
	{
		elapsedTime = (elapsedTime > duration) ? 1 : elapsedTime / duration;
		return (distance * elapsedTime * elapsedTime * elapsedTime * elapsedTime + start);
	}
	
	public static float EaseOutQuart (float start, float distance, float elapsedTime, float duration) 
	{
		elapsedTime = (elapsedTime > duration) ? 1 : elapsedTime / duration;
		// With t-1 in -1..0, t^4-1 goes from 0 to -1, and the negated distance turns that into 0
		// to distance.
		elapsedTime--;
		return (-distance * (elapsedTime * elapsedTime * elapsedTime * elapsedTime - 1) + start);
	}
	
	public static float EaseInOutQuart(float start, float distance, float elapsedTime, float duration) 
	{
		elapsedTime = (elapsedTime > duration) ? 2 : elapsedTime / (duration/2);
		if (elapsedTime < 1) return (distance/2 * elapsedTime * elapsedTime * elapsedTime * elapsedTime + start);
		elapsedTime -= 2;	
		// Second half: t-2 runs -1..0, and -(t^4-2)/2 rises from one half to all of distance.
		return (-distance/2 * ((elapsedTime)*(elapsedTime*elapsedTime*elapsedTime) - 2) + start);
	}
	
	/* Quintic tweening.
	 * 
	 * Indicates a power of 5, ie. x^5
	 * 
	 * t = current time
	 * b = start value
	 * c = change in value
	 * d = duration
	 * 
	 * t and d can be in frames or seconds/milliseconds
	 */
	public static float EaseInQuint (float start, float distance, float elapsedTime, float duration) 
	{
		elapsedTime = (elapsedTime > duration) ? 1 : elapsedTime / duration;
		return (distance * elapsedTime * elapsedTime * elapsedTime * elapsedTime * elapsedTime + start);
	}
	
	public static float EaseOutQuint (float start, float distance, float elapsedTime, float duration) 
	{
		elapsedTime = (elapsedTime > duration) ? 1 : elapsedTime / duration;
		elapsedTime--;
		return (distance * (elapsedTime * elapsedTime * elapsedTime * elapsedTime * elapsedTime + 1) + start);
	}
	
	public static float EaseInOutQuint (float start, float distance, float elapsedTime, float duration) 
	{	
		elapsedTime = (elapsedTime > duration) ? 2 : elapsedTime / (duration/2);
		if (elapsedTime < 1) 
			return (distance/2 * elapsedTime * elapsedTime * elapsedTime * elapsedTime * elapsedTime + start);
		elapsedTime -= 2;
		return (distance/2 * (elapsedTime * elapsedTime * elapsedTime * elapsedTime * elapsedTime + 2) + start);
	}

	/* Sinusoidal tweening.
	 * 
	 * Circular motion.
	 * 
	 * t = current time
	 * b = start value
	 * c = change in value
	 * d = duration
	 * 
	 * t and d can be in frames or seconds/milliseconds
	 */
	 		
	public static float EaseInSine(float start, float distance, float elapsedTime, float duration) 
	{
		// Clamped at duration, where cos(pi/2) is 0 and the value reaches start+distance.
		if (elapsedTime > duration) elapsedTime = duration;
		return (-distance * Mathf.Cos(elapsedTime/duration * (Mathf.PI/2)) + distance + start);
	}

	public static float EaseOutSine (float start, float distance, float elapsedTime, float duration) 
	{
		if (elapsedTime > duration) elapsedTime = duration;	
		return (distance * Mathf.Sin(elapsedTime/duration * (Mathf.PI/2)) + start);
	}
	
	public static float EaseInOutSine (float start, float distance, float elapsedTime, float duration) 
	{
		if (elapsedTime > duration) elapsedTime = duration;	
		// Half a cosine period: start at time 0, start+distance/2 at half time, start+distance at
		// the end.
		return (-distance/2 * (Mathf.Cos(Mathf.PI*elapsedTime/duration) - 1) + start);
	}

	/* Exponential tweening.
	 * 
	 * Exponential motion (very fast to slow)
	 * 
	 * t = current time
	 * b = start value
	 * c = change in value
	 * d = duration
	 * 
	 * t and d can be in frames or seconds/milliseconds
	 */
	public static float EaseInExpo (float start, float distance, float elapsedTime, float duration) 
	{
		if (elapsedTime > duration) elapsedTime = duration;	
		// At elapsed 0 this gives start plus distance/1024, not exactly start; the end value is
		// exact.
		return distance * Mathf.Pow(2, 10 * (elapsedTime/duration - 1)) + start;
	}
	
	public static float EaseOutExpo (float start, float distance, float elapsedTime, float duration) 
	{
		if (elapsedTime > duration) elapsedTime = duration;	
		// The reverse case: the end value falls short of start+distance by distance/1024.
		return distance * (-Mathf.Pow(2, -10 * elapsedTime/duration) + 1) + start;
	}
	
	public static float EaseInOutExpo (float start, float distance, float elapsedTime, float duration) 
	{
		elapsedTime = (elapsedTime > duration) ? 2 : elapsedTime / (duration/2);
		// The first half rises from start+distance/2048 to start+distance/2; clamped times map to
		// 2 and give start+distance less distance/2048.
		if (elapsedTime < 1) return distance/2 * Mathf.Pow(2, 10 * (elapsedTime - 1)) + start;
		--elapsedTime;
		return distance/2 * (-Mathf.Pow(2, -10 * elapsedTime) + 2) + start;
	}

	/* Circular tweening.
	 * 
	 * t = current time
	 * b = start value
	 * c = change in value
	 * d = duration
	 * 
	 * t and d can be in frames or seconds/milliseconds
	 */
	public static float EaseInCirc (float start, float distance, float elapsedTime, float duration) 
	{
		elapsedTime = (elapsedTime > duration) ? 1 : elapsedTime / duration;
		// Quarter circle: sqrt(1-t^2) falls from 1 to 0, so the value rises slowly at first, then
		// sharply to start+distance.
		return -distance * (Mathf.Sqrt(1 - elapsedTime * elapsedTime) - 1) + start;
	}
	
	public static float EaseOutCirc (float start, float distance, float elapsedTime, float duration) 
	{
		elapsedTime = (elapsedTime > duration) ? 1 : elapsedTime / duration;
		elapsedTime--;
		// t-1 runs -1..0, so sqrt(1-t^2) climbs from 0 to 1, fast at first.
		return distance * Mathf.Sqrt(1 - elapsedTime * elapsedTime) + start;
	}
	
	public static float EaseInOutCirc (float start, float distance, float elapsedTime, float duration) 
	{
		elapsedTime = (elapsedTime > duration) ? 2 : elapsedTime / (duration/2);
		// Each half is a quarter circle scaled to distance/2, meeting at start+distance/2 at half
		// duration.
		if (elapsedTime < 1) return -distance/2 * (Mathf.Sqrt(1 - elapsedTime * elapsedTime) - 1) + start;
		elapsedTime -= 2;
		return distance/2 * (Mathf.Sqrt(1 - elapsedTime * elapsedTime) + 1) + start;
	}
}
