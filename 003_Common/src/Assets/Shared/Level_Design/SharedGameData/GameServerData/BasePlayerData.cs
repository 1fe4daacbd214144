using System;
using System.IO;
using PlayerIOClient;

namespace SharedGameData
{
    [Serializable]
    public abstract class BasePlayerData : BaseData
    {
        public string id = string.Empty;
        public string name = "";

        public bool isLive;
        public PlayerState playerState;

        #region logic
        /// <summary>
        /// Is this player the play having their turn?
        /// </summary>
        /// <returns></returns>
        public virtual bool IsMyTurn()
        {
            return this.playerState == PlayerState.Thinking;
        }
		#endregion

        #region database
        /// <summary>
        /// Takes the dbObj and loads data into (usually) the BaseData object
        /// </summary>
        /// <param name="dbObj"></param>
        public override void LoadFromDatabaseObject(DatabaseObject dbObj)
        {
            this.id = dbObj.GetString("id");
            this.name = dbObj.GetString("name");
            this.playerState = (PlayerState)dbObj.GetInt("playerState");
            this.Load(dbObj);
        }

        /// <summary>
        /// Takes the dbObj and saves data from (usually) the BaseData object
        /// </summary>
        /// <param name="dbObj"></param>
        public override void SaveToDatabaseObject(DatabaseObject dbObj)
        {
            dbObj.Set("id", this.id);
            dbObj.Set("name", this.name);
            dbObj.Set("playerState", (int)this.playerState);
            this.Save(dbObj);
        }
        #endregion

        protected override void WriteToBytes(BinaryWriter bw)
        {
            bw.Write(this.id);
            bw.Write(this.name);
            bw.Write((int)this.playerState);
            bw.Write(this.isLive);
        }

        protected override void ReadFromBytes(BinaryReader br)
        {
            this.id = br.ReadString();
            this.name = br.ReadString();
            this.playerState = (PlayerState)br.ReadInt32();
            this.isLive = br.ReadBoolean();
        }
    }
}
