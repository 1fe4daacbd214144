using System;
using PlayerIOClient;

namespace SharedGameData
{
    /// <summary>
    /// The part of a player's profile that only the server may change and that every game keeps:
    /// experience and level, and games and tournaments won and lost.
    /// </summary>
    [Serializable]
    public abstract class BaseSecureProfileData : BaseData
    {
        public int xp = 0;
        public int level = 1;
        public float xpPercent = 0f;
        public int gamesWon = 0;
        public int gamesLost = 0;
        public int tournamentsWon = 0;
        public int tournamentsLost = 0;

        public override void LoadFromDatabaseObject(DatabaseObject dbObj)
        {
            this.xp = dbObj.GetInt("xp", 0);
            this.level = dbObj.GetInt("level", 1);
            this.xpPercent = dbObj.GetFloat("xpPercent", 0f);
            this.gamesWon = dbObj.GetInt("gamesWon", 0);
            this.gamesLost = dbObj.GetInt("gamesLost", 0);
            this.tournamentsWon = dbObj.GetInt("tournamentsWon", 0);
            this.tournamentsLost = dbObj.GetInt("tournamentsLost", 0);
            this.Load(dbObj);
        }

        public override void SaveToDatabaseObject(DatabaseObject dbObj)
        {
            dbObj.Set("xp", this.xp);
            dbObj.Set("level", this.level);
            dbObj.Set("xpPercent", this.xpPercent);
            dbObj.Set("gamesWon", this.gamesWon);
            dbObj.Set("gamesLost", this.gamesLost);
            dbObj.Set("tournamentsWon", this.tournamentsWon);
            dbObj.Set("tournamentsLost", this.tournamentsLost);
            this.Save(dbObj);
        }
    }
}
