using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using A2Module;

[AddComponentMenu("")]
public abstract class ScreenStore : PoolScreen
{
    // UI - Set in inspector
    public QUALARAList     listItems;                   // material ui scrollable list to 
    public AssetManagerRef listItemPrefabRef;       // item to put into the list
    public AssetManagerRef listItemSkierPrefabRef;  // item to put into the list if only ski for skier gear
    public AssetManagerRef spacerPrefabRef;         // item to put into the list for spacing for the header
    public AssetManagerRef headerPrefabRef;         // item to put into the list as a header for different sections
    public Vector3    screenOffset;               // screen offset for where the store skater is rendered

    public string     shopIdleAnimation = string.Empty;      // the animation that will be played by the store skater when only the skin is equipped
    public string     shopEquipAnimation = string.Empty;     // the animation that will be played by the store skater when something is equipped

    // Values derived from other prefabs and manual scripting. Used by child scripts
    internal Transform      cameraSpot;
    internal GameObject     storeSkater;                // instance of the skater in the store
    internal PoolRef        pcRef;

    internal int      numLevelsAbove = 10;            // the number of levels above to display items. currently very high so we can see what we expect to see in store.
    internal static ScreenStore current_store = null; // the store that is currently up. used when an item is purchased so that you can see it in the store after.

    // Required per store
    // - This will determine which items will be shown in the store in the RebuildList
    public abstract bool IsStoreItem(SharedGameData.SkinSlot slot);   // implement this in child class so a specific slot is considered as a store item

    //start a screen
    public override void OnScreenSpawn()
    {
        current_store = this;

        // events
        InventoryManager.PurchaseAttempt += PurchaseAttempt;
        InventoryManager.PurchaseSuccess += PurchaseSuccess;
        InventoryManager.PurchaseFailed += PurchaseFailed;
        EquipmentManager.RefreshItemsSuccess += SuccessfulItemRefresh;
        EquipmentManager.RefreshItemsFailure += FailedItemRefresh;

        // need to load first
        LoadAndListItems();
    }

    // retrieve info if needed
    private void LoadAndListItems()
    {
        if (!EquipmentManager.ItemsLoadedFromServer)
        {
            listItems.Clear();
            // spawn up a progress indicator that waits until we download the info
            BaseScreenProgressIndicator.Show( GlobalLocalizedStringData.instance.Listing_Items );
            EquipmentManager.RefreshItems();
        }
        else
        {
            RebuildList();
        }
    }

    // unsubscribe
    public override void OnDespawn()
    {
        current_store = null;

        // unsubscribe from events
        InventoryManager.PurchaseAttempt -= PurchaseAttempt;
        InventoryManager.PurchaseSuccess -= PurchaseSuccess;
        InventoryManager.PurchaseFailed -= PurchaseFailed;
        EquipmentManager.RefreshItemsSuccess -= SuccessfulItemRefresh;
        EquipmentManager.RefreshItemsFailure -= FailedItemRefresh;
    }

    public static bool IsCurrentStoreSkaterItem( SharedGameData.SkinSlot slot )
    {
        if( current_store == null ) return false;
        return current_store.IsStoreSkaterItem( slot );
    }

    public virtual bool IsStoreSkaterItem( SharedGameData.SkinSlot slot )
    {
        return false;
    }

    public virtual void RebuildListCustom()
    {
            // do nothing here, do custom things in child classe
    }

    public void RebuildList()
    {
        // prepare
        listItems.Clear();

        ElementStoreSpacersEntries spacerEntries = (ElementStoreSpacersEntries)JsonManager.GetJsonData(typeof(ElementStoreSpacersEntries));

        // start with spacer element
        listItems.AddListElement(PoolJson.SpawnOrStub(spacerPrefabRef, Vector3.zero, Quaternion.identity, null, spacerEntries.entries[0]));

        // create spacer
        listItems.AddListElement(PoolJson.SpawnOrStub(spacerPrefabRef, Vector3.zero, Quaternion.identity, null, spacerEntries.entries[0]));

        // build list of item entries
        var AlreadyEquippedItems = new List<ItemEntry>();
        var NotPurchasedUnlockedItems = new List<ItemEntry>();
        var NotPurchasedLockedItems = new List<ItemEntry>();
        var NewlyPurchasedUnequippedItems = new List<ItemEntry>();
        var currentBuildType = SharedGameData.BuildType.Skate;
        if( BaseGame.instance != null
            && BaseGame.MySecureProfileData != null
            && BaseGame.MySecureProfileData.buildType != SharedGameData.BuildType.All )
        {
            currentBuildType = BaseGame.MySecureProfileData.buildType;
        }
        foreach( var keyValuePair in EquipmentManager.StoreEntries )
        {
            var ie = keyValuePair.Value;
            if( ie == null ) continue;

            // only include store items for this store
            if( !IsStoreItem( ie.skinSlot ) ) continue;

            // skip if it is claimed by the wrong build type
            if( ie.modelType != currentBuildType && ie.modelType != SharedGameData.BuildType.All ) continue;

            //skip if it is not within the displayable range
            if( ie.levelUnlock - numLevelsAbove >= Game.CurrentLevel || ie.skinSlot == SharedGameData.SkinSlot.UNDEFINED ) continue;
            if( ( ie.skinSlot != SharedGameData.SkinSlot.UNDEFINED && BaseGame.MySecureProfileData.GetEquipment( ie.skinSlot ) == ie.id ) ||
                ( ie.skinSlot == SharedGameData.SkinSlot.Buff && BaseGame.MySecureProfileData.buffSlot.Contains( ie.id ) ) )
            {
                // In this special case the item is already equipped so put it in the respective list
                AlreadyEquippedItems.Add (ie);
            }
            else if( BaseGame.MyClient.PayVault.Has( ie.id.ToString() ) )
            {
                // Not already equipped, but we own it. Put in Not Purchased But Unlocked items
                NewlyPurchasedUnequippedItems.Add( ie );
            }
            else if( Game.CurrentLevel < ie.levelUnlock )
            {
                // Put in locked store items
                NotPurchasedLockedItems.Add( ie );
            }
            else
            {
                // Put in unlocked store items
                NotPurchasedUnlockedItems.Add( ie );
            }
        }

        // sort into sections with headers
        var headerEntries = (ElementStoreHeadersEntries)JsonManager.GetJsonData(typeof(ElementStoreHeadersEntries));

        if( AlreadyEquippedItems.Count > 0 )
        {
            PoolRef poolRef = PoolJson.SpawnOrStub( headerPrefabRef, Vector3.zero, Quaternion.identity, null, headerEntries.entries[0] );
            listItems.AddListElement( poolRef );
            var elementStoreHeader = poolRef.GetPoolObject<ElementStoreHeaders>();
            if( elementStoreHeader != null ) elementStoreHeader.SetEquipped();
        }

        foreach( var ie in AlreadyEquippedItems )      // the items with the skin slots
        {
            PoolRef poolRef = PoolJson.SpawnOrStub( listItemPrefabRef, Vector3.zero, Quaternion.identity, null, ie );
            listItems.AddListElement( poolRef );       // put the button into the list
        }

        if( NewlyPurchasedUnequippedItems.Count > 0 )     // if we have any items the player already owns
        {
            PoolRef poolRef = PoolJson.SpawnOrStub( headerPrefabRef, Vector3.zero, Quaternion.identity, null, headerEntries.entries[1] );
            listItems.AddListElement( poolRef );
            var elementStoreHeader = poolRef.GetPoolObject<ElementStoreHeaders>();
            if( elementStoreHeader != null ) elementStoreHeader.SetBought();
        }

        foreach (var ie in NewlyPurchasedUnequippedItems)
        {
            PoolRef poolRef = PoolJson.SpawnOrStub( listItemPrefabRef, Vector3.zero, Quaternion.identity, null, ie );
            listItems.AddListElement(poolRef);
        }

        if( NotPurchasedUnlockedItems.Count > 0 ) // if we have any items to purchase
        {
            PoolRef poolRef = PoolJson.SpawnOrStub( headerPrefabRef, Vector3.zero, Quaternion.identity, null, headerEntries.entries[2] );
            listItems.AddListElement( poolRef );
            var elementStoreHeader = poolRef.GetPoolObject<ElementStoreHeaders>();
            if( elementStoreHeader != null ) elementStoreHeader.SetUnlocked();
        }

        foreach( var ie in NotPurchasedUnlockedItems )
        {
            PoolRef poolRef = PoolJson.SpawnOrStub( listItemPrefabRef, Vector3.zero, Quaternion.identity, null, ie );
            listItems.AddListElement( poolRef );
        }

        if( NotPurchasedLockedItems.Count > 0 )  // if we have any items that are not unlocked
        {
            PoolRef poolRef = PoolJson.SpawnOrStub( headerPrefabRef, Vector3.zero, Quaternion.identity, null, headerEntries.entries[3] );
            listItems.AddListElement( poolRef );
            var elementStoreHeader = poolRef.GetPoolObject<ElementStoreHeaders>(); 
            if( elementStoreHeader != null ) elementStoreHeader.SetLocked();
        }

        foreach( var ie in NotPurchasedLockedItems )
        {
            PoolRef poolRef = PoolJson.SpawnOrStub( listItemPrefabRef, Vector3.zero, Quaternion.identity, null, ie );
            listItems.AddListElement( poolRef );
        }

        RebuildListCustom();
    }

    public void SpawnShopPlayer()
    {
        // if there is already an instance of a store skater in the scene, then despawn it so it doesnt stack with the players that we create here
        if (pcRef.GetPoolObject<PoolObject>() != null) // if theres something aready there
        {
            GeneratedPlugin.DebugLog("two skaters");
            pcRef.Despawn(false); // remove it
        }
        pcRef         = PoolObject.Spawn("skaterManStore", new Vector3(), new Quaternion());   // set pcRef to the skater we just created
        storeSkater   = pcRef.gameObject;  // set the game object to the skater we made


        // Set offset and rotation based off prefab inspector
        storeSkater.transform.position = screenOffset;
        storeSkater.transform.rotation = Quaternion.Euler( 0, 180 , 0 );

        storeSkater.transform.Rotate( Vector3.up, Mathf.PI );
        StoreSkater.instance.SetSkaterForStore();

    }

    public void DespawnShopPlayer()
    {
        // if there is already an l instance of a store skater in the scene, then despawn it so it doesn't stack with the players that we create here
        if (pcRef.GetPoolObject<PoolObject>() != null) // if theres something aready there
        {
            pcRef.Despawn(false); // remove it
        }
    }

    public IEnumerator SpawnPlayerDelayed()
    {
        yield return(0);
        SpawnShopPlayer();
    }

    //update the store skeater position for weirdness with animation node in skater prefab for store
    public override void PoolUpdate ()
    {
        base.PoolUpdate ();
        if (storeSkater != null)
            storeSkater.transform.position = screenOffset;
    }

    private void DoneItemRefresh()
    {
        // hide the screen progress indicator no matter what the result is
        BaseScreenProgressIndicator.Hide();
    }

    private void SuccessfulItemRefresh()
    {
        DoneItemRefresh();
        // seems nice to build again here while we are at it
        RebuildList();
    }

    private void FailedItemRefresh()
    {
        DoneItemRefresh();
        Dialog.DoDialog(GlobalDialogData.instance.SyncBadConnectionDialog, LoadAndListItems);
    }

    // Response to purchase attempt
    private void PurchaseAttempt( int id, string itemID )
    {
        BaseScreenProgressIndicator.Show( GlobalLocalizedStringData.instance.Store_Purchasing );
        if( GlobalDebugOptions.instance.verbose_ScreenStore ) GeneratedPlugin.DebugLog("Attempting purchase of item: " + itemID);
    }

    // Response to purchase success
    private void PurchaseSuccess( int id, string itemID )
    {
        // equip the item with the equip function
        ItemEntry je = (ItemEntry)JsonManager.GetEntry<ItemEntry>(id);

        // attempt to equip immediately if it is not an currency buff item
        if( je.skinSlot != SharedGameData.SkinSlot.Buff &&
            je.skinSlot != SharedGameData.SkinSlot.UNDEFINED )
        {
            GeneratedPlugin.DebugLog("purchased " + je.displayName);
            EquipmentManager.AttemptEquip( EquipSuccess,
                                           EquipFailure,
                                           je.id.ToString() );
        }
        else if( je.skinSlot == SharedGameData.SkinSlot.Buff )    // if the item is an buff type item
        {
            GeneratedPlugin.DebugLog("Equipped item " + je.itemName);
            GeneratedPlugin.DebugLog("Successful purchased item: " + itemID);
            SecureProfileDataManager.GetSecureProfileData( delegate( string item_id, SharedGameData.SecureProfileData profile )
                {
                    PayVaultRefresh();
                },
                delegate( string error )
                {
                    // report a bad connection
                    BaseScreenProgressIndicator.Hide();
                    Dialog.DoDialog( GlobalDialogData.instance.SyncBadConnectionDialog, null );
                }
            );
        }

    }

    // Response to purchase failure
    private void PurchaseFailed( int id, string itemID )
    {
        GeneratedPlugin.DebugLogError("Failed purchasing item: " + itemID);
        Dialog.DoDialog(GlobalDialogData.instance.SyncBadConnectionDialog, null);
        BaseScreenProgressIndicator.Hide();
    }

    private void EquipSuccess( PlayerIOClient.Message message )
    {
        var item_id = message.GetString(0);
        GeneratedPlugin.DebugLog("EquipSuccess: " + item_id);
        ItemEntry je = (ItemEntry)JsonManager.GetEntry<ItemEntry>(System.Convert.ToInt32(item_id));
        StoreSkater.instance.EquipItem(je);

        GeneratedPlugin.DebugLog("Equipped item " + je.itemName);

        SecureProfileDataManager.GetSecureProfileData( delegate( string id, SharedGameData.SecureProfileData profile )
            {
                EquipmentManager.SetEquipmentFromProfileData();
                PayVaultRefresh();
            },
            delegate( string error )
            {
                // report a bad connection
                BaseScreenProgressIndicator.Hide();
                Dialog.DoDialog( GlobalDialogData.instance.SyncBadConnectionDialog, null );
            }
        );
    }

    // Response to equip failure
    private void EquipFailure()
    {
        GeneratedPlugin.DebugLog("EquipFailure");
        Dialog.DoDialog(GlobalDialogData.instance.SyncBadConnectionDialog, null);
        BaseScreenProgressIndicator.Hide();
    }

    private void IsSkierSwitchedSucceeded()
    {
        // build again now that the use switched
        RebuildList();
    }

    private void IsSkierSwitchedFailed()
    {
    }

    private void PayVaultRefresh()
    {
        BaseGame.MyClient.PayVault.Refresh(
            delegate() {
                ScreenPersistent.instance.FillOutProfile();  // refresh the currency and such in the persistent screen as well
                BaseScreenProgressIndicator.Hide(); // done with the progress indicator
                //NOTE: since something has been equipped we need to rebuild the store so that we can't re-equip, it shows hat things have been equipped, and it reflects
                //      things and skins that have been unlocked from achievements.
                if( current_store != null ) current_store.RebuildList();
            },
            delegate( PlayerIOClient.PlayerIOError error ) {
                BaseScreenProgressIndicator.Hide(); // done with the progress indicator
                // Don't annoy the player with an error message...
            } );
    }
}
