using System;
using PlayerIOClient;

// A player's run as kept in the BigDB table "Replay": one object per player and race day.
public class ReplayStorage
{
	public string playerId;

	public string facebookId;

	public DateTime date;

	public TimeSpan raceTime;

	public byte[] replay;

	public string Key
	{
		get
		{
			return this.playerId + "_" + this.date.ToString("yyyy-MM-dd");
		}
	}

	public void SaveToDatabaseObject(DatabaseObject dbObj)
	{
		dbObj.Set("playerId", this.playerId);
		dbObj.Set("facebookId", this.facebookId);
		dbObj.Set("date", this.date);
		dbObj.Set("raceTime", this.raceTime.TotalSeconds);
		dbObj.Set("replay", this.replay);
	}
}
