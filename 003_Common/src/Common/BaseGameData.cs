/*
 * Defines the shared game record that persists itself two ways: as keyed fields on a PlayerIO
 * DatabaseObject, and as a length-prefixed binary stream. Both paths handle the common fields
 * first (creation time, state, replays, players, chat). Then they hand off to subclass hooks,
 * Save/Load or the overridden byte methods, for game-specific fields. Loading clears and rebuilds
 * the lists from stored counts, so a record always replaces the current contents. Restart puts
 * every player into spectating and then calls the subclass Reset.
 */
using System.Collections.Generic;
using System;
using System.IO;

namespace SharedGameData
{
    [Serializable]
    public abstract class BaseGameData : BaseData
    {
        public List<ReplayData> replayData = new List<ReplayData>();
        public List<PlayerData> playerData = new List<PlayerData>();
        public DateTime creationTime = DateTime.UtcNow;
        public GameState gameState;
        public ChatData chatData = new ChatData();
        Random random = new Random(System.DateTime.Now.Millisecond);
        
        /// <summary>
        /// Derived-class field initializers run before this base constructor, so a subclass's own
        /// fields already exist when its Initialize runs here.
        /// </summary>
        public BaseGameData()
        {
            Initialize();
        }
        
        protected abstract void Initialize();

        protected abstract void Reset();
        
        /// <summary>
        /// Player states are demoted before Reset, so the subclass resets its game-specific data
        /// with nobody still marked as playing.
        /// </summary>
        public void Restart()
        {
            for (int i = 0; i < playerData.Count; ++i)
            {
                playerData[i].playerState = PlayerState.Spectating;
            }
            
            Reset();
        }
        
        /// <summary>
        /// Out-of-range indexes return null rather than throwing, e.g. index 2 with two players
        /// gives null.
        /// </summary>
        public PlayerData GetPlayerDataFromIndex(int index)
        {
            if (index < 0 || index >= playerData.Count)
            {
                return null;
            }
            return playerData[index];
        }
        
        /// <summary>
        /// Returns -1 when the player is not in the list; the match uses List.IndexOf equality.
        /// </summary>
        public int GetPlayerIndex(PlayerData pd)
        {
            return playerData.IndexOf(pd);
        }
        
        public abstract string ToString();

		/// <summary>
		/// Collections are flattened into numbered keys such as "replayData.0" and "playerData.1",
		/// and the counts are stored alongside so that loading knows how many keys to read.
		/// </summary>
		public override void SaveToDatabaseObject(PlayerIOClient.DatabaseObject dbObj)
		{
            dbObj.Set("creationTime", creationTime);
            dbObj.Set("gameState", (int)gameState);
            dbObj.Set("numberOfPlayers", playerData.Count);
            dbObj.Set("numberOfReplays", replayData.Count);
            
            // Save each of the games
            for (int i = 0; i < replayData.Count; ++i)
            {
				PlayerIOClient.DatabaseObject replayDbObj = new PlayerIOClient.DatabaseObject();
				replayData[i].SaveToDatabaseObject(replayDbObj);
                dbObj.Set("replayData." + i, replayDbObj);
            }
            
            // Save each of the players
            for (int i = 0; i < playerData.Count; ++i)
            {
				PlayerIOClient.DatabaseObject playerDbObj = new PlayerIOClient.DatabaseObject();
				playerData[i].SaveToDatabaseObject(playerDbObj);
                dbObj.Set("playerData." + i, playerDbObj);
            }
            

            
            PlayerIOClient.DatabaseObject chatDbObj = new PlayerIOClient.DatabaseObject();
            chatData.SaveToDatabaseObject(chatDbObj);
            dbObj.Set("chatData", chatDbObj);
            
            // Subclass hook, called last so game-specific keys are added to the same object.
            Save(dbObj);
		}
		/// <summary>
		/// Loading follows the key layout written by SaveToDatabaseObject, so the stored counts
		/// must match the numbered keys present.
		/// </summary>
		public override void LoadFromDatabaseObject(PlayerIOClient.DatabaseObject dbObj)
		{
       
            creationTime = dbObj.GetDateTime("creationTime");
            gameState = (GameState)dbObj.GetInt("gameState");
            
            int count = dbObj.GetInt("numberOfReplays");
            replayData.Clear();
            for (int i = 0; i < count; ++i)
            {
                PlayerIOClient.DatabaseObject replayObj = dbObj.GetObject("replayData." + i);
                ReplayData rData = new ReplayData();
                rData.LoadFromDatabaseObject(replayObj);
                replayData.Add(rData);
            }
            

            int numPlayers = dbObj.GetInt("numberOfPlayers");
            playerData.Clear();
            for (int i = 0; i < numPlayers; ++i)
            {
                PlayerIOClient.DatabaseObject playerObj = dbObj.GetObject("playerData." + i);
                PlayerData pData = new PlayerData();
                pData.LoadFromDatabaseObject(playerObj);
                playerData.Add (pData);
            }
            
            // A record with no chatData key keeps the existing chatData instead of failing.
            if (dbObj.Contains("chatData"))
            {
                chatData.LoadFromDatabaseObject(dbObj.GetObject("chatData"));
            }
            
            Load(dbObj);
            
		}
		
		/// <summary>
		/// Each nested item is written as an Int32 length followed by its bytes. This lets
		/// ReadFromBytes take exactly that many bytes for each item, and the field order here must
		/// match ReadFromBytes.
		/// </summary>
		protected override void WriteToBytes (BinaryWriter bw)
		{
			// Write out creation time
			bw.Write(creationTime.ToBinary());
			            
            bw.Write((int)gameState);
            
            bw.Write(replayData.Count);
            for (int i = 0; i < replayData.Count; ++i)
            {
                byte[] data = replayData[i].WriteToBytes();
                bw.Write(data.Length);
                bw.Write(data);
            }
            
            bw.Write(playerData.Count);
            for (int i = 0; i < playerData.Count; ++i)
            {
                byte[] data = playerData[i].WriteToBytes();
                bw.Write(data.Length);
                bw.Write(data);
            }
            
            byte[] chatData = this.chatData.WriteToBytes();
            bw.Write(chatData.Length);
            bw.Write(chatData);
		}
		
		/// <summary>
		/// Reads fields in the same order WriteToBytes wrote them; any change to one method must be
		/// mirrored in the other.
		/// </summary>
		protected override void ReadFromBytes (BinaryReader br)
		{
			creationTime = DateTime.FromBinary(br.ReadInt64());
			
            gameState = (GameState)br.ReadInt32();
            
            int replayCount = br.ReadInt32();
            replayData.Clear();
            for (int i = 0; i < replayCount; ++i)
            {
                int length = br.ReadInt32();
                ReplayData data = new ReplayData();
                data.ReadFromBytes(br.ReadBytes(length));
                replayData.Add(data);
            }
            
            int playerCount = br.ReadInt32();
            playerData.Clear();
            for (int i = 0; i < playerCount; ++i)
            {
                int length = br.ReadInt32();
                PlayerData data = new PlayerData();
                data.ReadFromBytes(br.ReadBytes(length));
                playerData.Add(data);
            }
            
            int chatLength = br.ReadInt32();
            this.chatData.ReadFromBytes(br.ReadBytes(chatLength));
		}
    }
}
