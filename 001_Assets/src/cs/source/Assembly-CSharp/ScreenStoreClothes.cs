using UnityEngine;

// This screen represents the Clothes screen at the store
[AddComponentMenu("")]
public class ScreenStoreClothes : ScreenStore
{
    // UI
    public QUALARAText expBoostText;
    public QUALARAText cashBoostText;

    public ScreenStoreClothes()
    {
    }

    public static ScreenStoreClothes instance  // needed to start the screen
    {
        get
        {
            return Singleton<ScreenStoreClothes>.instance;
        }
    }

    //start a screen
    public override void OnScreenSpawn()
    {
        ScreenStoreCategories.ClothesViewed = true;

        expBoostText.SetUnlocalizedText( string.Empty );
        cashBoostText.SetUnlocalizedText( string.Empty );

        base.OnScreenSpawn();

        if (HudCameraHolder.instance != null)
        {
            Camera.main.transform.position = HudCameraHolder.instance.storeCamera.transform.position;
            Camera.main.transform.rotation = HudCameraHolder.instance.storeCamera.transform.rotation;
        }

        SpawnShopPlayer();
    }

    // unsubscribe and remove the store skater
    public override void OnDespawn()
    {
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
        if( BaseGame.MySecureProfileData.isSkier )
        {
            return slot == SharedGameData.SkinSlot.Ski ||
                   slot == SharedGameData.SkinSlot.Face ||
                   slot == SharedGameData.SkinSlot.Goggles ||
                   slot == SharedGameData.SkinSlot.Hat ||
                   slot == SharedGameData.SkinSlot.Outfit;
        }
        else
        {
            return slot == SharedGameData.SkinSlot.Ski ||
                   slot == SharedGameData.SkinSlot.Face ||
                   slot == SharedGameData.SkinSlot.Goggles ||
                   slot == SharedGameData.SkinSlot.Hat ||
                   slot == SharedGameData.SkinSlot.Outfit;
        }
    }

    public override void RebuildListCustom()
    {
        // Find Current Equipment Boosts since it won't be displayed here.
        int equippedCashBoost       = 0;
        int equippedXPBoost         = 0;

        // go through all the skin slots
        for( int i = 0; i < 20; ++i )
        {
            SharedGameData.SkinSlot slot = (SharedGameData.SkinSlot)i;

            // get the id for the equipped slot
            int ItemId = BaseGame.MySecureProfileData.GetEquipment( slot );

            // get the item entry from the database
            var entry = JsonManager.GetEntry<ItemEntry>(ItemId);

            // skip it if it's null
            if( entry == null ) continue;

            // Skip if no stats on entry
            if( entry.stats == null || entry.stats.Length <= 0 ) continue;

            // Lets get the values if there are stats
            foreach( var stat in entry.stats )
            {
                if( stat != null )
                {
                    if( stat.stat == SharedGameData.Stat.CashBoost )
                    {
                        equippedCashBoost += (int)stat.value;
                    }
                    else if( stat.stat == SharedGameData.Stat.ExpBoost )
                    {
                        equippedXPBoost   += (int)stat.value;
                    }
                }
            }
        }

        expBoostText.SetUnlocalizedText( "+" + equippedXPBoost.ToString() + "%" );
        cashBoostText.SetUnlocalizedText( "+" + equippedCashBoost.ToString() + "%" );
    }
}
