using System;

namespace SharedGameData
{
    /// <summary>
    /// A rider's stats. The first six are the native stats that the profile keeps (saved as "native" + name);
    /// the gain rates are percentages that items add to experience and cash.
    /// </summary>
    public enum Stat
    {
        Acceleration,
        Edging,
        Speed,
        Spin,
        Tricks,
        Reflexes,
        ExperienceGainRate,
        MoneyGainRate,
        // Names the game's screens use
        Accel,
        Edge,
        Reflex,
        Stability,
        Trickiness,
        Score,
        Cash,
        CashBoost,
        ExpBoost,
        AffectsXP,
        AffectsCash,
        ACCEL,
        EDGING,
        REFLEX,
        SPEED,
        SPIN,
        TRICK,
        XP_MOD,
        CASH_MOD,
    }

    /// <summary>What an item adds to one stat.</summary>
    [Serializable]
    public class StatBoost
    {
        public Stat stat;
        public float value;
    }
}
