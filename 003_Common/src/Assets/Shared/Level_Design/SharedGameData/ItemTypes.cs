namespace SharedGameData
{
    /// <summary>Which riders an item fits.</summary>
    public enum BuildType
    {
        Either,
        Female,
        All,
        Skate,
        Amateur,
        Sponsored,
    }

    /// <summary>Which starting outfit a default item belongs to; None fits every outfit.</summary>
    public enum DefaultItemType
    {
        None,
        Variant1,
    }

    /// <summary>How the store shows an item to the player.</summary>
    public enum ItemState
    {
        NONE,
        EQUIPPED,
        BOUGHT_BUT_NOT_EQUIPPED,
        UNLOCKED_BUT_NOT_BOUGHT,
        LOCKED,
    }
}
