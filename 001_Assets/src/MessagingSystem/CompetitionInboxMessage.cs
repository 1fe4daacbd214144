using System;
using System.Collections.Generic;
using PlayerIOClient;
using SharedGameData;

// A day's competition result in the inbox: the player's bracket result, kept in the player object's
// "competitionResults", and, once queried, the bracket's best times (BigDB "CompetitionBrackets", by bracket id).
[Serializable]
public class CompetitionInboxMessage
{
	[Serializable]
	public class BracketResult
	{
		public string bracketId;
		public string playerId;
		public DateTime date;
		public TimeSpan raceTime;
		public int bracketRanking;
		public int overallRanking;
		public double eloChange;
		public int rewardedCash;
		public int rewardedDiamonds;

		public void Load(DatabaseObject dbObj)
		{
			bracketId = dbObj.GetString("bracketId", string.Empty);
			playerId = dbObj.GetString("playerId", string.Empty);
			date = dbObj.GetDateTime("date", DateTime.MinValue);
			raceTime = TimeSpan.FromTicks(dbObj.GetLong("raceTime", TimeSpan.MaxValue.Ticks));
			bracketRanking = dbObj.GetInt("bracketRanking", 0);
			overallRanking = dbObj.GetInt("overallRanking", -1);
			eloChange = dbObj.GetDouble("eloChange", 0);
			rewardedCash = dbObj.GetInt("rewardedCash", 0);
			rewardedDiamonds = dbObj.GetInt("rewardedDiamonds", 0);
		}
	}

	public BracketResult bracket = new BracketResult();
	public List<CompetitorBestTime> bestTimes;
	public bool doneQuery;
	public bool querySucceeded;

	public void Query(Action successCallback, Action failureCallback)
	{
		BaseGame.MyClient.BigDB.Load("CompetitionBrackets", bracket.bracketId,
			delegate(DatabaseObject dbObj) {
				doneQuery = true;
				querySucceeded = dbObj != null;
				if (!querySucceeded) {
					if (failureCallback != null) failureCallback();
					return;
				}
				bestTimes = new List<CompetitorBestTime>();
				DatabaseArray array = dbObj.GetArray("bestTimes");
				for (int i = 0; array != null && i < array.Count; i++) {
					CompetitorBestTime bestTime = new CompetitorBestTime();
					bestTime.LoadFromDatabaseObject(array.GetObject(i));
					bestTimes.Add(bestTime);
				}
				bestTimes.Sort((a, b) => a.raceTime.CompareTo(b.raceTime));
				if (successCallback != null) successCallback();
			},
			delegate(PlayerIOError error) {
				GeneratedPlugin.DebugLogError("Failed to load competition bracket " + bracket.bracketId + ": " + error);
				doneQuery = true;
				querySucceeded = false;
				if (failureCallback != null) failureCallback();
			});
	}
}
