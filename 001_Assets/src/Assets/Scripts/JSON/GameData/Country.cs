/*
 * Holds one country entry for JSON data: a localized name reference, a country id, a flag texture
 * reference and a locale code.
 */
using UnityEngine;

[JsonDataClass(true, true, true)]
public class ElementCountry : PoolJson
{
    [DefaultNameField, RequireType(typeof(LocalizedStringEntry)), JsonDataField]
    public ManagedEntryRef CountryName;

    [JsonDataField]
    public SharedGameData.Country CountryId;

    [JsonDataField, HideInInspector, RequireType(typeof(QUALARATextureAsset))]
    public AssetManagerRef CountryFlag;

    [JsonDataField]
    public string localeCode = "";
}
