/*
 * Snapshots a player profile's experience, cash and elo when constructed, then derives level and
 * league from the tables in the game settings. RaceCalculator builds on that snapshot to work out
 * what one race pays: experience, cash, diamonds and stat points. Practice races (raceData is a
 * PracticeData) pay collectible cash and diamonds, while other races pay trick cash and no
 * diamonds. Base experience and base cash are read from per-level tables at the level held before
 * the race. Every reward is recomputed each time its property is read, and the constructor
 * refreshes the profile's stats from the PayVault first so that equipment bonuses see those stats.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace SharedGameData
{
    /// <summary>
    /// Holds the pre-race values and the settings that later level, league and base-reward lookups
    /// depend on.
    /// </summary>
    public class BaseCalculator
    {
        protected SecureProfileData secureProfileData;
        protected GameSettingsServerData gameSettings;
        /// <summary>
        /// These copies are taken once in the constructor, so later changes to the profile's xp,
        /// cash or elo do not move the Old values.
        /// </summary>
        protected int originalExperience;
        protected int originalCash;
        protected double originalElo;

        public BaseCalculator(SecureProfileData secureProfileData, GameSettingsServerData gameSettings)
        {
            this.secureProfileData = secureProfileData;
            this.gameSettings = gameSettings;
            
            originalExperience = 0;
            originalCash = 0;
            originalElo = 0;
            
            // With no profile, experience and cash stay 0 and elo starts at the configured
            // startingElo; with neither a profile nor settings, all three stay 0.
            if (secureProfileData != null)
            {
                originalExperience = secureProfileData.xp;
                originalCash = secureProfileData.cash;
                originalElo = secureProfileData.elo;
            }
            else if (gameSettings != null)
            {
                originalElo = gameSettings.startingElo;
            }
        }
        
        public int OldExperience { get { return originalExperience; }}
        
        public int OldLevel { get { return GetLevel(originalExperience, gameSettings); } }
        
        public int OldCash { get { return originalCash; } }
        
        public double OldElo { get { return originalElo; } }
        
        /// <summary>
        /// The league is an int index, widened here to double.
        /// </summary>
        public double OldLeague { get { return GetLeague(originalElo, gameSettings); } }
        
        public int BaseExperience
        {
            get
            {
                if (gameSettings == null || gameSettings.baseExperience == null)
                {
                    return 1;
                }
                
                // Levels count from 1, so level 1 reads baseExperience[0]; with a table of length
                // 3, level 4 gives index 3, which is out of range, so the fallback of 1 is
                // returned.
                int oldLevel = this.OldLevel;
                if (oldLevel - 1 >= gameSettings.baseExperience.Length)
                {
                    return 1;
                }
                
                return gameSettings.baseExperience[oldLevel - 1];
            }
        }

        public int BaseCash
        {
            get
            {
                if (gameSettings == null || gameSettings.baseCash == null)
                {
                    return 0;
                }
                
                // The same 1-based lookup as BaseExperience, but it falls back to 0. That 0 still
                // lets ConvertCollectiblePointsToCash pay its minimum of 1, and
                // LeftoverCollectiblePoints tests for it.
                int oldLevel = this.OldLevel;
                if (oldLevel - 1 >= gameSettings.baseCash.Length)
                {
                    return 0;
                }
                
                return gameSettings.baseCash[oldLevel - 1];
            }
        }
        
        /// <summary>
        /// Entry i of the table is the experience needed for level i+1, and entry 0 is never read.
        /// With [0,100,250], xp 120 stops at level 2 because 250 &gt; 120, and xp 300 runs off the
        /// end and returns 3, the table length. An empty or one-entry table gives 1.
        /// </summary>
        public static int GetLevel(int xp, int[] experienceToLevel)
        {
            if (experienceToLevel == null)
            {
                return 1;
            }
            
            int level = 1;
            for (; level < experienceToLevel.Length; ++level)
            {
                if (experienceToLevel[level] > xp)
                {
                    break;
                }
            }
            return level;
        }
        
        public static int GetLevel(int experience, GameSettingsServerData gameSettings)
        {
            if (gameSettings == null)
            {
                return 1;
            }
            
            return GetLevel(experience, gameSettings.experienceToLevel);
        }
        
        /// <summary>
        /// Returns the threshold of the current level, which is entry currentLevel-1. With
        /// [0,100,250] and xp 120 the level is 2, so the result is 100. An empty or null table
        /// gives 1.
        /// </summary>
        public static int GetExperienceForPreviousLevel(int experience, int[] experienceToLevel)
        {
            if (experienceToLevel == null || experienceToLevel.Length == 0)
            {
                return 1;
            }
            
            int currentLevel = GetLevel(experience, experienceToLevel);
            if (currentLevel >= experienceToLevel.Length)
            {
                return experienceToLevel[experienceToLevel.Length - 1];
            }
            return experienceToLevel[currentLevel - 1];
        }
        
        /// <summary>
        /// Returns the threshold of the level above, which is entry currentLevel. At the top level
        /// it returns the last entry instead, so the result is the same as
        /// GetExperienceForPreviousLevel there.
        /// </summary>
        public static int GetExperienceForNextLevel(int experience, int[] experienceToLevel)
        {
            if (experienceToLevel == null || experienceToLevel.Length == 0)
            {
                return 1;
            }
            
            int currentLevel = GetLevel(experience, experienceToLevel);
            if (currentLevel < 0)
            {
                return 0;
            }
            else if (currentLevel >= experienceToLevel.Length)
            {
                return experienceToLevel[experienceToLevel.Length - 1];
            }
            
            return experienceToLevel[currentLevel];
        }
        
        /// <summary>
        /// Returns the index of the first boundary the elo is below. With [1000,1500], elo 1200
        /// gives 1 and elo 1600 gives 2, the array length. A null array gives league 0.
        /// </summary>
        public static int GetLeague(double elo, float[] leagueBoundaries)
        {
            if (leagueBoundaries == null)
            {
                return 0;
            }
            
            for (int i = 0; i < leagueBoundaries.Length; ++i)
            {
                if (elo < leagueBoundaries[i])
                {
                    return i;
                }
            }
            
            return leagueBoundaries.Length;
        }
        
        public static int GetLeague(double elo, GameSettingsServerData gameSettings)
        {
            if (gameSettings == null)
            {
                return 0;
            }
            
            return GetLeague(elo, gameSettings.defaultLeagueBoundaries);
        }
    }

    /// <summary>
    /// Adds race-specific rewards on top of the base snapshot and reads whichever points and
    /// diamonds counters the constructor selects.
    /// </summary>
    public class RaceCalculator : BaseCalculator
    {
        protected RaceData raceData;
        
        protected List<int> typedCollectiblePoints;
        protected int collectiblePoints;
        protected int collectibleDiamonds;
        protected int originalProCount;
        
        /// <summary>
        /// Practice is decided by the runtime type of raceData; a null raceData is not practice.
        /// </summary>
        public bool IsPractice { get { return PracticeData != null; }}
        
        public PracticeData PracticeData
        {
            get
            {
                return raceData as PracticeData;
            }
        }
        
        public CompetitionData CompetitionData
        {
            get
            {
                return raceData as CompetitionData;
            }
        }
        
        /// <summary>
        /// useUncounted picks the uncounted points and diamonds counters instead of the new ones.
        /// The typed points list is newTypedPoints in both cases.
        /// </summary>
        public RaceCalculator(RaceData raceData, SecureProfileData secureProfileData, PlayerIOClient.PayVault payVault, GameSettingsServerData gameSettings, bool useUncounted = false) : base(secureProfileData, gameSettings)
        {
            this.raceData = raceData;
            
            // Refresh PayVault for stats
            if (secureProfileData != null && payVault != null)
            {
                // The refresh has to happen before any GetSum call in the bonus properties.
                secureProfileData.stats.RefreshPayVault(payVault);
            }
            
            collectiblePoints = 0;
            typedCollectiblePoints = null;
            collectibleDiamonds = 0;
            if (secureProfileData != null)
            {
                if (useUncounted)
                {
                    collectiblePoints = secureProfileData.collectibles.uncountedPoints;
                    typedCollectiblePoints = secureProfileData.collectibles.newTypedPoints;
                    collectibleDiamonds = secureProfileData.collectibles.uncountedDiamonds;
                }
                else
                {
                    collectiblePoints = secureProfileData.collectibles.newPoints;
                    typedCollectiblePoints = secureProfileData.collectibles.newTypedPoints;
                    collectibleDiamonds = secureProfileData.collectibles.newDiamonds;
                }
            }

            originalProCount = 0;
            // The pros-beaten count carries over only when the race started on the stored
            // prosBeatenDate. Otherwise it starts from 0, so ProDiamonds pays from the first table
            // entry.
            if (secureProfileData != null && raceData != null && raceData.startTime.Date == secureProfileData.prosBeatenDate)
            {
                originalProCount = secureProfileData.prosBeatenToday;
            }
        }
        
        public TimeSpan RaceTime
        {
            get
            {
                if (raceData == null)
                {
                    // With no race, the time is the largest possible value.
                    return TimeSpan.MaxValue;
                }
                return raceData.raceTime;
            }
        }
        
        /// <summary>
        /// NewLevel adds TotalExperience to the snapshot experience, so it changes whenever the
        /// bonus inputs do.
        /// </summary>
        public int NewLevel { get { return GetLevel(originalExperience + this.TotalExperience, gameSettings); }}
        
        public int OldProsBeaten { get { return originalProCount; } }

        public int NewProsBeaten
        {
            get
            {
                if (PracticeData == null)
                {
                    return 0;
                }
                return PracticeData.prosBeaten;
            }
        }
        
        public int EquipmentBonusExperience
        {
            get
            {
                if (raceData == null || gameSettings == null || secureProfileData == null)
                {
                    return 0;
                }
                // The stat sum is a percentage. A sum of 25 gives a multiplier of 0.25, and with
                // base experience 40 that rounds to a bonus of 10.
                float equipmentMultiplier = secureProfileData.stats.GetSum(Stat.ExperienceGainRate) / 100f;
                return (int)Math.Round(equipmentMultiplier * this.BaseExperience);
            }
        }
        
        public int TotalExperience
        {
            get
            {
                if (raceData == null || gameSettings == null)
                {
                    return 1;
                }
                // A race never pays less than 1 experience, even when the bonus is negative.
                return Math.Max(1, BaseExperience + this.EquipmentBonusExperience);
            }
        }
        
        public int TrickCash
        {
            get
            {
                if (gameSettings == null || raceData == null)
                {
                    return 1;
                }
            
                int points = 0;
                for (int i = 0; i < raceData.jumpPoints.Count; i++)
                {
                    points += raceData.jumpPoints[i];
                }
                
                // Over the cap, the total is scaled down to average points times maxTricksPerRun.
                // For example, 10 jumps summing to 500 with a cap of 5 give 500*5/10 = 250, and
                // the integer division truncates.
                if (raceData.jumpPoints.Count > gameSettings.maxTricksPerRun)
                {
                    points *= gameSettings.maxTricksPerRun;
                    points /= raceData.jumpPoints.Count;
                }
                
                return Math.Max(1, (int) Math.Round(points * gameSettings.trickMultiplier * this.BaseCash));
            }
        }
        
        /// <summary>
        /// Splits CollectibleCash across collectible types in list-index order and returns the
        /// share of the requested type, matched by its enum int value against the index. Each type
        /// that earns cash is first reserved 1 unit while the total allows.
        /// </summary>
        public int GetCollectibleTypeCash(CollectibleType type)
        {
            if (raceData == null || gameSettings == null || typedCollectiblePoints == null)
            {
                return 0;
            }
        
            // Make a temp list to calculate proper collectible cash for crystals - where even if you get less than the number
            // you should minimum get cash for each one
            List<int> cashListPerType = new List<int>();
            // Counts the types whose own points convert to a positive cash amount; each of these
            // gets a reserved unit.
            int crystalCount = 0;
            for (int i = 0; i < typedCollectiblePoints.Count; ++i)
            {
                cashListPerType.Add(ConvertCollectiblePointsToCash(typedCollectiblePoints[i]));
                if (cashListPerType[cashListPerType.Count - 1] > 0)
                {
                    crystalCount++;
                }
            }
            int totalCash = this.CollectibleCash;
            // If the total cannot cover one unit per type, only as many types as there is cash get
            // a reserved unit, and nothing is left over.
            if (totalCash < crystalCount)
            {
                crystalCount = totalCash;
                totalCash = 0;
            }
            else
            {
                totalCash -= crystalCount;
            }
            
            // Walks the types before the requested one, taking away their reserved unit and then
            // their remaining amount from the pool, so earlier types are paid first.
            for (int i = 0; i < cashListPerType.Count; ++i)
            {
                if ((int)type == i)
                {
                    // Example: per-type cash [3,2] with a total of 4 leaves 2 after reserving 2
                    // units. Type 0 uses one reserved unit and 2 more, emptying the pool, so type
                    // 1 gets min(0+1, 2) = 1.
                    return Math.Min(totalCash + (crystalCount > 0 ? 1 : 0), cashListPerType[i]);
                }
                int cash = cashListPerType[i];
                if (cash != 0)
                {
                    if (crystalCount > 0)
                    {
                        crystalCount--;
                        cash--;
                    }
                    
                    if (totalCash >= cash)
                    {
                        totalCash -= cash;
                    }
                    else
                    {
                        totalCash = 0;
                    }
                }
            }
            
            // A type index past the end of the typed list earns nothing.
            return 0;
        }
        
        public int CollectibleCash
        {
            get
            {
                return ConvertCollectiblePointsToCash(collectiblePoints);
            }
        }
        
        private int ConvertCollectiblePointsToCash(int points)
        {
            if (gameSettings == null)
            {
                return 0;
            }
            
            if (points <= 0)
            {
                return 0;
            }
            
            // Any positive number of points pays at least 1, even when the floor of the product is
            // 0.
            return Math.Max(1, (int)Math.Floor(points * gameSettings.collectibleMultiplier * this.BaseCash));
        }
        
        public int LeftoverCollectiblePoints
        {
            get
            {
                if (gameSettings == null || BaseCash == 0)
                {
                    return Math.Max(0, collectiblePoints);
                }
                // Estimates the points consumed by running the conversion in reverse, and the
                // integer division truncates first. Cash 7, base 2 and multiplier 0.5 give 7/2 =
                // 3, then 3/0.5 = 6 points used, so 15 points leave 9.
                int convertedPoint = (int)(this.CollectibleCash / BaseCash / gameSettings.collectibleMultiplier);
                return Math.Max(0, collectiblePoints - convertedPoint);
            }
        }
        
        public int EquipmentBonusCash
        {
            get
            {
                if (gameSettings == null || secureProfileData == null)
                {
                    return 0;
                }
            
                // The MoneyGainRate percentage scales collectible cash for practice races and
                // trick cash for other races.
                float equipmentMultiplier = secureProfileData.stats.GetSum(Stat.MoneyGainRate) / 100f;
                
                int cash = 0;
                if (IsPractice)
                {
                    cash = this.CollectibleCash;
                }
                else
                {
                    cash = this.TrickCash;
                }

                return (int)Math.Round(equipmentMultiplier * cash);
            }
        }

        public int TotalCash
        {
            get
            {
                if (raceData == null || gameSettings == null)
                {
                    return 1;
                }
                
                // Practice totals are not raised to 1, so a practice race with no points can pay
                // 0; other races pay at least 1.
                if (IsPractice)
                {
                    return this.CollectibleCash + this.EquipmentBonusCash;
                }
                return Math.Max (1, (this.TrickCash + this.EquipmentBonusCash));
            }
        }

        public int CollectibleDiamonds
        {
            get { return collectibleDiamonds; }
        }

        public int ProDiamonds
        {
            get
            {
                if (PracticeData == null || gameSettings == null || gameSettings.proDiamonds == null || secureProfileData == null)
                {
                    return 0;
                }

                int diamonds = 0;
                // Pays table entries from the count already beaten today up to this race's
                // prosBeaten, bounded by the table length. With originalProCount 1, prosBeaten 3
                // and table [5,10,20,40], the result is 10+20 = 30.
                for (int proIndex = originalProCount; proIndex < gameSettings.proDiamonds.Length && proIndex < PracticeData.prosBeaten; ++proIndex)
                {
                    diamonds += gameSettings.proDiamonds[proIndex];
                }

                return diamonds;
            }
        }

        public int TotalDiamonds
        {
            get
            {
                if (raceData == null || gameSettings == null)
                {
                    return 0;
                }

                if (IsPractice)
                {
                    return CollectibleDiamonds + ProDiamonds;
                }
                else
                {
                    // Races that are not practice never pay diamonds.
                    return 0;
                }
            }
        }
        
        public int TotalStatPoints
        {
            get
            {
                // Stat points are granted for each level gained; when the new level is lower than
                // the old one, the difference is clamped to 0.
                return (Math.Max(0, this.NewLevel - this.OldLevel) * gameSettings.statPointsPerLevel);
            }
        }
    }
}
