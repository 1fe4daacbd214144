/// <summary>
/// Selects which server environment a build targets: development, QA or live.
/// </summary>
public enum PlayerIOBuildMode
{
	dev,
	qa,
	live
}
