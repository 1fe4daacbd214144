  
/// <summary>
/// Phases of a trick, from ramp and launch through grab, tweak and landing.
/// </summary>
public enum TrickInputState
{
    NONE,
    RAMP,
    LAUNCH,
    GRAB,
    GRAB_MISSED,
    TWEAK,
    LAND
}
