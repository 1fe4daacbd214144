namespace SharedGameData
{
    public enum GameState
    {
        // 0 is a game still being played
        Complete = 1,
    }

    public enum PlayerState
    {
        Spectating,
        Thinking,
        ActiveTurn,
        WaitingForTurn,
        TakingTurn,
        NotTakingTurn,
        DonePreGameSetup,
        IsWinner,
        IsLoser,
        Lost,
    }

    public enum BoardSlot
    {
        Blank,
    }
}
