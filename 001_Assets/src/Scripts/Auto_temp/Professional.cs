/*
 * A data component for a professional character. It holds a localized name, portrait texture,
 * country, skier flag, equippable skin references, a replay asset and a race time as float
 * seconds.
 */
using UnityEngine;
using JsonFx.Json;

[AddComponentMenu("")]
[JsonDataClass(true, true, true)]
public class Professional : PoolJson
{
    [RequireType(typeof(LocalizedStringEntry))]
    [JsonDataField]
    public ManagedEntryRef characterName;
    [RequireType(typeof(QUALARATextureAsset))]
    [JsonDataField]
    public AssetManagerRef portrait;
    [JsonDataField]
    public SharedGameData.Country countryId;
    [JsonDataField]
    public bool isSkier;
    [JsonDataField]
    [RequireType(typeof(EquippableSkinEntry))]
    public ManagedEntryRef[] skinIds;
    [RequireType(typeof(ReplayAsset))]
    [JsonDataField]
    public AssetManagerRef replay;
    [JsonDataField(true)]
    public float raceTimeSeconds;
}
