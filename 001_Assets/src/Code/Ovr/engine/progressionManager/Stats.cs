/// <summary>
/// Character stat identifiers with explicit values 0 through 13, so each value stays fixed.
/// </summary>
public enum Stats
{
	HP = 0,
	FFHP = 1,
	Armor = 2,
	FFrecharge = 3,
	FFdelay = 4,
	CritAvoid = 5,
	PoisonResist = 6,
	LightCrit = 7,
	LightDamage = 8,
	HeavyCrit = 9,
	HeavyDamage = 10,
	Refire = 11,
	MoveSpeed = 12,
	XPGain = 13
}
