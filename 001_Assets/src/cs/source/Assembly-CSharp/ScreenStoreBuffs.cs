using System.Collections.Generic;
using UnityEngine;

// This screen represents the Buffs Store List
[AddComponentMenu("")]
public class ScreenStoreBuffs : ScreenStore
{
    // Popup - Private Fields
    private PoolRef popupRef;
    private ScreenStoreProfilePopup buffPopUp;

    // constructor sets the screen depth
    public ScreenStoreBuffs()
    {
        depth = new Depth( Depth.DepthEnum.ScreenDepth );
    }

    public static ScreenStoreBuffs instance
    {
        get
        {
            return Singleton<ScreenStoreBuffs>.instance;
        }
    }

    public override void OnScreenSpawn()
    {
        // Get Persistent Popup
        popupRef = ScreenStack.SpawnPersistentScreen<ScreenStoreProfilePopup>();
        buffPopUp = popupRef.gameObject.GetComponent<ScreenStoreProfilePopup>();

        base.OnScreenSpawn();

        // move the camera to the store camera's spot
        if( HudCameraHolder.instance != null )
        {
            Camera.main.transform.position = HudCameraHolder.instance.storeCamera.transform.position;
            Camera.main.transform.rotation = HudCameraHolder.instance.storeCamera.transform.rotation;
            Camera.main.fieldOfView = HudCameraHolder.instance.storeCamera.fieldOfView;
        }

        // mark it as viewed so it doesnt flag with red dot anymore
        ScreenStoreCategories.BuffsViewed = true;

        SpawnShopPlayer();
    }

    public override void OnDespawn()
    {
        ScreenStack.DespawnPersistentScreen<ScreenStoreProfilePopup>();
        base.OnDespawn();

        DespawnShopPlayer();
    }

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
                   slot == SharedGameData.SkinSlot.Hat;
        }
    }

    public override bool IsStoreItem( SharedGameData.SkinSlot slot )
    {
        // only buff items are sold here
        return slot == SharedGameData.SkinSlot.Buff;
    }

    public override void RebuildListCustom()
    {
        // Update for change in buffSlot items
        if( buffPopUp != null ) buffPopUp.RefreshProfile();
    }
}
