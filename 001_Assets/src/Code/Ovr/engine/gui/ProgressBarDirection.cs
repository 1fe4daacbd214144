/// <summary>
/// Sets the direction in which a progress bar fills as its value grows.
/// </summary>
public enum ProgressBarDirection
{
	Right,
	Left,
	Up,
	Down
}
