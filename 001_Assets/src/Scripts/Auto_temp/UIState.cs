/*
 * A data component naming a UI state's main screen, its persistent screens and a back stack, all
 * as GameObject asset references. Its spawn and despawn hooks do nothing.
 */
using UnityEngine;
using JsonFx.Json;

[AddComponentMenu("")]
[JsonDataClass(true, true, true)]
public class UIState : PoolJson
{
    [JsonDataField]
    [RequireType(typeof(GameObject))]
    public AssetManagerRef screen;
    [RequireType(typeof(GameObject))]
    [JsonDataField]
    public AssetManagerRef[] persistentScreens;
    [RequireType(typeof(GameObject))]
    [JsonDataField]
    public AssetManagerRef[] backStack;

    public override void OnJsonSpawn()
    {
    }

    public override void OnDespawn()
    {
    }
}
