using System;
using System.Collections.Generic;
using PlayerIOClient;
using SharedGameData;

// The day's competition: the best times of the player's bracket (lobby "GetCompetition") and their replays
// (BigDB "Replay"), with the player's own best time proposed and confirmed locally as PracticeManager does.
public static class CompetitionManager
{
	static DateTime competitionDate = DateTime.MinValue;
	static List<CompetitorBestTime> competitors = new List<CompetitorBestTime>();
	static List<ReplayStorage> loadedReplays = new List<ReplayStorage>();
	static TimeSpan? previousBest;
	static CompetitorBestTime localBestTime;
	static CompetitorBestTime proposedLocalBestTime;

	public static void RefreshCompetition()
	{
		DateTime date = LevelManager.MountainTime.Date;
		LobbyManager.Send(delegate(Message message) {
			if (message.Type != "Competition") {
				GeneratedPlugin.DebugLogError("Unrecognized reply to GetCompetition: " + message.Type);
				return;
			}
			List<CompetitorBestTime> bestTimes = new List<CompetitorBestTime>();
			for (uint i = 0; i < message.Count; i++) {
				bestTimes.Add(BaseData.CreateFromBytes<CompetitorBestTime>(message.GetByteArray(i)));
			}
			competitionDate = date;
			competitors = bestTimes;
			LoadReplays(date, bestTimes);
			LeaderboardQueryManager.CompetitionRefreshed();
		}, delegate {
			GeneratedPlugin.DebugLogError("Failed to load the competition from the lobby server.");
		}, "GetCompetition");
	}

	static void LoadReplays(DateTime date, List<CompetitorBestTime> bestTimes)
	{
		List<string> keys = new List<string>();
		foreach (CompetitorBestTime bestTime in bestTimes) {
			ReplayStorage replay = new ReplayStorage();
			replay.playerId = bestTime.playerId;
			replay.date = date;
			keys.Add(replay.Key);
		}
		BaseGame.MyClient.BigDB.LoadKeys("Replay", keys.ToArray(), delegate(DatabaseObject[] dbObjs) {
			if (date != competitionDate) return;
			List<ReplayStorage> replays = new List<ReplayStorage>();
			for (int i = 0; i < dbObjs.Length; i++) {
				if (dbObjs[i] == null) continue;
				ReplayStorage replay = new ReplayStorage();
				replay.playerId = dbObjs[i].GetString("playerId", string.Empty);
				replay.facebookId = dbObjs[i].GetString("facebookId", string.Empty);
				replay.date = dbObjs[i].GetDateTime("date", date);
				replay.raceTime = TimeSpan.FromSeconds(dbObjs[i].GetDouble("raceTime", 0));
				replay.replay = dbObjs[i].GetBytes("replay");
				replays.Add(replay);
			}
			loadedReplays = replays;
		}, delegate(PlayerIOError error) {
			GeneratedPlugin.DebugLogError("Failed to load competition replays: " + error);
		});
	}

	// The bracket's best times of the competition day, fastest first, with the player's own local best time in place of the server's.
	public static List<CompetitorBestTime> GetCompetitorList()
	{
		List<CompetitorBestTime> list = new List<CompetitorBestTime>();
		CompetitorBestTime mine = proposedLocalBestTime ?? localBestTime;
		if (mine != null && mine.date != competitionDate) mine = null;
		foreach (CompetitorBestTime bestTime in competitors) {
			if (mine != null && bestTime.playerId == mine.playerId) {
				if (bestTime.raceTime < mine.raceTime) mine = bestTime;
				continue;
			}
			list.Add(bestTime);
		}
		if (mine != null) list.Add(mine);
		list.Sort((a, b) => a.raceTime.CompareTo(b.raceTime));
		return list;
	}

	public static List<ReplayStorage> GetLoadedReplays(int count)
	{
		return loadedReplays.GetRange(0, Math.Min(count, loadedReplays.Count));
	}

	public static bool PlayerHasCompeted(DateTime date)
	{
		if (localBestTime != null && localBestTime.date == date) return true;
		if (date != competitionDate) return false;
		foreach (CompetitorBestTime bestTime in competitors) {
			if (bestTime.playerId == BaseGame.MyUserId) return true;
		}
		return false;
	}

	public static void ProposeLocalBestTime(CompetitorBestTime bestTime)
	{
		if (localBestTime == null || localBestTime.date != bestTime.date || localBestTime.raceTime > bestTime.raceTime)
		{
			if (proposedLocalBestTime == null || proposedLocalBestTime.date != bestTime.date || proposedLocalBestTime.raceTime > bestTime.raceTime)
			{
				proposedLocalBestTime = bestTime;
			}
		}
		UpdateHighScore(bestTime.date);
	}

	public static void ConfirmLocalBestTime(CompetitorBestTime bestTime)
	{
		if (localBestTime == null || localBestTime.date != bestTime.date || localBestTime.raceTime > bestTime.raceTime)
		{
			localBestTime = bestTime;
		}
		proposedLocalBestTime = null;
	}

	public static void RevertLocalBestTime()
	{
		proposedLocalBestTime = null;
	}

	static void UpdateHighScore(DateTime date)
	{
		previousBest = null;
		if (date == competitionDate) {
			foreach (CompetitorBestTime bestTime in competitors) {
				if (bestTime.playerId == BaseGame.MyUserId) previousBest = bestTime.raceTime;
			}
		}
		if (localBestTime != null && localBestTime.date == date && (previousBest == null || localBestTime.raceTime < previousBest))
		{
			previousBest = localBestTime.raceTime;
		}
	}

	public static bool TryGetPreviousHighScore(out TimeSpan raceTime)
	{
		raceTime = TimeSpan.MaxValue;
		if (previousBest == null) return false;
		raceTime = previousBest.Value;
		return true;
	}
}
