namespace SharedGameData
{
    public enum TournamentState
    {
        WaitingForMorePlayers,
        InProgress,
    }
}
