/// <summary>
/// Groups sounds as either sound effects or music, for example for separate handling.
/// </summary>
public enum SoundGroupType
{
	SFX,
	Music
}
