/*
 * Fills a profile popup with the player's six stat bars and three buff slots from the secure
 * profile data, and lets the player buy the next buff slot. RefreshProfile draws everything; it
 * runs on spawn and again after a successful purchase. A purchase starts in PurchaseSlotClicked,
 * which fills the shared store popup. BuySlotClicked then asks the server for a slot increase, and
 * on success the secure profile and then the pay vault are reloaded before the view is redrawn.
 * The progress indicator shown when the request starts is hidden on every failure and on the final
 * success step.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("")]
public class ScreenStoreProfilePopup : PoolScreen
{
    public QUALARAText statAcceleration;
    public QUALARAText statEdging;
    public QUALARAText statSpeed;
    public QUALARAText statSpin;
    public QUALARAText statReflexes;
    public QUALARAText statTricks;
    
    internal Vector3 screenOffset;
    
    /// <summary>
    /// Empty track bar. Its width is the full scale for a stat, and its left edge is where each
    /// stat bar and bonus bar starts.
    /// </summary>
    public QUALARAImage statBarEmpty;
    
    public QUALARAImage statBarAcceleration;
    public QUALARAImage statBarAccelerationBonus;

    public QUALARAImage statBarEdging;
    public QUALARAImage statBarEdgingBonus;

    public QUALARAImage statBarSpeed;
    public QUALARAImage statBarSpeedBonus;

    public QUALARAImage statBarSpin;
    public QUALARAImage statBarSpinBonus;

    public QUALARAImage statBarReflexes;
    public QUALARAImage statBarReflexesBonus;

    public QUALARAImage statBarTricks;
    public QUALARAImage statBarTricksBonus;

    /// <summary>
    /// The buff slot arrays run in parallel and are indexed by slot, 0 to 2. RefreshProfile reads
    /// up to three entries of each, so each array needs at least three.
    /// </summary>
    public QUALARAImage[] buffSlotEmpty;
    public QUALARAImage[] buffSlotFilled;
    public QUALARAImage[] buffSlotLocked;
    public QUALARAImage[] buffSlotLockedStars;
    public QUALARAImage[] buffSlotImages;
    public QUALARAImage[] buffSlotCashImages;
    public QUALARAImage[] buffSlotXPImages;
    public QUALARAButton[] buffPurchaseButtons;

    public QUALARAButton buffPopUp;
    public QUALARAButton statPopUp;

    /// <summary>
    /// Unlock items for buff slots 1 and 2, stored at slot minus one because slot 0 never reaches
    /// the locked branch. An item's levelUnlock decides whether its slot can be bought, and its id
    /// is what gets purchased.
    /// </summary>
    [RequireType(typeof(ItemEntry))]
    public ManagedEntryRef[] buffSlotItems;

    public ScreenStoreProfilePopup()
    {
        depth = new Depth(Depth.DepthEnum.ScreenDepth);
    }

    public static new ScreenProfile instance
    {
        get
        {
            return Singleton<ScreenProfile>.instance;
        }
    }
    
    public override void OnScreenSpawn()
    {
        RefreshProfile();

        // The help buttons are hooked after drawing. OnDespawn removes the same handlers, so a
        // screen spawned again does not run each handler twice.
        buffPopUp.clickCallback += buffPopUpClicked;
        statPopUp.clickCallback += statPopUpClicked;
    }

    public override void OnDespawn()
    {
        buffPopUp.clickCallback -= buffPopUpClicked;
        statPopUp.clickCallback -= statPopUpClicked;
    }

    public void RefreshProfile()
    {
        // STATS //
        if(BaseGame.instance == null || BaseGame.GameSettings == null || BaseGame.MySecureProfileData == null)
        {
            // Nothing is reset when game, settings or profile data is missing, so whatever was
            // drawn before stays on screen.
            return;
        }

        SetStatBar(statAcceleration, statBarAcceleration, statBarAccelerationBonus, SharedGameData.Stat.Accel);
        SetStatBar(statEdging, statBarEdging, statBarEdgingBonus, SharedGameData.Stat.Edge);
        SetStatBar(statSpeed, statBarSpeed, statBarSpeedBonus, SharedGameData.Stat.Speed);
        SetStatBar(statSpin, statBarSpin, statBarSpinBonus, SharedGameData.Stat.Spin);
        SetStatBar(statReflexes, statBarReflexes, statBarReflexesBonus, SharedGameData.Stat.Reflex);
        SetStatBar(statTricks, statBarTricks, statBarTricksBonus, SharedGameData.Stat.Tricks);

        // BUFFS //
        for(int i = 0; i < 3; i++)
        {
            // Every element of all three slots is hidden first, so each branch below only turns on
            // what its state needs. A slot whose saved ID is 0, or whose ID has no item entry,
            // stays fully hidden.
            buffSlotEmpty[i].gameObject.SetActive(false);
            buffSlotFilled[i].gameObject.SetActive(false);
            buffSlotLocked[i].gameObject.SetActive(false);
            buffSlotImages[i].gameObject.SetActive(false);
            buffSlotCashImages[i].gameObject.SetActive(false);
            buffSlotXPImages[i].gameObject.SetActive(false);
            buffPurchaseButtons[i].gameObject.SetActive(false);
        }

        // The saved buff IDs, in slot order. The list can be shorter than the number of unlocked
        // slots.
        List<int> buffSlot = BaseGame.MySecureProfileData.buffSlot;
        bool hasPurchaseButton = false;
        for(int i = 0; i < 3; i++)
        {
            // Slot 0 counts as unlocked even when numBuffSlots is 0; slots 1 and 2 need
            // numBuffSlots above their index. Example: numBuffSlots 2 opens slots 0 and 1 and
            // sends slot 2 to the locked branch.
            if(i == 0 || i < BaseGame.MySecureProfileData.numBuffSlots)
            {
                if(i < buffSlot.Count)
                {
                    int buffID = buffSlot[i];
                    if(buffID != 0)
                    {
                        ItemEntry buffEntry = JsonManager.GetEntry<ItemEntry>(buffID);
                        if(buffEntry != null)
                        {
                            buffSlotEmpty[i].gameObject.SetActive(false);
                            // The item's first stat picks the icon. Score shows the XP icon, Cash
                            // shows the cash icon, and any other stat or a null stats list shows
                            // the generic buff image.
                            if(buffEntry.stats != null && buffEntry.stats[0].stat == SharedGameData.Stat.Score)
                            {
                                buffSlotImages[i].gameObject.SetActive(false);
                                buffSlotCashImages[i].gameObject.SetActive(false);
                                buffSlotXPImages[i].gameObject.SetActive(true);
                            }
                            else if(buffEntry.stats != null && buffEntry.stats[0].stat == SharedGameData.Stat.Cash)
                            {
                                buffSlotImages[i].gameObject.SetActive(false);
                                buffSlotCashImages[i].gameObject.SetActive(true);
                                buffSlotXPImages[i].gameObject.SetActive(false);
                            }
                            else
                            {
                                buffSlotImages[i].gameObject.SetActive(true);
                                buffSlotCashImages[i].gameObject.SetActive(false);
                                buffSlotXPImages[i].gameObject.SetActive(false);
                            }
                            buffSlotFilled[i].gameObject.SetActive(true);
                            buffSlotLocked[i].gameObject.SetActive(false);
                            buffPurchaseButtons[i].gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    // An unlocked slot past the end of the saved list is shown as empty. Example:
                    // numBuffSlots 2 and a one-entry buffSlot list leave slot 1 empty.
                    buffSlotEmpty[i].gameObject.SetActive(true);
                    buffSlotFilled[i].gameObject.SetActive(false);
                    buffSlotLocked[i].gameObject.SetActive(false);
                    buffSlotImages[i].gameObject.SetActive(false);
                    buffPurchaseButtons[i].gameObject.SetActive(false);
                }
            }
            else
            {
                // Empty locked or locked slot
                bool havePrevUnlock = false;
                // A locked slot becomes buyable once the current level reaches its unlock item's
                // levelUnlock.
                ItemEntry unlockEntry = JsonManager.GetEntry<ItemEntry>(buffSlotItems[i - 1].id);
                if(unlockEntry != null && Game.CurrentLevel >= unlockEntry.levelUnlock) { havePrevUnlock = true; }
                
                // hasPurchaseButton lets only the lowest buyable locked slot offer a purchase
                // button. A later buyable slot shows a lock with no level text. A slot whose level
                // is not reached shows a lock with its unlock level and stars. Example:
                // numBuffSlots 1 with both unlock levels reached gives a button on slot 1 and a
                // blank lock on slot 2.
                if(havePrevUnlock && !hasPurchaseButton)
                {
                    hasPurchaseButton = true;
                    buffPurchaseButtons[i].gameObject.SetActive(true);
                    // Assigned with = rather than +=, so each refresh replaces the handler instead
                    // of stacking another purchase call.
                    buffPurchaseButtons[i].clickCallback = delegate {
                        PurchaseSlotClicked(unlockEntry.id);
                    };
                }
                else if(havePrevUnlock)
                {
                    buffSlotLocked[i].gameObject.SetActive(true);
                    QUALARAText clText = buffSlotLocked[i].gameObject.GetComponentInChildren<QUALARAText>();
                    if(clText != null)
                    {
                        clText.SetUnlocalizedText(string.Empty);
                    }
                    buffSlotLockedStars[i].gameObject.SetActive(false);
                    buffSlotEmpty[i].gameObject.SetActive(false);
                    buffSlotFilled[i].gameObject.SetActive(false);
                    buffSlotImages[i].gameObject.SetActive(false);
                    buffSlotCashImages[i].gameObject.SetActive(false);
                    buffSlotXPImages[i].gameObject.SetActive(false);
                    buffPurchaseButtons[i].gameObject.SetActive(false);
                }
                else
                {
                    buffSlotLocked[i].gameObject.SetActive(true);
                    QUALARAText clText = buffSlotLocked[i].gameObject.GetComponentInChildren<QUALARAText>();
                    if(clText != null)
                    {
                        clText.SetUnlocalizedText(unlockEntry.levelUnlock.ToString());
                    }
                    buffSlotLockedStars[i].gameObject.SetActive(true);
                    buffSlotEmpty[i].gameObject.SetActive(false);
                    buffSlotFilled[i].gameObject.SetActive(false);
                    buffSlotImages[i].gameObject.SetActive(false);
                    buffSlotCashImages[i].gameObject.SetActive(false);
                    buffSlotXPImages[i].gameObject.SetActive(false);
                    buffPurchaseButtons[i].gameObject.SetActive(false);
                }
            }
        }
    }
    
    
    /// <summary>
    /// Sizes and places one stat row. The number shows the capped native value cut to an int. The
    /// main bar is the track width times that value, and the bonus bar is the track width times the
    /// capped sum.
    /// </summary>
    private void SetStatBar(
        QUALARAText text,
        QUALARAImage bar,
        QUALARAImage BonusBar,
        SharedGameData.Stat stat)
    {
        float val = Game.MyStats.GetCappedNative(stat);
        float valSum = Game.MyStats.GetCappedSum(stat);

        text.SetUnlocalizedText((int)val + "");
        bar.SetWidth(statBarEmpty.width * val);

        // Reads bar.width after SetWidth and puts the centre half that width right of the track's
        // left edge, so the bar starts at that edge. Example: a track centred at x 0 with width
        // 200 and a bar 100 wide give a centre of -100 + 50 = -50.
        float barXPos = statBarEmpty.transform.position.x - (statBarEmpty.width / 2f) + bar.width / 2;
        bar.transform.position = new Vector3(barXPos, bar.transform.position.y, bar.transform.position.z);

        BonusBar.SetWidth(statBarEmpty.width * valSum);

        // The bonus bar is left-aligned to the same track edge in the same way, using its own new
        // width.
        barXPos = statBarEmpty.transform.position.x - (statBarEmpty.width / 2f) + BonusBar.width / 2;
        BonusBar.transform.position = new Vector3(barXPos, BonusBar.transform.position.y, BonusBar.transform.position.z);
    }

    void buffPopUpClicked() { ScreenStack.ChangeScreen<ScreenBuffHelp>(true, true); }
    void statPopUpClicked() { ScreenStack.ChangeScreen<ScreenStatHelp>(true, true); }

    void PurchaseSlotClicked(int id)
    {
        ItemEntry entry = JsonManager.GetEntry<ItemEntry>(id);
        if(entry != null)
        {
            // Reuses the persistent store popup and fills it from the unlock item. The coin and
            // cash buttons both call BuySlotClicked with the item id as a string. The cash button
            // is hidden unless the cash price is above zero.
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
        // Closes the popup and shows the connecting indicator before the request;
        // slotIncreaseSuccess or slotIncreaseFailure resolves it later.
        ScreenStack.DespawnPersistentScreen<ScreenStorePopUp>();
        BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.MainMenu_Connecting);
        EquipmentManager.AttemptSlotIncrease(slotIncreaseSuccess, slotIncreaseFailure, id);
    }

    void slotIncreaseSuccess(PlayerIOClient.Message message)
    {
        GeneratedPlugin.DebugLog("success!");
        // Reloads the secure profile before the pay vault and the view are refreshed. A profile
        // load error ends the flow after hiding the indicator.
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
                // On success, the persistent profile display is refilled, the indicator is hidden
                // and this popup is redrawn. On error, only the indicator is hidden.
                ScreenPersistent.instance.FillOutProfile();
                BaseScreenProgressIndicator.Hide();
                RefreshProfile();
            }, 
            delegate(PlayerIOClient.PlayerIOError error) {
                BaseScreenProgressIndicator.Hide();
            }
        );
    }

    void slotIncreaseFailure()
    {
        BaseScreenProgressIndicator.Hide();
        GeneratedPlugin.DebugLog("failure!");
    }
}
