/*
 * Announcement screen whose OK button despawns it; the click handler is added on spawn and removed
 * on despawn.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenEventAnnouncement : PoolScreen {
    public QUALARAButton buttonOK;

    public ScreenEventAnnouncement() {
    }

    public override void OnScreenSpawn() {
        buttonOK.clickCallback += ToNextScreen;
    }

    public override void OnDespawn() {
        buttonOK.clickCallback -= ToNextScreen;
    }

    private void ToNextScreen() {
		Despawn(false);
    }
}
