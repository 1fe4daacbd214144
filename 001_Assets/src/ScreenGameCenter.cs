/*
 * Screen whose spawn and despawn hooks do nothing.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenGameCenter : PoolScreen {
    public ScreenGameCenter() {
    }

    public override void OnScreenSpawn() {
	}

    public override void OnDespawn() {
	}
}
