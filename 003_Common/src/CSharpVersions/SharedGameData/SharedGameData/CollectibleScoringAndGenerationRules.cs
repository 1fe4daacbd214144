using System;
using System.Collections.Generic;

namespace SharedGameData
{
    /// <summary>How one kind of collectible scores, and how many of its groups a day puts on the mountain.</summary>
    [Serializable]
    public class PerTypeCollectibleRules
    {
        public CollectibleType type;
        public int minimumGroupCount;
        public int maximumGroupCount;
        // Diamonds for each collectible taken
        public int diamondValue;
        // Points for each collectible taken
        public int singleCollectibleScore;
        // Extra points for taking a whole group, by the group's size (1 collectible first; the last entry for larger groups)
        public int[] wholeSetScoreArray;
        // Further points when the whole group was taken in one run, by the group's size as above
        public int[] allInOneBonusArray;
    }

    /// <summary>The collectible rules of the game settings: which groups each day has, and what they score.</summary>
    [Serializable]
    public class CollectibleScoringAndGenerationRules
    {
        public int totalMinimumGroupCount;
        public int totalMaximumGroupCount;
        public int maximumGroupCollectibleCount;
        public PerTypeCollectibleRules[] perTypeRules;

        internal PerTypeCollectibleRules GetRules(CollectibleType type)
        {
            for (int i = 0; perTypeRules != null && i < perTypeRules.Length; i++)
            {
                if (perTypeRules[i] != null && perTypeRules[i].type == type)
                {
                    return perTypeRules[i];
                }
            }
            return null;
        }

        // The points that a group's taken collectibles are worth
        public int ScoreGroup(CollectibleGroupState group)
        {
            PerTypeCollectibleRules rules = GetRules(group.groupType);
            if (rules == null)
            {
                return 0;
            }

            int score = group.idsCollected.Count * rules.singleCollectibleScore;
            if (group.IsComplete())
            {
                score += BySize(rules.wholeSetScoreArray, group.idsCollected.Count);
                if (group.allInOne)
                {
                    score += BySize(rules.allInOneBonusArray, group.idsCollected.Count);
                }
            }
            return score;
        }

        private static int BySize(int[] scores, int size)
        {
            if (scores == null || scores.Length == 0)
            {
                return 0;
            }
            return scores[Math.Min(size, scores.Length) - 1];
        }

        /// <summary>
        /// Picks the groups that are out on a day, keeping the order of the given groups: for each kind a number
        /// between its minimum and maximum, then the total is brought between the overall minimum and maximum.
        /// The date alone seeds the choice, so the game and the server pick the same groups.
        /// </summary>
        public List<UniqueCollectibleGroupIdentifier> Generate(List<UniqueCollectibleGroupIdentifier> groups, DateTime date)
        {
            Random random = new Random(date.Year * 1000 + date.DayOfYear);
            List<UniqueCollectibleGroupIdentifier> left = new List<UniqueCollectibleGroupIdentifier>(groups);
            List<UniqueCollectibleGroupIdentifier> chosen = new List<UniqueCollectibleGroupIdentifier>();

            for (int i = 0; perTypeRules != null && i < perTypeRules.Length; i++)
            {
                PerTypeCollectibleRules rules = perTypeRules[i];
                if (rules == null)
                {
                    continue;
                }
                List<UniqueCollectibleGroupIdentifier> ofType = left.FindAll(id => id.type == rules.type);
                int count = random.Next(rules.minimumGroupCount, rules.maximumGroupCount + 1);
                for (; count > 0 && ofType.Count > 0; count--)
                {
                    UniqueCollectibleGroupIdentifier id = ofType[random.Next(ofType.Count)];
                    ofType.Remove(id);
                    left.Remove(id);
                    chosen.Add(id);
                }
            }

            while (chosen.Count < totalMinimumGroupCount && left.Count > 0)
            {
                UniqueCollectibleGroupIdentifier id = left[random.Next(left.Count)];
                left.Remove(id);
                chosen.Add(id);
            }
            while (chosen.Count > totalMaximumGroupCount)
            {
                chosen.RemoveAt(random.Next(chosen.Count));
            }

            return groups.FindAll(chosen.Contains);
        }
    }
}
