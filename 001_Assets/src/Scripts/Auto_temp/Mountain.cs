/*
 * A data component for a mountain: a localized name, a raw level name string and references to its
 * professional entries.
 */
using UnityEngine;
using JsonFx.Json;

[AddComponentMenu("")]
[JsonDataClass(true, true, true)]
public class Mountain : PoolJson
{
    [JsonDataField]
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef mountainName;
    [JsonDataField]
    public string rawLevelName;
    [JsonDataField(true)]
    [RequireType(typeof(ProfessionalEntry))]
    public ManagedEntryRef[] professionals;
}
