using System;
using System.Collections.Generic;
using System.IO;
using PlayerIOClient;

namespace SharedGameData
{
    /// <summary>The collectibles taken during one run, group by group.</summary>
    [Serializable]
    public class SingleRunCollectibleData : BaseData
    {
        public List<CollectibleGroupState> groups = new List<CollectibleGroupState>();

        public CollectibleGroupState GetGroupState(UniqueCollectibleGroupIdentifier id)
        {
            return CollectibleGroupState.Find(groups, id);
        }

        // Makes sure the group is listed, so a run records every group that was on the mountain
        public void AddEmptyGroup(int groupId, CollectibleType type, int collectibleCount)
        {
            if (GetGroupState(new UniqueCollectibleGroupIdentifier(groupId, type)) == null)
            {
                groups.Add(new CollectibleGroupState(groupId, type, collectibleCount));
            }
        }

        public void Clear()
        {
            groups.Clear();
        }

        // Records one collectible taken; tells whether it completed its group, and whether in one go
        public void Collect(int groupId, CollectibleType type, int collectibleCount, int collectibleId, bool allowAllInOne, out bool completedSet, out bool completedAllInOne)
        {
            completedSet = false;
            completedAllInOne = false;

            AddEmptyGroup(groupId, type, collectibleCount);
            CollectibleGroupState group = GetGroupState(new UniqueCollectibleGroupIdentifier(groupId, type));
            if (group.idsCollected.Contains(collectibleId))
            {
                return;
            }

            group.idsCollected.Add(collectibleId);
            completedSet = group.IsComplete();
            completedAllInOne = completedSet && allowAllInOne;
            group.allInOne = completedAllInOne;
        }

        public override void Save(DatabaseObject dbObj)
        {
            dbObj.Set("groups", CollectibleGroupState.SaveGroups(groups));
        }

        public override void Load(DatabaseObject dbObj)
        {
            CollectibleGroupState.LoadGroups(dbObj.GetArray("groups"), groups);
        }

        protected override void WriteToBytes(BinaryWriter bw)
        {
            CollectibleGroupState.WriteGroups(bw, groups);
        }

        protected override void ReadFromBytes(BinaryReader br)
        {
            CollectibleGroupState.ReadGroups(br, groups);
        }
    }
}
