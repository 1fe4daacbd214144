using System;
using System.Collections.Generic;
using PlayerIOClient;
using SharedGameData;

// Leaderboards of a competition day: the bracket (CompetitionManager), and the global and friends' best times
// asked of the lobby server ("GetGlobalBestTimes", "GetFriendsBestTimes"), each answered with "BestTimes".
public static class LeaderboardQueryManager
{
	public static event Action QueryComplete;

	static int activeQueries;
	static List<string> friends = new List<string>();
	static Dictionary<DateTime, List<CompetitorBestTime>> globalBestTimes = new Dictionary<DateTime, List<CompetitorBestTime>>();
	static Dictionary<DateTime, List<CompetitorBestTime>> friendsBestTimes = new Dictionary<DateTime, List<CompetitorBestTime>>();

	public static bool IsActive
	{
		get { return activeQueries > 0; }
	}

	public static void SetFriends(List<string> friendIds)
	{
		friends = friendIds;
		friendsBestTimes.Clear();
	}

	public static List<CompetitorBestTime> GetLeaderboard(LeaderboardType leaderboardType, DateTime date)
	{
		List<CompetitorBestTime> bestTimes = null;
		switch (leaderboardType)
		{
		case LeaderboardType.Bracket:
			if (CompetitionManager.PlayerHasCompeted(date))
				bestTimes = CompetitionManager.GetCompetitorList();
			break;
		case LeaderboardType.Global:
			globalBestTimes.TryGetValue(date, out bestTimes);
			break;
		case LeaderboardType.Friends:
			friendsBestTimes.TryGetValue(date, out bestTimes);
			break;
		}
		return bestTimes;
	}

	public static void QueryGlobalBestTimes(DateTime date)
	{
		Query(globalBestTimes, date, "GetGlobalBestTimes", date.ToBinary());
	}

	public static void QueryFriendsBestTimes(DateTime date)
	{
		Query(friendsBestTimes, date, "GetFriendsBestTimes", date.ToBinary(), string.Join(";", friends.ToArray()));
	}

	internal static void CompetitionRefreshed()
	{
		if (QueryComplete != null) QueryComplete();
	}

	static void Query(Dictionary<DateTime, List<CompetitorBestTime>> results, DateTime date, string type, params object[] args)
	{
		activeQueries++;
		LobbyManager.Send(delegate(Message message) {
			activeQueries--;
			if (message.Type == "BestTimes") {
				List<CompetitorBestTime> bestTimes = new List<CompetitorBestTime>();
				for (uint i = 0; i < message.Count; i++) {
					bestTimes.Add(BaseData.CreateFromBytes<CompetitorBestTime>(message.GetByteArray(i)));
				}
				results[date] = bestTimes;
			} else {
				GeneratedPlugin.DebugLogError("Unrecognized reply to " + type + ": " + message.Type);
			}
			if (QueryComplete != null) QueryComplete();
		}, delegate {
			activeQueries--;
			GeneratedPlugin.DebugLogError("Failed to query " + type + " from the lobby server.");
			if (QueryComplete != null) QueryComplete();
		}, type, args);
	}
}
