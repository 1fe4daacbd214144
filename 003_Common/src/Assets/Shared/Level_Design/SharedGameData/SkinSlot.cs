namespace SharedGameData
{
    /// <summary>
    /// Where an item goes on the rider. The profile keeps one item for every slot before count, saved under the
    /// slot's lower-case name; the game iterates slots by number, so every slot has its own value.
    /// </summary>
    public enum SkinSlot
    {
        NONE = 0,
        // Other spellings of Board and Face: they share those slots' saved names, and come first so that loading
        // fills both and saving keeps the value of the slot below
        BOARD,
        FACE,
        Board,
        Bindings,
        BoardBoots,
        Skis,
        Poles,
        SkiBoots,
        TricksBoards,
        TricksSkis,
        Buffs,
        Body,
        Outfit,
        Ski,
        Face,
        Goggles,
        Hat,
        Helmet,
        Boards,
        LeftPole,
        Swag,
        Triangular,
        Skater,
        Shoes,
        Pants,
        Sunglasses,
        Jacket,
        Skateboard,
        Skier_Skis,
        SKIER_BOARD,
        Destroyedboard,
        Suspension,
        Binding,
        Destroyedbinding,
        Head,
        Hair,
        Top,
        Bottom,
        Hand,
        Feet,
        Trick,
        Ticket,
        Resource,
        StoreButton,
        count,
        // Items that go in no slot
        UNDEFINED,
        // Other spellings of slots above: the store's trick items go in the trick slots, its extras (the ticket) are
        // the currency store's buttons, its buffs (Buff, BUFFS) go in the buff slots
        BasicTrick = TricksBoards,
        equippedTricks = TricksBoards,
        SkierTrick = TricksSkis,
        XTRAS = StoreButton,
        Buff = Buffs,
        BUFFS = Buffs,
    }
}
