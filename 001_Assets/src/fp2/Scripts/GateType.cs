// Points gates by colour, as the collectibles (green, blue, black).
public enum GateType
{
	PointsGreen,
	PointsBlue,
	PointsBlack
}
