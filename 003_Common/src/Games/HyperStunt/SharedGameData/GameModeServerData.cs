using System;
using System.IO;
using PlayerIOClient;

namespace SharedGameData
{
    /// <summary>The kinds of server rooms; a room's type name is the member's name with the server version after it.</summary>
    public enum RoomType
    {
        Initialization,
        Admin,
        SingleEliminationOnly,
        MergingBrackets,
        Lobby,
        PrivateChat,
    }

    /// <summary>A game mode's settings that games and tournaments play by.</summary>
    [Serializable]
    public class GameModeServerData : BaseData
    {
        public RoomType roomType;
        public int playersPerGame = 2;
        public int numberOfRounds = 1;
        public int mergingBrackets_numberOfBrackets = 3;
        public bool allowGameChat = true;
        public bool allowTournamentChat = false;

        public override void Load(DatabaseObject dbObj)
        {
            this.roomType = (RoomType)dbObj.GetInt("roomType", 0);
            this.playersPerGame = dbObj.GetInt("playersPerGame", 2);
            this.numberOfRounds = dbObj.GetInt("numberOfRounds", 1);
            this.mergingBrackets_numberOfBrackets = dbObj.GetInt("mergingBrackets_numberOfBrackets", 3);
            this.allowGameChat = dbObj.GetBool("allowGameChat", true);
            this.allowTournamentChat = dbObj.GetBool("allowTournamentChat", false);
        }

        public override void Save(DatabaseObject dbObj)
        {
            dbObj.Set("roomType", (int)this.roomType);
            dbObj.Set("playersPerGame", this.playersPerGame);
            dbObj.Set("numberOfRounds", this.numberOfRounds);
            dbObj.Set("mergingBrackets_numberOfBrackets", this.mergingBrackets_numberOfBrackets);
            dbObj.Set("allowGameChat", this.allowGameChat);
            dbObj.Set("allowTournamentChat", this.allowTournamentChat);
        }

        protected override void WriteToBytes(BinaryWriter bw)
        {
            bw.Write((int)this.roomType);
            bw.Write(this.playersPerGame);
            bw.Write(this.numberOfRounds);
            bw.Write(this.mergingBrackets_numberOfBrackets);
            bw.Write(this.allowGameChat);
            bw.Write(this.allowTournamentChat);
        }

        protected override void ReadFromBytes(BinaryReader br)
        {
            this.roomType = (RoomType)br.ReadInt32();
            this.playersPerGame = br.ReadInt32();
            this.numberOfRounds = br.ReadInt32();
            this.mergingBrackets_numberOfBrackets = br.ReadInt32();
            this.allowGameChat = br.ReadBoolean();
            this.allowTournamentChat = br.ReadBoolean();
        }
    }
}
