using System;
using System.IO;
using PlayerIOClient;

namespace SharedGameData
{
    /// <summary>A player in a game, with the board mark the player plays.</summary>
    [Serializable]
    public class PlayerData : BasePlayerData
    {
        public BoardSlot boardSlot = BoardSlot.Blank;

        public override void Save(DatabaseObject dbObj)
        {
            dbObj.Set("boardSlot", (int)this.boardSlot);
        }

        public override void Load(DatabaseObject dbObj)
        {
            this.boardSlot = (BoardSlot)dbObj.GetInt("boardSlot", (int)BoardSlot.Blank);
        }

        protected override void WriteToBytes(BinaryWriter bw)
        {
            base.WriteToBytes(bw);
            bw.Write((int)this.boardSlot);
        }

        protected override void ReadFromBytes(BinaryReader br)
        {
            base.ReadFromBytes(br);
            this.boardSlot = (BoardSlot)br.ReadInt32();
        }
    }
}
