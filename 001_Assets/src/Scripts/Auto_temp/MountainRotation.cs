/*
 * A data component listing the mountain entries of a rotation, with a live flag and a date-only
 * start date kept as a string.
 */
using UnityEngine;
using JsonFx.Json;

[AddComponentMenu("")]
[JsonDataClass(true, true, true)]
public class MountainRotation : PoolJson
{
    [DateTimeField(dateOnly = true)]
    [JsonDataField(true)]
    public string startDate;
    [JsonDataField(true)]
    [RequireType(typeof(MountainEntry))]
    public ManagedEntryRef[] mountains;
    [JsonDataField(true)]
    public bool live;
}
