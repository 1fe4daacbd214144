using System;
using System.IO;
using PlayerIOClient;

namespace SharedGameData
{
    /// <summary>
    /// Base of the data shared by the game and its server: kept in BigDB as a DatabaseObject
    /// (Save/Load) and sent in room messages as bytes (WriteToBytes/ReadFromBytes).
    /// </summary>
    [Serializable]
    public abstract class BaseData
    {
        public abstract void Save(DatabaseObject dbObj);

        public abstract void Load(DatabaseObject dbObj);

        public virtual void SaveToDatabaseObject(DatabaseObject dbObj)
        {
            Save(dbObj);
        }

        public virtual void LoadFromDatabaseObject(DatabaseObject dbObj)
        {
            Load(dbObj);
        }

        //By default, writes and reads nothing
        protected virtual void WriteToBytes(BinaryWriter bw)
        {
        }

        protected virtual void ReadFromBytes(BinaryReader br)
        {
        }

        public byte[] WriteToBytes()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(stream))
                {
                    WriteToBytes(bw);
                }
                return stream.ToArray();
            }
        }

        public void ReadFromBytes(byte[] data)
        {
            using (BinaryReader br = new BinaryReader(new MemoryStream(data)))
            {
                ReadFromBytes(br);
            }
        }

        public static T CreateFromBytes<T>(byte[] data) where T : BaseData, new()
        {
            T result = new T();
            result.ReadFromBytes(data);
            return result;
        }
    }
}
