/// <summary>
/// Marks how a sound is played: at default level, or quiet.
/// </summary>
public enum QUALARASoundType
{
	Default,
	Quiet
}
