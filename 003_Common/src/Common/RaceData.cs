using System;
using System.Collections.Generic;
using System.IO;
using PlayerIOClient;

namespace SharedGameData
{
    /// <summary>One finished run down a mountain, as the game sends it to the server to be rewarded.</summary>
    [Serializable]
    public class RaceData : BaseData
    {
        public DateTime startTime = DateTime.UtcNow;
        public TimeSpan raceTime = TimeSpan.Zero;
        public List<int> jumpPoints = new List<int>();

        public override void Save(DatabaseObject dbObj)
        {
            dbObj.Set("startTime", startTime);
            dbObj.Set("raceTime", raceTime.Ticks);
            DatabaseArray points = new DatabaseArray();
            for (int i = 0; i < jumpPoints.Count; ++i)
            {
                points.Add(jumpPoints[i]);
            }
            dbObj.Set("jumpPoints", points);
        }

        public override void Load(DatabaseObject dbObj)
        {
            startTime = dbObj.GetDateTime("startTime");
            raceTime = TimeSpan.FromTicks(dbObj.GetLong("raceTime"));
            jumpPoints.Clear();
            DatabaseArray points = dbObj.GetArray("jumpPoints");
            for (int i = 0; points != null && i < points.Count; ++i)
            {
                jumpPoints.Add(points.GetInt(i));
            }
        }

        protected override void WriteToBytes(BinaryWriter bw)
        {
            bw.Write(startTime.ToBinary());
            bw.Write(raceTime.Ticks);
            bw.Write(jumpPoints.Count);
            for (int i = 0; i < jumpPoints.Count; ++i)
            {
                bw.Write(jumpPoints[i]);
            }
        }

        protected override void ReadFromBytes(BinaryReader br)
        {
            startTime = DateTime.FromBinary(br.ReadInt64());
            raceTime = TimeSpan.FromTicks(br.ReadInt64());
            jumpPoints.Clear();
            int count = br.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                jumpPoints.Add(br.ReadInt32());
            }
        }
    }

    /// <summary>A run in the daily competition.</summary>
    [Serializable]
    public class CompetitionData : RaceData
    {
    }

    /// <summary>A practice run: racing the pros and gathering collectibles.</summary>
    [Serializable]
    public class PracticeData : RaceData
    {
        public int prosBeaten;
        public SingleRunCollectibleData collectibles = new SingleRunCollectibleData();

        public override void Save(DatabaseObject dbObj)
        {
            base.Save(dbObj);
            dbObj.Set("prosBeaten", prosBeaten);
            DatabaseObject collectiblesObj = new DatabaseObject();
            collectibles.SaveToDatabaseObject(collectiblesObj);
            dbObj.Set("collectibles", collectiblesObj);
        }

        public override void Load(DatabaseObject dbObj)
        {
            base.Load(dbObj);
            prosBeaten = dbObj.GetInt("prosBeaten");
            if (dbObj.Contains("collectibles"))
            {
                collectibles.LoadFromDatabaseObject(dbObj.GetObject("collectibles"));
            }
        }

        protected override void WriteToBytes(BinaryWriter bw)
        {
            base.WriteToBytes(bw);
            bw.Write(prosBeaten);
            byte[] data = collectibles.WriteToBytes();
            bw.Write(data.Length);
            bw.Write(data);
        }

        protected override void ReadFromBytes(BinaryReader br)
        {
            base.ReadFromBytes(br);
            prosBeaten = br.ReadInt32();
            collectibles.ReadFromBytes(br.ReadBytes(br.ReadInt32()));
        }
    }
}
