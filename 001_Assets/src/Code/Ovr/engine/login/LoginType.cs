/// <summary>
/// Selects how a player signs in, from anonymous play to third-party accounts.
/// </summary>
public enum LoginType
{
	Anonymous,
	Simple,
	Facebook,
	Yahoo
}
