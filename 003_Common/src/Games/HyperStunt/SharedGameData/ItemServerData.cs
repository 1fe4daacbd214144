using System;
using System.IO;
using PlayerIOClient;

namespace SharedGameData
{
    /// <summary>What the server knows of a store item: the stat boosts it gives.</summary>
    [Serializable]
    public class ItemServerData : BaseData
    {
        public StatBoost[] stats;

        public override void Load(DatabaseObject dbObj)
        {
            if (dbObj.Contains("stats"))
            {
                DatabaseArray array = dbObj.GetArray("stats");
                this.stats = new StatBoost[array.Count];
                for (int i = 0; i < array.Count; i++)
                {
                    if (array.Contains(i))
                    {
                        DatabaseObject boost = array.GetObject(i);
                        this.stats[i] = new StatBoost();
                        this.stats[i].stat = (Stat)boost.GetInt("stat", 0);
                        this.stats[i].value = boost.GetFloat("value", 0);
                    }
                }
            }
            else
            {
                this.stats = null;
            }
        }

        public override void Save(DatabaseObject dbObj)
        {
            if (this.stats != null)
            {
                DatabaseArray array = new DatabaseArray();
                for (int i = 0; i < this.stats.Length; i++)
                {
                    if (this.stats[i] != null)
                    {
                        DatabaseObject boost = new DatabaseObject();
                        boost.Set("stat", (int)this.stats[i].stat);
                        boost.Set("value", this.stats[i].value);
                        array.Set(i, boost);
                    }
                }
                dbObj.Set("stats", array);
            }
        }

        protected override void WriteToBytes(BinaryWriter bw)
        {
            if (this.stats != null && this.stats.Length <= short.MaxValue)
            {
                bw.Write((short)this.stats.Length);
                for (int i = 0; i < this.stats.Length; i++)
                {
                    bw.Write(this.stats[i] != null);
                    if (this.stats[i] != null)
                    {
                        bw.Write((int)this.stats[i].stat);
                        bw.Write(this.stats[i].value);
                    }
                }
            }
            else
            {
                bw.Write((short)-1);
            }
        }

        protected override void ReadFromBytes(BinaryReader br)
        {
            int count = br.ReadInt16();
            this.stats = count >= 0 ? new StatBoost[count] : null;
            for (int i = 0; i < count; i++)
            {
                if (br.ReadBoolean())
                {
                    this.stats[i] = new StatBoost();
                    this.stats[i].stat = (Stat)br.ReadInt32();
                    this.stats[i].value = br.ReadSingle();
                }
            }
        }
    }
}
