using System;
using System.IO;
using PlayerIOClient;

namespace SharedGameData
{
    /// <summary>A job that the server runs from a start date, once or again every few days.</summary>
    [Serializable]
    public class SchedulerJobServerData : BaseData
    {
        public const Int32 GeneratedHashCode = -1824588963;

        public String   job;
        public String   startDate;
        public Boolean  repeating;
        public Int32    repeatAfterDays = 1;

        public override void Load(DatabaseObject dbObj)
        {
            this.job = dbObj.GetString("job", "");
            this.startDate = dbObj.GetString("startDate", "");
            this.repeating = dbObj.GetBool("repeating", false);
            this.repeatAfterDays = dbObj.GetInt("repeatAfterDays", 0);
        }

        public override void Save(DatabaseObject dbObj)
        {
            if (this.job != null)
                dbObj.Set("job", this.job);
            if (this.startDate != null)
                dbObj.Set("startDate", this.startDate);
            dbObj.Set("repeating", this.repeating);
            dbObj.Set("repeatAfterDays", this.repeatAfterDays);
        }

        protected override void WriteToBytes(BinaryWriter bw)
        {
            bw.Write(this.job != null);
            if (this.job != null)
                bw.Write(this.job);
            bw.Write(this.startDate != null);
            if (this.startDate != null)
                bw.Write(this.startDate);
            bw.Write(this.repeating);
            bw.Write(this.repeatAfterDays);
        }

        protected override void ReadFromBytes(BinaryReader br)
        {
            this.job = br.ReadBoolean() ? br.ReadString() : null;
            this.startDate = br.ReadBoolean() ? br.ReadString() : null;
            this.repeating = br.ReadBoolean();
            this.repeatAfterDays = br.ReadInt32();
        }
    }
}
