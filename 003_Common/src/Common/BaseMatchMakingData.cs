/*
 * Defines the shared matchmaking record: game mode, timestamps, the average rank value and the
 * list of player ids. It saves these to and loads them from a PlayerIO DatabaseObject, and
 * subclass hooks handle extra fields and room data. Empty player slots are held as null in memory
 * and stored as empty strings.
 */
using System.Collections.Generic;
using System;

namespace SharedGameData
{
    [Serializable]
    public abstract class BaseMatchMakingData : BaseData
    {
        public System.DateTime time = DateTime.UtcNow;
        public System.DateTime lastUpdateTime = DateTime.UtcNow;
        public int gameMode;
        public List<string> playerIds = new List<string>();
        public string id = "";
        public float averageRankValue;

        public Dictionary<string, string> roomData;
        
        public abstract void LoadFromRoomData();

        /// <summary>
        /// Stores the dictionary before calling the hook, so LoadFromRoomData can read
        /// this.roomData.
        /// </summary>
        public void SetRoomData(Dictionary<string, string> roomData)
        {
            this.roomData = roomData;
            LoadFromRoomData();
        }

        public override void SaveToDatabaseObject(PlayerIOClient.DatabaseObject dbObj)
        {
            dbObj.Set("gameMode", gameMode);
            dbObj.Set("time", time);
            dbObj.Set("lastUpdateTime", lastUpdateTime);
            dbObj.Set("averageRankValue", averageRankValue);
            
			PlayerIOClient.DatabaseArray playersArray = new PlayerIOClient.DatabaseArray();
			for (int i = 0; i < playerIds.Count; ++i)
			{
				// Null or empty ids are both written as "", so an empty slot keeps its position in
				// the array.
				string val = string.IsNullOrEmpty(playerIds[i]) ? "" : playerIds[i];
				playersArray.Add(val);
			}
			dbObj.Set("playerIds", playersArray);
            
            Save(dbObj);
        }

        /// <summary>
        /// Each scalar is read only if its key exists, so missing keys leave the current values in
        /// place.
        /// </summary>
        public override void LoadFromDatabaseObject(PlayerIOClient.DatabaseObject dbObj)
        {
            if (dbObj.Contains("gameMode"))
            {
                gameMode = dbObj.GetInt("gameMode");
            }
            if (dbObj.Contains("time"))
            {
                time = dbObj.GetDateTime("time");
            }
            if (dbObj.Contains("lastUpdateTime"))
            {
                lastUpdateTime = dbObj.GetDateTime("lastUpdateTime");
            }
            if (dbObj.Contains("averageRankValue"))
            {
                averageRankValue = dbObj.GetFloat("averageRankValue");
            }
            
            // Cleared even when no playerIds key exists, giving an empty list in that case.
            playerIds.Clear();
			if (dbObj.Contains("playerIds"))
			{
				PlayerIOClient.DatabaseArray playerIdsArray = dbObj.GetArray("playerIds");
				for (int i = 0; i < playerIdsArray.Count; ++i)
                {
                    string playerId = playerIdsArray.GetString(i);
                    // Reverses the save mapping, so an id stored as "" comes back as null.
                    playerIds.Add(playerId == "" ? null : playerId);
                }
			}
            
            Load(dbObj);
        }
    }
}
