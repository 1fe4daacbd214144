/*
 * A data component holding a professional's localized first and last names and a portrait texture
 * reference, each read from a JSON data field.
 */
using UnityEngine;
using JsonFx.Json;

[AddComponentMenu("")]
[JsonDataClass(true, true, true)]
public class ProfessionalPortrait : PoolJson
{
    [JsonDataField]
    [RequireType(typeof(LocalizedStringEntry))]
    public ManagedEntryRef firstName;
    [RequireType(typeof(LocalizedStringEntry))]
    [JsonDataField]
    public ManagedEntryRef lastName;
    [RequireType(typeof(QUALARATextureAsset))]
    [JsonDataField]
    public AssetManagerRef portrait;
}
