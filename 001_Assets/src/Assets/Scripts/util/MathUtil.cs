using UnityEngine;

public static class MathUtil
{
	public static Vector3 ProjectOntoPlane(Vector3 v, Vector3 normal)
	{
		return v - normal * Vector3.Dot(v, normal);
	}

	public static void DrawCross(Vector3 pos, Color color)
	{
		const float size = 0.25f;
		Debug.DrawLine(pos - Vector3.right * size, pos + Vector3.right * size, color);
		Debug.DrawLine(pos - Vector3.up * size, pos + Vector3.up * size, color);
		Debug.DrawLine(pos - Vector3.forward * size, pos + Vector3.forward * size, color);
	}

	// An angle in degrees brought into (-180, 180].
	public static float ClampAngle180(float angle)
	{
		angle = angle % 360f;
		if (angle > 180f) angle -= 360f;
		if (angle <= -180f) angle += 360f;
		return angle;
	}

	// Crossing of line a1-a2 with segment b1-b2, seen from above (x/z). t is the position along b
	// (0 at b1, 1 at b2); parallel lines give t = -1.
	public static Vector3 IntersectSegments2D(Vector3 a1, Vector3 a2, Vector3 b1, Vector3 b2, out float t)
	{
		Vector3 da = a2 - a1;
		Vector3 db = b2 - b1;
		float denom = db.x * da.z - db.z * da.x;
		if (Mathf.Abs(denom) < 1e-6f)
		{
			t = -1f;
			return b1;
		}
		Vector3 d = a1 - b1;
		t = (d.x * da.z - d.z * da.x) / denom;
		return b1 + db * t;
	}

	// Foot of the perpendicular from p onto segment a-b; false when it falls outside the segment
	// or further than maxDistance from p.
	public static bool ProjectPointOnSegment(Vector3 p, Vector3 a, Vector3 b, out Vector3 result, float maxDistance = float.MaxValue)
	{
		Vector3 ab = b - a;
		float lengthSqr = Vector3.Dot(ab, ab);
		float t = lengthSqr > 0f ? Vector3.Dot(p - a, ab) / lengthSqr : 0f;
		result = a + ab * Mathf.Clamp01(t);
		return t >= 0f && t <= 1f && (p - result).magnitude <= maxDistance;
	}

	public static bool Raycast(Vector3 from, Vector3 to, out RaycastHit hit, int layerMask, bool debug)
	{
		Vector3 delta = to - from;
		bool found = Physics.Raycast(from, delta.normalized, out hit, delta.magnitude, layerMask);
		if (debug) Debug.DrawLine(from, found ? hit.point : to, found ? Color.red : Color.green);
		return found;
	}
}
