/// <summary>
/// Selects the curve shape a timed value follows from start to end.
/// </summary>
public enum TimeCurve
{
	Linear,
	Sin,
	Squared,
	Sqrt,
	BackEase
}
