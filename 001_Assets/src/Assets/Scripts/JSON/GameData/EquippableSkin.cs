/*
 * Lists the assets that make up one equippable skin. Each field is an asset reference tagged with
 * the asset type it must hold: prefab, texture, material or mesh. The plain, _alt and _lod
 * variants are separate fields.
 */
using UnityEngine;

[JsonDataClass(true, true, true)]
public class EquippableSkin : PoolJson
{
    [JsonDataField, RequireType(typeof(GameObject))]
    public AssetManagerRef skin;

    [JsonDataField, RequireType(typeof(GameObject))]
    public AssetManagerRef skin_alt;

    [JsonDataField, RequireType(typeof(GameObject))]
    public AssetManagerRef skin_lod;

    /// <summary>
    /// No material field exists for this prefab, and no mesh field exists for the _lod variants.
    /// </summary>
    [JsonDataField, RequireType(typeof(GameObject))]
    public AssetManagerRef skin_alt_lod;

    [JsonDataField, RequireType(typeof(Texture2D))]
    public AssetManagerRef texture;

    [JsonDataField, RequireType(typeof(Material))]
    public AssetManagerRef material;

    [JsonDataField, RequireType(typeof(Material))]
    public AssetManagerRef material_alt;

    [JsonDataField, RequireType(typeof(Material))]
    public AssetManagerRef material_lod;

    [JsonDataField, RequireType(typeof(Mesh))]
    public AssetManagerRef mesh;

    [JsonDataField, RequireType(typeof(Mesh))]
    public AssetManagerRef mesh_alt;
}
