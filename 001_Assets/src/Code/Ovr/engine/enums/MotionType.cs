/// <summary>
/// Marked serializable; chooses between walk-cycle and grounded motion for a character.
/// </summary>
[System.Serializable]
public enum MotionType
{
	WalkCycle,
	Grounded
}
