using System;
using System.Collections.Generic;
using System.IO;
using PlayerIOClient;

namespace SharedGameData
{
    /// <summary>A player's best time of a day on a leaderboard, with what the leaderboard row shows of the player.</summary>
    [Serializable]
    public class CompetitorBestTime : BaseData
    {
        public string playerId = "";
        public string displayName = "";
        public string facebookId = "";
        public Country countryId = Country.UnitedStates;
        public double elo;
        public int level = 1;
        public int board;
        public int faceItem;
        public List<int> activeBuffs = new List<int>();
        public DateTime date = DateTime.MinValue;
        public TimeSpan raceTime = TimeSpan.MaxValue;

        public override void Save(DatabaseObject dbObj)
        {
            dbObj.Set("playerId", playerId);
            dbObj.Set("displayName", displayName);
            dbObj.Set("facebookId", facebookId);
            dbObj.Set("countryId", (int)countryId);
            dbObj.Set("elo", elo);
            dbObj.Set("level", level);
            dbObj.Set("board", board);
            dbObj.Set("faceItem", faceItem);
            DatabaseArray buffs = new DatabaseArray();
            for (int i = 0; i < activeBuffs.Count; ++i)
            {
                buffs.Add(activeBuffs[i]);
            }
            dbObj.Set("activeBuffs", buffs);
            dbObj.Set("date", date);
            dbObj.Set("raceTime", raceTime.Ticks);
        }

        public override void Load(DatabaseObject dbObj)
        {
            playerId = dbObj.GetString("playerId", "");
            displayName = dbObj.GetString("displayName", "");
            facebookId = dbObj.GetString("facebookId", "");
            countryId = (Country)dbObj.GetInt("countryId", (int)Country.UnitedStates);
            elo = dbObj.GetDouble("elo");
            level = dbObj.GetInt("level", 1);
            board = dbObj.GetInt("board");
            faceItem = dbObj.GetInt("faceItem");
            activeBuffs.Clear();
            DatabaseArray buffs = dbObj.GetArray("activeBuffs");
            for (int i = 0; buffs != null && i < buffs.Count; ++i)
            {
                activeBuffs.Add(buffs.GetInt(i));
            }
            date = dbObj.GetDateTime("date");
            raceTime = TimeSpan.FromTicks(dbObj.GetLong("raceTime", TimeSpan.MaxValue.Ticks));
        }

        protected override void WriteToBytes(BinaryWriter bw)
        {
            bw.Write(playerId);
            bw.Write(displayName);
            bw.Write(facebookId);
            bw.Write((int)countryId);
            bw.Write(elo);
            bw.Write(level);
            bw.Write(board);
            bw.Write(faceItem);
            bw.Write(activeBuffs.Count);
            for (int i = 0; i < activeBuffs.Count; ++i)
            {
                bw.Write(activeBuffs[i]);
            }
            bw.Write(date.ToBinary());
            bw.Write(raceTime.Ticks);
        }

        protected override void ReadFromBytes(BinaryReader br)
        {
            playerId = br.ReadString();
            displayName = br.ReadString();
            facebookId = br.ReadString();
            countryId = (Country)br.ReadInt32();
            elo = br.ReadDouble();
            level = br.ReadInt32();
            board = br.ReadInt32();
            faceItem = br.ReadInt32();
            activeBuffs.Clear();
            int count = br.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                activeBuffs.Add(br.ReadInt32());
            }
            date = DateTime.FromBinary(br.ReadInt64());
            raceTime = TimeSpan.FromTicks(br.ReadInt64());
        }
    }
}
