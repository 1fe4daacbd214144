/// <summary>
/// Talent categories; None is set to -1, so Ability starts at zero.
/// </summary>
public enum TalentType
{
	None = -1,
	Ability,
	Passive,
	Proficiency,
	HeavyWeapons,
	MediumWeapons,
	LightWeapons,
	EnergyWeapons,
	MeleeWeapons
}
