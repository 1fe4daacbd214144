  
/// <summary>
/// Player inputs during a trick: none, tap, four directions, or success.
/// </summary>
public enum TrickInput
{
    NONE,
    TAP,
    UP,
    DOWN,
	LEFT,
	RIGHT,
    SUCCESS
}
