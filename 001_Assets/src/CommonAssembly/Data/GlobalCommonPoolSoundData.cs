using UnityEngine;

[System.Serializable]
public class GlobalCommonPoolSoundData
{
  [RequireType(typeof(PoolSoundEntry))] public ManagedEntryRef default_ButtonClick = 0;
  [RequireType(typeof(PoolSoundEntry))] public ManagedEntryRef default_MouseOver = 0;
}
