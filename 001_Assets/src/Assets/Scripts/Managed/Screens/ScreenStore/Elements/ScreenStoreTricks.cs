/*
 * Runs the trick store: a list of trick items grouped into equipped, bought, unlocked and locked
 * sections, plus a row of trick slots showing equipped tricks, empty slots and the next slot that
 * can be bought. On spawn, the inherited store setup runs first; then the slot row is drawn, the
 * main camera moves to the store camera pose and a player preview is started. Despawn removes the
 * help hook and the preview. RebuildListCustom hands list building to RebuildTrickList. Buying a
 * slot goes from the popup to a server request, then a profile reload and a pay vault refresh, and
 * ends by redrawing the slot row.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("")]
public class ScreenStoreTricks : ScreenStore
{
    /// <summary>
    /// Per-slot arrays indexed by slot. refreshTrickSlots walks six slots, so each array needs at
    /// least six entries, and also at least maxTrickSlotCount for the reset pass.
    /// </summary>
    public QUALARAImage[] trickSlotLocks;
    public QUALARAText[] trickSlotText;
    public QUALARAText[] trickLockedText;
    public QUALARAText[] trickJustLockedText;
    public QUALARAImage[] panelFilledSlots;
    public QUALARAButton[] purchaseButtons;
    public QUALARAButton tricksHelp;

    /// <summary>
    /// Unlock item for each slot, indexed by slot directly. A slot can be bought once the current
    /// level reaches its levelUnlock, and its id is what gets purchased.
    /// </summary>
    [RequireType(typeof(ItemEntry))]
    public ManagedEntryRef[] trickSlotItems;

    public ScreenStoreTricks()
    {
        depth = new Depth(Depth.DepthEnum.ScreenDepth);
    }

    public static new ScreenStoreTricks instance
    {
        get
        {
            return Singleton<ScreenStoreTricks>.instance;
        }
    }
	
    public override void OnScreenSpawn()
    {
        base.OnScreenSpawn();
        refreshTrickSlots();
        tricksHelp.clickCallback += TricksHelp;

        // The main camera is moved to the store camera pose only when a HUD camera holder exists.
        if(HudCameraHolder.instance != null)
        {
            Camera.main.transform.position = HudCameraHolder.instance.storeCamera.transform.position;
            Camera.main.transform.rotation = HudCameraHolder.instance.storeCamera.transform.rotation;
        }

        ScreenStoreCategories.TricksViewed = true;
        
        // The preview player is started through a coroutine here, and OnDespawn removes it with
        // DespawnShopPlayer.
        StartCoroutine(SpawnPlayerDelayed());
    }

    public override void OnDespawn()
    {
        base.OnDespawn();
        // Matches the += in OnScreenSpawn, so a screen spawned again does not open the help screen
        // twice per click.
        tricksHelp.clickCallback -= TricksHelp;
        DespawnShopPlayer();
    }

    public void refreshTrickSlots()
    {
        for(int i = 0; i < BaseGame.GameSettings.maxTrickSlotCount; i++)
        {
            // Every element of each slot is hidden first, so the branches below only switch on
            // what a slot needs. This reset covers maxTrickSlotCount slots, while the drawing loop
            // covers six.
            trickSlotLocks[i].gameObject.SetActive(false);
            trickSlotText[i].gameObject.SetActive(false);
            trickJustLockedText[i].gameObject.SetActive(false);
            trickLockedText[i].gameObject.SetActive(false);
            panelFilledSlots[i].gameObject.SetActive(false);
            purchaseButtons[i].gameObject.SetActive(false);
        }

        // Equipped trick IDs in slot order. The list can be shorter than the number of unlocked
        // slots.
        List<int> buffSlot = BaseGame.MySecureProfileData.GetEquippedTricks();
        bool hasPurchaseButton = false;
        for(int i = 0; i < 6; i++)
        {
            // Unlike the buff slots, no slot is open by default. Example: numTrickSlots 3 opens
            // slots 0 to 2 and sends 3 to 5 through the locked branch.
            if(i < BaseGame.MySecureProfileData.numTrickSlots)
            {
                if(i < buffSlot.Count)
                {
                    int buffID = buffSlot[i];
                    // A zero ID, or an ID with no item entry, leaves the slot hidden as the reset
                    // left it.
                    if(buffID != 0)
                    {
                        ItemEntry buffEntry = JsonManager.GetEntry<ItemEntry>(buffID);
                        if(buffEntry != null)
                        {
                            trickSlotText[i].gameObject.SetActive(true);
                            trickSlotText[i].SetText(buffEntry.itemName);
                            trickSlotLocks[i].gameObject.SetActive(false);
                            trickLockedText[i].gameObject.SetActive(false);
                            panelFilledSlots[i].gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    // An unlocked slot with nothing equipped shows the filled panel with blank
                    // text.
                    trickSlotText[i].gameObject.SetActive(true);
                    trickSlotText[i].SetUnlocalizedText(string.Empty);
                    trickSlotLocks[i].gameObject.SetActive(false);
                    trickLockedText[i].gameObject.SetActive(false);
                    panelFilledSlots[i].gameObject.SetActive(true);
                }
            }
            else
            {
                bool havePrevUnlock = false;

                ItemEntry unlockEntry = JsonManager.GetEntry<ItemEntry>(trickSlotItems[i].id);
                if(unlockEntry != null && Game.CurrentLevel >= unlockEntry.levelUnlock) { havePrevUnlock = true; }
                
                // Only the first buyable locked slot gets the purchase button, and the button is
                // all that slot shows. A later buyable slot shows the lock with its level text
                // cleared, plus the just-locked text. A slot whose level is not reached shows the
                // lock with the required level and the locked text, with no panel.
                if(havePrevUnlock && !hasPurchaseButton)
                {
                    hasPurchaseButton = true;
                    purchaseButtons[i].gameObject.SetActive(true);
                    // Assigned with = so each refresh replaces the handler rather than adding
                    // another.
                    purchaseButtons[i].clickCallback = delegate {
                        PurchaseClicked(unlockEntry.id);
                    };
                }
                else if(havePrevUnlock)
                {
                    trickJustLockedText[i].gameObject.SetActive(true);
                    trickSlotLocks[i].gameObject.SetActive(true);
                    QUALARAText clText = trickSlotLocks[i].gameObject.GetComponentInChildren<QUALARAText>();
                    if(clText != null)
                    {
                        clText.SetUnlocalizedText(string.Empty);
                    }
                }
                else
                {
                    trickSlotLocks[i].gameObject.SetActive(true);
                    QUALARAText clText = trickSlotLocks[i].gameObject.GetComponentInChildren<QUALARAText>();
                    if(clText != null && unlockEntry != null)
                    {
                        clText.SetUnlocalizedText(unlockEntry.levelUnlock.ToString());
                    }
                    panelFilledSlots[i].gameObject.SetActive(false);
                    
                    trickLockedText[i].gameObject.SetActive(true);
                    trickSlotText[i].SetUnlocalizedText(string.Empty);
                }
            }
        }
    }

    public void TricksHelp()
    {
        ScreenStack.ChangeScreen<ScreenTrickHelp>(true, true);
    }
    
    /// <summary>
    /// Skier profiles get Skier_Skis and no Skateboard; other profiles get Skateboard instead. The
    /// remaining six slots are the same for both.
    /// </summary>
    public override bool IsStoreSkaterItem(SharedGameData.SkinSlot slot)
    {
        if(BaseGame.MySecureProfileData.isSkier)
        {
            return 
                slot == SharedGameData.SkinSlot.Skater ||
                slot == SharedGameData.SkinSlot.Shoes || 
                slot == SharedGameData.SkinSlot.Pants || 
                slot == SharedGameData.SkinSlot.Helmet || 
                slot == SharedGameData.SkinSlot.Sunglasses || 
                slot == SharedGameData.SkinSlot.Skier_Skis ||
                slot == SharedGameData.SkinSlot.Jacket;
        }
        else
        {
            return 
                slot == SharedGameData.SkinSlot.Skateboard || 
                slot == SharedGameData.SkinSlot.Skater || 
                slot == SharedGameData.SkinSlot.Shoes || 
                slot == SharedGameData.SkinSlot.Pants || 
                slot == SharedGameData.SkinSlot.Helmet || 
                slot == SharedGameData.SkinSlot.Sunglasses || 
                slot == SharedGameData.SkinSlot.Jacket;
        }
    }

    public override bool IsStoreItem(SharedGameData.SkinSlot slot)
    {
        // Only trick items of the player's mode count: SkierTrick for skiers, BasicTrick
        // otherwise.
        return
            (BaseGame.MySecureProfileData.isSkier ?
             slot == SharedGameData.SkinSlot.SkierTrick :
             slot == SharedGameData.SkinSlot.BasicTrick);
    }
    
    public void RebuildTrickList()
    {
        AssetManagerRef prefab = listItemPrefabRef;
        if(BaseGame.MySecureProfileData.isSkier) { prefab = listItemSkierPrefabRef; }

        // The list is cleared, then two spacer rows built from the first spacer entry go above
        // every section.
        listItems.Clear();

        ElementStoreSpacersEntries spacerEntry = (ElementStoreSpacersEntries)JsonManager.GetJsonData(typeof(ElementStoreSpacersEntries));
        listItems.AddListElement(PoolJson.SpawnOrStub(
                spacerPrefabRef,
                Vector3.zero,
                Quaternion.identity,
                null,
                spacerEntry.entries[0] 
            ));
        listItems.AddListElement(PoolJson.SpawnOrStub(
                spacerPrefabRef,
                Vector3.zero,
                Quaternion.identity,
                null,
                spacerEntry.entries[0]
            ));

        List<int> filledSlots = new List<int>();
        List<ItemEntry> boughtItems = new List<ItemEntry>();
        List<ItemEntry> unlockedItems = new List<ItemEntry>();
        List<ItemEntry> lockedItems = new List<ItemEntry>();

        // The build type used for filtering is the profile's own, but Amateur when the profile is
        // Sponsored or the profile data is missing.
        SharedGameData.BuildType buildType = SharedGameData.BuildType.Amateur;
        if(BaseGame.instance != null && BaseGame.MySecureProfileData != null &&
            BaseGame.MySecureProfileData.buildType != SharedGameData.BuildType.Sponsored)
        {
            buildType = BaseGame.MySecureProfileData.buildType;
        }

        foreach(KeyValuePair<int, ItemEntry> pair in EquipmentManager.StoreEntries)
        {
            ItemEntry entry = pair.Value;
            if(entry == null) { continue; }
            if(!IsStoreItem(entry.skinSlot)) { continue; }
            // Drops entries whose model type is neither the build type nor Sponsored. Trick
            // entries of the player's own mode pass this check whatever their model type.
            if(entry.modelType != buildType && entry.modelType != SharedGameData.BuildType.Sponsored &&
                !(entry.skinSlot == SharedGameData.SkinSlot.SkierTrick && BaseGame.MySecureProfileData.isSkier ||
                    entry.skinSlot == SharedGameData.SkinSlot.BasicTrick && !BaseGame.MySecureProfileData.isSkier)) { continue; }
            // Keeps only items whose unlock level is less than numLevelsAbove above the current
            // level. Example: numLevelsAbove 3 at level 10 drops levelUnlock 13 (13 - 3 >= 10) but
            // keeps 12, which then lands in the locked list.
            if(entry.levelUnlock - numLevelsAbove >= Game.CurrentLevel) { continue; }
            
            // Each item goes into one list by first match: equipped; owned in the pay vault,
            // looked up by ID as a string; level not reached; otherwise unlocked but not bought.
            if(BaseGame.MySecureProfileData.GetEquippedTricks().Contains(entry.id))
            {
                filledSlots.Add(entry.id);
            }
            else if(BaseGame.MyClient.PayVault.Has(entry.id.ToString()))
            {
                boughtItems.Add(entry);
            }
            else if(Game.CurrentLevel < entry.levelUnlock)
            {
                lockedItems.Add(entry);
            }
            else
            {
                unlockedItems.Add(entry);
            }
        }

        // Header entries 0 to 3 title the equipped, bought, unlocked and locked sections in that
        // order. Each header appears only when its section has items, except the equipped header,
        // which depends on the raw equipped list.
        ElementStoreHeadersEntries headerEntry = (ElementStoreHeadersEntries)JsonManager.GetJsonData(typeof(ElementStoreHeadersEntries));
        
        if(BaseGame.MySecureProfileData.GetEquippedTricks().Count > 0)
        {
            PoolRef entry1 = PoolJson.SpawnOrStub(
                headerPrefabRef,
                Vector3.zero,
                Quaternion.identity,
                null,
                headerEntry.entries[0]
            );
            listItems.AddListElement(entry1);
            ElementStoreHeaders item = entry1.GetPoolObject<ElementStoreHeaders>();
            if(item != null) { item.SetEquipped(); }
        }

        foreach(int id in BaseGame.MySecureProfileData.GetEquippedTricks())
        {
            // Equipped rows follow the equipped order rather than store order, and skip IDs that
            // did not pass the filters above.
            if(!filledSlots.Contains(id)) { continue; }
            ItemEntry entry = JsonManager.GetEntry<ItemEntry>(id);
            
            PoolRef listItemRef = PoolJson.SpawnOrStub(
                    prefab,
                    Vector3.zero,
                    Quaternion.identity,
                    null,
                    entry
                );
            
            listItems.AddListElement(listItemRef);
        }

        if(boughtItems.Count > 0)
        {
            PoolRef entry2 = PoolJson.SpawnOrStub(
                headerPrefabRef,
                Vector3.zero,
                Quaternion.identity,
                null,
                headerEntry.entries[1]
            );
            listItems.AddListElement(entry2);
            ElementStoreHeaders item = entry2.GetPoolObject<ElementStoreHeaders>();
            if(item != null) { item.SetBought(); }
        }

        // The bought, unlocked and locked rows keep the order in which StoreEntries was
        // enumerated.
        foreach(ItemEntry entry in boughtItems)
        {
            PoolRef listItemRef = PoolJson.SpawnOrStub(
                    prefab,
                    Vector3.zero,
                    Quaternion.identity,
                    null,
                    entry
                );

            listItems.AddListElement(listItemRef);
        }

        if(unlockedItems.Count > 0)
        {
            PoolRef entry3 = PoolJson.SpawnOrStub(
                headerPrefabRef,
                Vector3.zero,
                Quaternion.identity,
                null,
                headerEntry.entries[2]
            );
            listItems.AddListElement(entry3);
            ElementStoreHeaders item = entry3.GetPoolObject<ElementStoreHeaders>();
            if(item != null) { item.SetUnlocked(); }
        }

        foreach(ItemEntry entry in unlockedItems)
        {
            PoolRef listItemRef = PoolJson.SpawnOrStub(
                    prefab,
                    Vector3.zero,
                    Quaternion.identity,
                    null,
                    entry
                );

            listItems.AddListElement(listItemRef);
        }

        if(lockedItems.Count > 0)
        {
            PoolRef entry4 = PoolJson.SpawnOrStub(
                headerPrefabRef,
                Vector3.zero,
                Quaternion.identity,
                null,
                headerEntry.entries[3]
            );
            listItems.AddListElement(entry4);
            ElementStoreHeaders item = entry4.GetPoolObject<ElementStoreHeaders>();
            if(item != null) { item.SetLocked(); }
        }

        foreach(ItemEntry entry in lockedItems)
        {
            PoolRef listItemRef = PoolJson.SpawnOrStub(
                    prefab,
                    Vector3.zero,
                    Quaternion.identity,
                    null,
                    entry
                );
            
            listItems.AddListElement(listItemRef);
        }
    }
    
    public override void PoolUpdate()
    {
        base.PoolUpdate();
    }

    void PurchaseClicked(int id)
    {
        ItemEntry entry = JsonManager.GetEntry<ItemEntry>(id);
        if(entry != null)
        {
            // Fills the persistent store popup from the slot's unlock item. Both price buttons
            // call BuySlotClicked with the item id as a string, and the cash button is hidden
            // unless the cash price is above zero.
            PoolRef screen = ScreenStack.SpawnPersistentScreen<ScreenStorePopUp>();
            ScreenStorePopUp storePopposup = screen.gameObject.GetComponent<ScreenStorePopUp>();
            storePopposup.description.SetText(entry.description);
            storePopposup.title.SetText(entry.itemName);
            storePopposup.icePrice.SetUnlocalizedText(entry.PriceCoins.ToString("N0"));

            storePopposup.ice.clickCallback = delegate {
                BuySlotClicked(entry.id.ToString());
            };

            if(entry.PriceGameCash > 0)
            {
                storePopposup.cash.gameObject.SetActive(true);
                storePopposup.cash.clickCallback = delegate {
                    BuySlotClicked(entry.id.ToString());
                };
                storePopposup.cashPrice.SetUnlocalizedText(entry.PriceGameCash.ToString("N0"));
            }
            else
            {
                storePopposup.cash.gameObject.SetActive(false);
            }

            storePopposup.cancel.clickCallback += cancelClicked;
        }
    }

    void cancelClicked() { ScreenStack.DespawnPersistentScreen<ScreenStorePopUp>(); }

    void BuySlotClicked(string id)
    {
        // Closes the popup and shows the connecting indicator before asking the server for the
        // slot increase.
        ScreenStack.DespawnPersistentScreen<ScreenStorePopUp>();
        BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.MainMenu_Connecting);
        EquipmentManager.AttemptSlotIncrease(slotIncreaseSuccess, slotIncreaseFailure, id);
    }

    public override void RebuildListCustom()
    {
        RebuildTrickList();
    }

    void slotIncreaseSuccess(PlayerIOClient.Message message)
    {
        GeneratedPlugin.DebugLog("success!");
        // Reloads the secure profile first, then the pay vault. A profile load error ends the flow
        // after hiding the indicator.
        SecureProfileDataManager.GetSecureProfileData(
            (id, profile) =>
            {
                PayVaultRefresh();
            },
                (error) => { BaseScreenProgressIndicator.Hide(); });
    }


    void PayVaultRefresh()
    {
        BaseGame.MyClient.PayVault.Refresh(
            delegate{
                // Redraws only the slot row, not the item list, once both reloads succeed.
                ScreenPersistent.instance.FillOutProfile();
                BaseScreenProgressIndicator.Hide();
                refreshTrickSlots(); 
            },
            delegate(PlayerIOClient.PlayerIOError error) {
                BaseScreenProgressIndicator.Hide(); 
            }
        );
    }

    void slotIncreaseFailure()
    {
        // A failed slot increase shows the bad-connection dialog.
        Dialog.DoDialog(GlobalDialogData.instance.SyncBadConnectionDialog);
        GeneratedPlugin.DebugLog("failure!");
    }
}
