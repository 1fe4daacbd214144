/// <summary>
/// Chooses a leaderboard's scope: a bracket, all players, or friends only.
/// </summary>
public enum LeaderboardType
{
	Bracket,
	Global,
	Friends
}
