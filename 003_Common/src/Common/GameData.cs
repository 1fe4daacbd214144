/*
 * Tic-tac-toe-style game state: a 3x3 board of BoardSlot values is added to the base record. The
 * board is reset to Blank on construction and restart, and is saved as one key per cell and as
 * nine Int32 values after the base bytes.
 */
using System;

namespace SharedGameData
{
    [Serializable]
    public class GameData : BaseGameData
    {
        public BoardSlot[,] board = new BoardSlot[3, 3];
        
        protected override void Initialize()
        {
            Reset();
        }

        protected override void Reset()
        {
            for (int i = 0; i < board.GetLength(0); ++i)
            {
                for (int j = 0; j < board.GetLength(1); ++j)
                {
                    board[i,j] = BoardSlot.Blank;
                }
            }
        }
        
        /// <summary>
        /// Each cell gets its own key, e.g. cell (1, 2) is stored as "board.1.2" holding the enum's
        /// integer value.
        /// </summary>
        public override void Save(PlayerIOClient.DatabaseObject dbObj)
        {
            for (int i = 0; i < board.GetLength(0); ++i)
            {
                for (int j = 0; j < board.GetLength(1); ++j)
                {
                    dbObj.Set("board." + i + "." + j, (int)board[i, j]);
                }
            }
        }
        
        public override void Load(PlayerIOClient.DatabaseObject dbObj)
        {
            for (int i = 0; i < board.GetLength(0); ++i)
            {
                for (int j = 0; j < board.GetLength(1); ++j)
                {
                    // A missing cell key leaves that cell at its current value.
                    if (dbObj.Contains("board." + i + "." + j))
                    {
                        board[i, j] = (BoardSlot)dbObj.GetInt("board." + i + "." + j);
                    }
                }
            }
            
        }
		
		/// <summary>
		/// Board values follow the base fields, written with i outer and j inner, nine Int32s in
		/// all; ReadFromBytes relies on this exact order.
		/// </summary>
		protected override void WriteToBytes (System.IO.BinaryWriter bw)
		{
			base.WriteToBytes(bw);
			for (int i = 0; i < board.GetLength(0); ++i)
			{
				for (int j = 0; j < board.GetLength(1); ++j)
				{
					bw.Write((Int32)board[i, j]);
				}
			}
		}
		
		protected override void ReadFromBytes (System.IO.BinaryReader br)
		{
			base.ReadFromBytes (br);
			for (int i = 0; i < board.GetLength(0); ++i)
			{
				for (int j = 0; j < board.GetLength(1); ++j)
				{
					board[i, j] = (BoardSlot)br.ReadInt32();
				}
			}
		}
        
        /// <summary>
        /// Prints j as the row and i as the column, so the first index is horizontal. A Blank cell
        /// shows as "[   ]  ".
        /// </summary>
        public override string ToString ()
        {
            string s = "";
            s += "    Game State: " + gameState.ToString();
            for (int i = 0; i < playerData.Count; ++i)
            {
                s += "\n    Player " + (i+1) + ": " + playerData[i].ToString();
            }
            s += "\n    Board: ";
            for (int j = 0; j < board.GetLength(1); ++j)
            {
                s += "\n        ";
                for (int i = 0; i < board.GetLength(0); ++i)
                {
                    s += "[ ";
                    if (board[i, j] == BoardSlot.Blank)
                    {
                        s += " ";
                    }
                    else
                    {
                        s += board[i, j].ToString();
                    }
                    s += " ]  ";
                }
                s += "\n";
            }
            
            return s;
        }
    }
}
