/*
 * Lists the assets that make up one equippable skin as asset-manager references. These are main
 * and alternate models with level-of-detail versions, a texture, three materials and two meshes.
 * Each reference carries a RequireType check on its asset kind and starts empty. PopulatePrefab
 * copies all ten onto an EquippableSkin component. Every spawn and stub overload goes through
 * GetPrefabName to the base class.
 */
using System;
using UnityEngine;
using JsonFx.Json;

[Serializable]
public class EquippableSkinEntry : JsonToMonoEntry
{
    public const string prefabName = "EquippableSkin";
    public const int GeneratedHashCode = -881549935;

    /// <summary>
    /// There are four GameObject model references: skin and skin_alt, each with an _lod
    /// counterpart.
    /// </summary>
    [RequireType(typeof(GameObject))]
    public AssetManagerRef skin = string.Empty;

    [RequireType(typeof(GameObject))]
    public AssetManagerRef skin_alt = string.Empty;

    [RequireType(typeof(GameObject))]
    public AssetManagerRef skin_lod = string.Empty;

    [RequireType(typeof(GameObject))]
    public AssetManagerRef skin_alt_lod = string.Empty;

    [RequireType(typeof(Texture2D))]
    public AssetManagerRef texture = string.Empty;

    [RequireType(typeof(Material))]
    public AssetManagerRef material = string.Empty;

    [RequireType(typeof(Material))]
    public AssetManagerRef material_alt = string.Empty;

    [RequireType(typeof(Material))]
    public AssetManagerRef material_lod = string.Empty;

    [RequireType(typeof(Mesh))]
    public AssetManagerRef mesh = string.Empty;

    [RequireType(typeof(Mesh))]
    public AssetManagerRef mesh_alt = string.Empty;

    public override string GetPrefabName()
    {
        return EquippableSkinEntry.prefabName;
    }

    public override PoolRef SpawnPrefab()
    {
        return SpawnPrefab(GetPrefabName(), Vector3.zero, default(Quaternion), null);
    }

    public override PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = default(Quaternion), Transform parent = null)
    {
        return SpawnPrefab(GetPrefabName(), position, rotation, parent);
    }

    public override PoolRef StubPrefab()
    {
        return StubPrefab(GetPrefabName());
    }

    public override void PopulatePrefab(GameObject go)
    {
        // Needs an EquippableSkin component on the object. Each field is copied by name, so a new
        // reference must be added both above and here to reach the component.
        EquippableSkin equippableSkin = (EquippableSkin)go.GetComponent(typeof(EquippableSkin));
        equippableSkin.skin = skin;
        equippableSkin.skin_alt = skin_alt;
        equippableSkin.skin_lod = skin_lod;
        equippableSkin.skin_alt_lod = skin_alt_lod;
        equippableSkin.texture = texture;
        equippableSkin.material = material;
        equippableSkin.material_alt = material_alt;
        equippableSkin.material_lod = material_lod;
        equippableSkin.mesh = mesh;
        equippableSkin.mesh_alt = mesh_alt;
    }
}
