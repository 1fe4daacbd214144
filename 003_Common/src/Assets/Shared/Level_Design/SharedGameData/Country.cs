namespace SharedGameData
{
    /// <summary>The country a player races for; Global stands for no country.</summary>
    public enum Country
    {
        Global,
        UnitedStates,
        Spain,
    }
}
