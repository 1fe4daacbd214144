/*
 * A gear store screen that, on spawn, opens the persistent profile popup, runs the shared store
 * setup, moves the main camera to the store camera's spot, marks gear as viewed and shows a
 * preview skater. Which slots count as gear depends on the profile's isSkier flag. On despawn it
 * closes the popup, drops the shared event handlers and removes the preview skater.
 */
using UnityEngine;

// This screen represents the Gear screen at the store
[AddComponentMenu("")]
public class ScreenStoreGear : ScreenStore
{
    public ScreenStoreGear()
    {
    }

    public override void OnScreenSpawn()
    {
        // Get Persistent Popup
        ScreenStack.SpawnPersistentScreen<ScreenStoreProfilePopup>();
        // The base call subscribes to purchase and refresh events and either builds the list or
        // shows a progress indicator until items load.
        base.OnScreenSpawn();

        // move the camera to the store camera's spot
        if( HudCameraHolder.instance != null )
        {
            Camera.main.transform.position = HudCameraHolder.instance.storeCamera.transform.position;
            Camera.main.transform.rotation = HudCameraHolder.instance.storeCamera.transform.rotation;
        }

        // Stores 1 under GearViewed in PlayerPrefs, so the categories screen stops counting new
        // gear until a new level resets it.
        ScreenStoreCategories.GearViewed = true;

        SpawnShopPlayer();
    }

    public override void OnDespawn()
    {
        ScreenStack.DespawnPersistentScreen<ScreenStoreProfilePopup>();
        base.OnDespawn();

        DespawnShopPlayer();
    }

    /// <summary>
    /// Reached through ScreenStore.IsCurrentStoreSkaterItem while this screen is current_store.
    /// </summary>
    public override bool IsStoreSkaterItem( SharedGameData.SkinSlot slot )
    {
        // implement this to make this specific slot look as if it is in the store
        if( BaseGame.MySecureProfileData.isSkier )
        {
            return slot == SharedGameData.SkinSlot.Body ||
                   slot == SharedGameData.SkinSlot.Outfit ||
                   slot == SharedGameData.SkinSlot.Ski ||
                   slot == SharedGameData.SkinSlot.Face ||
                   slot == SharedGameData.SkinSlot.Goggles ||
                   slot == SharedGameData.SkinSlot.Skis ||
                   slot == SharedGameData.SkinSlot.LeftPole ||
                   slot == SharedGameData.SkinSlot.Swag ||
                   slot == SharedGameData.SkinSlot.Hat;
        }
        else
        {
            return slot == SharedGameData.SkinSlot.Boards ||
                   slot == SharedGameData.SkinSlot.Body ||
                   slot == SharedGameData.SkinSlot.Outfit ||
                   slot == SharedGameData.SkinSlot.Ski ||
                   slot == SharedGameData.SkinSlot.Face ||
                   slot == SharedGameData.SkinSlot.Goggles ||
                   slot == SharedGameData.SkinSlot.Helmet ||
                   slot == SharedGameData.SkinSlot.Hat;
        }
    }

    /// <summary>
    /// RebuildList checks each store entry here before its build-type and level filters. For
    /// example, a Boards entry is listed for a non-skier and skipped for a skier.
    /// </summary>
    public override bool IsStoreItem( SharedGameData.SkinSlot slot )
    {
        // implement this in child class so a specific slot is considered as a store item
        if( BaseGame.MySecureProfileData.isSkier )
        {
            return slot == SharedGameData.SkinSlot.Skis ||
                   slot == SharedGameData.SkinSlot.LeftPole ||
                   slot == SharedGameData.SkinSlot.Swag;
        }
        else
        {
            return slot == SharedGameData.SkinSlot.Boards ||
                   slot == SharedGameData.SkinSlot.Helmet ||
                   slot == SharedGameData.SkinSlot.Triangular;
        }
    }
}
