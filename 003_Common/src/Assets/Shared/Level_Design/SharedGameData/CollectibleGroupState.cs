using System;
using System.Collections.Generic;
using System.IO;
using PlayerIOClient;

namespace SharedGameData
{
    /// <summary>The kinds of collectibles; the number is the index of a kind's points in typed point lists.</summary>
    public enum CollectibleType
    {
        Green,
        Blue,
        Black,
        green,
        blue,
        black,
    }

    /// <summary>Names a group of collectibles on a mountain: group ids are counted per kind.</summary>
    [Serializable]
    public struct UniqueCollectibleGroupIdentifier : IEquatable<UniqueCollectibleGroupIdentifier>
    {
        public int groupId;
        public CollectibleType type;

        public UniqueCollectibleGroupIdentifier(int groupId, CollectibleType type)
        {
            this.groupId = groupId;
            this.type = type;
        }

        public bool Equals(UniqueCollectibleGroupIdentifier other)
        {
            return groupId == other.groupId && type == other.type;
        }

        public override bool Equals(object obj)
        {
            return obj is UniqueCollectibleGroupIdentifier && Equals((UniqueCollectibleGroupIdentifier)obj);
        }

        public override int GetHashCode()
        {
            return groupId * 16 + (int)type;
        }
    }

    /// <summary>Which collectibles of one group a player has taken.</summary>
    [Serializable]
    public class CollectibleGroupState
    {
        public int groupId;
        public CollectibleType groupType;
        public int collectibleCount;
        public List<int> idsCollected = new List<int>();
        // The whole group was taken in one run
        public bool allInOne;

        public CollectibleGroupState(int groupId, CollectibleType groupType, int collectibleCount)
        {
            this.groupId = groupId;
            this.groupType = groupType;
            this.collectibleCount = collectibleCount;
        }

        internal bool IsComplete()
        {
            return idsCollected.Count > 0 && idsCollected.Count >= collectibleCount;
        }

        internal static CollectibleGroupState Find(List<CollectibleGroupState> groups, UniqueCollectibleGroupIdentifier id)
        {
            return groups.Find(group => group.groupId == id.groupId && group.groupType == id.type);
        }

        internal static DatabaseArray SaveGroups(List<CollectibleGroupState> groups)
        {
            DatabaseArray array = new DatabaseArray();
            for (int i = 0; i < groups.Count; ++i)
            {
                DatabaseObject groupObj = new DatabaseObject();
                groupObj.Set("groupId", groups[i].groupId);
                groupObj.Set("groupType", (int)groups[i].groupType);
                groupObj.Set("collectibleCount", groups[i].collectibleCount);
                groupObj.Set("allInOne", groups[i].allInOne);
                DatabaseArray ids = new DatabaseArray();
                for (int j = 0; j < groups[i].idsCollected.Count; ++j)
                {
                    ids.Add(groups[i].idsCollected[j]);
                }
                groupObj.Set("idsCollected", ids);
                array.Set(i, groupObj);
            }
            return array;
        }

        internal static void LoadGroups(DatabaseArray array, List<CollectibleGroupState> groups)
        {
            groups.Clear();
            for (int i = 0; array != null && i < array.Count; ++i)
            {
                DatabaseObject groupObj = array.GetObject(i);
                CollectibleGroupState group = new CollectibleGroupState(groupObj.GetInt("groupId"), (CollectibleType)groupObj.GetInt("groupType"), groupObj.GetInt("collectibleCount"));
                group.allInOne = groupObj.GetBool("allInOne");
                DatabaseArray ids = groupObj.GetArray("idsCollected");
                for (int j = 0; ids != null && j < ids.Count; ++j)
                {
                    group.idsCollected.Add(ids.GetInt(j));
                }
                groups.Add(group);
            }
        }

        internal static void WriteGroups(BinaryWriter bw, List<CollectibleGroupState> groups)
        {
            bw.Write(groups.Count);
            foreach (CollectibleGroupState group in groups)
            {
                bw.Write(group.groupId);
                bw.Write((int)group.groupType);
                bw.Write(group.collectibleCount);
                bw.Write(group.allInOne);
                bw.Write(group.idsCollected.Count);
                foreach (int id in group.idsCollected)
                {
                    bw.Write(id);
                }
            }
        }

        internal static void ReadGroups(BinaryReader br, List<CollectibleGroupState> groups)
        {
            groups.Clear();
            int count = br.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                CollectibleGroupState group = new CollectibleGroupState(br.ReadInt32(), (CollectibleType)br.ReadInt32(), br.ReadInt32());
                group.allInOne = br.ReadBoolean();
                int idCount = br.ReadInt32();
                for (int j = 0; j < idCount; ++j)
                {
                    group.idsCollected.Add(br.ReadInt32());
                }
                groups.Add(group);
            }
        }
    }
}
