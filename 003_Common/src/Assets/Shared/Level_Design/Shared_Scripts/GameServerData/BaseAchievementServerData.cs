using System;
using System.IO;
using PlayerIOClient;

namespace SharedGameData
{
    /// <summary>What the server knows of an achievement: its target, its rewards and the achievements it hangs on.</summary>
    [Serializable]
    public class BaseAchievementServerData : BaseData
    {
        public string title;
        public int targetScore = 1;
        public int coinsReward;
        public int xpReward;
        public int[] payVaultRewardIDs;
        public int inheritsFrom;
        public int unlockedBy;

        public override void Load(DatabaseObject dbObj)
        {
            this.title = dbObj.GetString("title", "");
            this.targetScore = dbObj.GetInt("targetScore", 1);
            this.coinsReward = dbObj.GetInt("coinsReward", 0);
            this.xpReward = dbObj.GetInt("xpReward", 0);
            this.inheritsFrom = dbObj.GetInt("inheritsFrom", 0);
            this.unlockedBy = dbObj.GetInt("unlockedBy", 0);
            this.payVaultRewardIDs = null;
            if (dbObj.Contains("payVaultRewardIDs"))
            {
                DatabaseArray array = dbObj.GetArray("payVaultRewardIDs");
                this.payVaultRewardIDs = new int[array.Count];
                for (int i = 0; i < array.Count; i++)
                {
                    this.payVaultRewardIDs[i] = array.GetInt(i, 0);
                }
            }
        }

        public override void Save(DatabaseObject dbObj)
        {
            if (this.title != null)
                dbObj.Set("title", this.title);
            dbObj.Set("targetScore", this.targetScore);
            dbObj.Set("coinsReward", this.coinsReward);
            dbObj.Set("xpReward", this.xpReward);
            dbObj.Set("inheritsFrom", this.inheritsFrom);
            dbObj.Set("unlockedBy", this.unlockedBy);
            if (this.payVaultRewardIDs != null)
            {
                DatabaseArray array = new DatabaseArray();
                for (int i = 0; i < this.payVaultRewardIDs.Length; i++)
                {
                    array.Set(i, this.payVaultRewardIDs[i]);
                }
                dbObj.Set("payVaultRewardIDs", array);
            }
        }

        protected override void WriteToBytes(BinaryWriter bw)
        {
            bw.Write(this.title != null);
            if (this.title != null)
                bw.Write(this.title);
            bw.Write(this.targetScore);
            bw.Write(this.coinsReward);
            bw.Write(this.xpReward);
            bw.Write(this.inheritsFrom);
            bw.Write(this.unlockedBy);
            bw.Write((short)(this.payVaultRewardIDs == null ? -1 : this.payVaultRewardIDs.Length));
            for (int i = 0; this.payVaultRewardIDs != null && i < this.payVaultRewardIDs.Length; i++)
            {
                bw.Write(this.payVaultRewardIDs[i]);
            }
        }

        protected override void ReadFromBytes(BinaryReader br)
        {
            this.title = br.ReadBoolean() ? br.ReadString() : null;
            this.targetScore = br.ReadInt32();
            this.coinsReward = br.ReadInt32();
            this.xpReward = br.ReadInt32();
            this.inheritsFrom = br.ReadInt32();
            this.unlockedBy = br.ReadInt32();
            int count = br.ReadInt16();
            this.payVaultRewardIDs = count >= 0 ? new int[count] : null;
            for (int i = 0; i < count; i++)
            {
                this.payVaultRewardIDs[i] = br.ReadInt32();
            }
        }
    }
}
