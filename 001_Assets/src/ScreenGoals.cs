/*
 * Screen with a list and an item prefab reference, whose spawn and despawn hooks do nothing.
 */
using UnityEngine;
using SharedGameData;

[AddComponentMenu("")]
public class ScreenGoals : PoolScreen {
    public QUALARAList listItems;
    public AssetManagerRef listItemPrefabRef;

    public ScreenGoals() {
    }

    public override void OnScreenSpawn() {
    }

    public override void OnDespawn() {
    }
}
