/*
 * Adds nothing to BaseAchievementServerData: each database and binary override calls straight
 * through to the base implementation, so the stored and sent data match the base class exactly.
 */
using System;
using System.IO;
using PlayerIOClient;

namespace SharedGameData
{
    [Serializable]
    public class AchievementServerData : BaseAchievementServerData
    {
        public const int GeneratedHashCode = 1261864761;

        public override void Load(DatabaseObject dbObj)
        {
            base.Load(dbObj);
        }

        public override void Save(DatabaseObject dbObj)
        {
            base.Save(dbObj);
        }

        protected override void WriteToBytes(BinaryWriter bw)
        {
            base.WriteToBytes(bw);
        }

        protected override void ReadFromBytes(BinaryReader br)
        {
            base.ReadFromBytes(br);
        }
    }
}
