/*
 * Keeps a mountain's list of professional ids as an int array and moves it between a
 * DatabaseObject and a binary stream through the BaseData hooks. Load and ReadFromBytes leave the
 * array null when the data holds none, and Save writes no key for a null array, so null
 * round-trips through the database as an absent key. The binary form is a 16-bit count followed by
 * that many 32-bit ints, with -1 standing for null, and ReadFromBytes consumes exactly what
 * WriteToBytes emits.
 */
using System;
using System.IO;
using PlayerIOClient;

namespace SharedGameData
{
    [Serializable]
    public class MountainServerData : BaseData
    {
        public const int GeneratedHashCode = -179589074;

        public int[] professionals;

        public override void Load(DatabaseObject dbObj)
        {
            // A missing key gives null rather than an empty array, so null stays distinct from a
            // stored list with zero entries.
            if (dbObj.Contains("professionals"))
            {
                var array = dbObj.GetArray("professionals");
                this.professionals = new int[array.Count];
                for (var i = 0; i < array.Count; i++)
                {
                    // Uses 0 as the default for an entry that cannot be read at index i.
                    this.professionals[i] = array.GetInt(i, 0);
                }
            }
            else
            {
                this.professionals = null;
            }
        }

        public override void Save(DatabaseObject dbObj)
        {
            if (this.professionals != null)
            {
                var array = new DatabaseArray();
                for (var i = 0; i < this.professionals.Length; i++)
                {
                    array.Set(i, this.professionals[i]);
                }
                dbObj.Set("professionals", array);
            }
        }

        protected override void WriteToBytes(BinaryWriter bw)
        {
            // An array longer than short.MaxValue (32767) cannot fit the 16-bit count, so it is
            // written as -1 and read back as null, the same as a null array.
            if (this.professionals != null && this.professionals.Length <= short.MaxValue)
            {
                bw.Write((short)this.professionals.Length);
                for (var i = 0; i < this.professionals.Length; i++)
                {
                    bw.Write(this.professionals[i]);
                }
            }
            else
            {
                bw.Write((short)-1);
            }
        }

        protected override void ReadFromBytes(BinaryReader br)
        {
            var count = br.ReadInt16();
            if (count >= 0)
            {
                this.professionals = new int[count];
                for (var i = 0; i < count; i++)
                {
                    this.professionals[i] = br.ReadInt32();
                }
            }
            else
            {
                this.professionals = null;
            }
        }
    }
}
