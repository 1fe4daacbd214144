using System;
using System.Collections.Generic;

namespace SharedGameData
{
    /// <summary>The brackets that play at the same stage of a tournament.</summary>
    [Serializable]
    public class TournamentRound
    {
        public List<TournamentBracket> brackets = new List<TournamentBracket>();
    }
}
