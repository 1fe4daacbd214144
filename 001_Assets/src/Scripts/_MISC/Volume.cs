/// <summary>
/// Static shortcuts that read and write the volume of the SFX and Music groups in SoundGroup.dict,
/// with no storage of their own.
/// </summary>
public class Volume
{
    public static float SFX
    {
        get
        {
            return SoundGroup.dict[SoundGroupType.SFX].volume;
        }
        set
        {
            SoundGroup.dict[SoundGroupType.SFX].volume = value;
        }
    }

    public static float Music
    {
        get
        {
            return SoundGroup.dict[SoundGroupType.Music].volume;
        }
        set
        {
            SoundGroup.dict[SoundGroupType.Music].volume = value;
        }
    }
}
