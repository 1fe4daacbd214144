/*
 * Concrete game mode type for JSON data whose spawn and despawn hooks do nothing.
 */
using UnityEngine;

[AddComponentMenu("")]
[JsonDataClass(true, true, true)]
public class GameMode : BaseGameMode
{
    public override void OnJsonSpawn() {}

    public override void OnDespawn() {}
}
