/// <summary>
/// Names the kinds of ground surface, such as rock, packed snow and ice.
/// </summary>
public enum TerrainType
{
	Default,
	Rock,
	PackedSnow,
	FuckYou,
	Ice,
	Powder
}
