/*
 * Concrete matchmaking record that adds no fields, so only the base class's fields are saved and
 * loaded.
 */
using System;

namespace SharedGameData
{
    [Serializable]
    public class MatchMakingData : BaseMatchMakingData
    {
        public override void LoadFromRoomData()
        {
            // no useful room data
        }
        
        /// <summary>
        /// Empty hooks: no extra keys are read or written beyond the base fields.
        /// </summary>
        public override void Load(PlayerIOClient.DatabaseObject dbObj)
        {
        
        }
        public override void Save(PlayerIOClient.DatabaseObject dbObj)
        {
        
        }
    }
}
