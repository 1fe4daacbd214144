/// <summary>
/// Alignment of each element within a list: left, center or right side.
/// </summary>
public enum QUALARAListElementAlign
{
	Left,
	Center,
	Right
}
