using System;

namespace SharedGameData
{
    /// <summary>A line of the player's game list: a tournament the player is in and the player's current game there.</summary>
    [Serializable]
    public class TournamentStatusData
    {
        public string tournamentId;
        public string gameId;
        public int gameMode;
        public GameStatusData gameStatusData = new GameStatusData();
    }

    /// <summary>Where the player's current game stands.</summary>
    [Serializable]
    public class GameStatusData
    {
        public bool isMyTurn;
        public string opponentName;
    }
}
