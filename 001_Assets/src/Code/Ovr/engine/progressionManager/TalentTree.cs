/// <summary>
/// Talent trees a player can develop; NumTrees equals nine, the count before it.
/// </summary>
public enum TalentTree
{
	LightWeapons,
	MediumWeapons,
	HeavyWeapons,
	EnergyWeapons,
	RangedCombat,
	MeleeWeapons,
	Guardian,
	TacticalSupport,
	Toughness,
	NumTrees
}
