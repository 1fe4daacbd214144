/// <summary>
/// Lists the pointer, scroll, drag, hold and focus events a GUI element can report.
/// </summary>
public enum QUALARAEvent
{
	Click,
	DoubleClick,
	MouseDown,
	MouseUp,
	MouseOver,
	NewMouseOver,
	MouseLeave,
	ScrollDown,
	ScrollUp,
	DragBegin,
	DragEnd,
	PressAndHold,
	FocusLost
}
