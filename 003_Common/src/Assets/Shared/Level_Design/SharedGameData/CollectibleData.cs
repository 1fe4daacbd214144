using System;
using System.Collections.Generic;
using PlayerIOClient;

namespace SharedGameData
{
    /// <summary>
    /// A player's collectibles of the day (the mountain's collectibles change with startDate), and the points and
    /// diamonds that the last run added. Points and diamonds not yet paid out add up in the uncounted totals.
    /// </summary>
    [Serializable]
    public class CollectibleData : BaseData
    {
        public DateTime startDate = DateTime.MinValue;
        public List<CollectibleGroupState> groups = new List<CollectibleGroupState>();

        public int newPoints = 0;
        public int newDiamonds = 0;
        // Points of the last run by kind, indexed by CollectibleType
        public List<int> newTypedPoints = new List<int>();
        public int uncountedPoints = 0;
        public int uncountedDiamonds = 0;

        public CollectibleGroupState GetGroupState(UniqueCollectibleGroupIdentifier id)
        {
            return CollectibleGroupState.Find(groups, id);
        }

        // A new day's collectibles start with nothing taken
        public void ClearToday(DateTime date)
        {
            if (startDate != date)
            {
                groups.Clear();
                startDate = date;
            }
        }

        // Adds a run's collectibles to the day's; collectibles taken before that day earn nothing again
        public void AddRun(CollectibleScoringAndGenerationRules rules, SingleRunCollectibleData run)
        {
            newPoints = 0;
            newDiamonds = 0;
            newTypedPoints = new List<int>();

            foreach (CollectibleGroupState runGroup in run.groups)
            {
                UniqueCollectibleGroupIdentifier id = new UniqueCollectibleGroupIdentifier(runGroup.groupId, runGroup.groupType);
                CollectibleGroupState group = GetGroupState(id);
                if (group == null)
                {
                    group = new CollectibleGroupState(runGroup.groupId, runGroup.groupType, runGroup.collectibleCount);
                    groups.Add(group);
                }

                int oldScore = rules.ScoreGroup(group);
                int newCount = 0;
                foreach (int collectibleId in runGroup.idsCollected)
                {
                    if (!group.idsCollected.Contains(collectibleId))
                    {
                        group.idsCollected.Add(collectibleId);
                        newCount++;
                    }
                }
                group.allInOne |= runGroup.allInOne;

                int points = rules.ScoreGroup(group) - oldScore;
                while (newTypedPoints.Count <= (int)group.groupType)
                {
                    newTypedPoints.Add(0);
                }
                newTypedPoints[(int)group.groupType] += points;
                newPoints += points;

                PerTypeCollectibleRules typeRules = rules.GetRules(group.groupType);
                if (typeRules != null)
                {
                    newDiamonds += newCount * typeRules.diamondValue;
                }
            }

            uncountedPoints += newPoints;
            uncountedDiamonds += newDiamonds;
        }

        public override void Save(DatabaseObject dbObj)
        {
            dbObj.Set("startDate", startDate);
            dbObj.Set("groups", CollectibleGroupState.SaveGroups(groups));
            dbObj.Set("newPoints", newPoints);
            dbObj.Set("newDiamonds", newDiamonds);
            DatabaseArray typedPoints = new DatabaseArray();
            for (int i = 0; i < newTypedPoints.Count; ++i)
            {
                typedPoints.Add(newTypedPoints[i]);
            }
            dbObj.Set("newTypedPoints", typedPoints);
            dbObj.Set("uncountedPoints", uncountedPoints);
            dbObj.Set("uncountedDiamonds", uncountedDiamonds);
        }

        public override void Load(DatabaseObject dbObj)
        {
            startDate = dbObj.GetDateTime("startDate", DateTime.MinValue);
            CollectibleGroupState.LoadGroups(dbObj.GetArray("groups"), groups);
            newPoints = dbObj.GetInt("newPoints");
            newDiamonds = dbObj.GetInt("newDiamonds");
            newTypedPoints.Clear();
            DatabaseArray typedPoints = dbObj.GetArray("newTypedPoints");
            for (int i = 0; typedPoints != null && i < typedPoints.Count; ++i)
            {
                newTypedPoints.Add(typedPoints.GetInt(i));
            }
            uncountedPoints = dbObj.GetInt("uncountedPoints");
            uncountedDiamonds = dbObj.GetInt("uncountedDiamonds");
        }
    }
}
