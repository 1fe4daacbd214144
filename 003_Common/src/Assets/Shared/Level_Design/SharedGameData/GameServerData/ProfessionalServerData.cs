/*
 * Stores one professional's race time in seconds and copies it to and from a DatabaseObject under
 * "raceTimeSeconds", and to and from a binary stream as one 4-byte float.
 */
using System;
using System.IO;
using PlayerIOClient;

namespace SharedGameData
{
    [Serializable]
    public class ProfessionalServerData : BaseData
    {
        public const int GeneratedHashCode = 1205743701;

        public float raceTimeSeconds;     

        public override void Load(DatabaseObject dbObj)
        {
            // A record without the key loads as 0 seconds.
            this.raceTimeSeconds = dbObj.GetFloat("raceTimeSeconds", 0);
        }

        public override void Save(DatabaseObject dbObj) 
        {
            dbObj.Set("raceTimeSeconds", this.raceTimeSeconds);
        }

        protected override void WriteToBytes(BinaryWriter bw)
        {
            bw.Write(this.raceTimeSeconds);
        }

        protected override void ReadFromBytes(BinaryReader br)
        {
            this.raceTimeSeconds = br.ReadSingle();
        }
    }
    
}
