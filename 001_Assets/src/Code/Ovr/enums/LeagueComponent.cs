/// <summary>
/// Major league tiers, from bronze through silver to gold, in that order.
/// </summary>
public enum LeagueMajorComponent
{
	Bronze,
	Silver,
	Gold
}
