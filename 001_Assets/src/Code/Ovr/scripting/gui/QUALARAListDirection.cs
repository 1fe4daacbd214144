/// <summary>
/// Whether a list lays out its elements vertically or horizontally, one after another.
/// </summary>
public enum QUALARAListDirection
{
	Vertical,
	Horizontal
}
