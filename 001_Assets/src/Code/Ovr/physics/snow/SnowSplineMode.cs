/// <summary>
/// How a snow spline is used: as collision, out-of-bounds triggers, or downhill path.
/// </summary>
public enum SnowSplineMode
{
	SolidCollision,
	OutOfBoundsTriggers,
	DownhillPath
}
