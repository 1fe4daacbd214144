/// <summary>
/// Vertical placement of text within its area; Center is the zero value.
/// </summary>
public enum TextVAlignment
{
	Center,
	Top,
	Bottom
}
