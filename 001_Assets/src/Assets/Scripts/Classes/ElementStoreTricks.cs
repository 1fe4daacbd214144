/*
 * A store list entry for one trick item. On spawn it wires its buttons, shows one of four state
 * panels, picks an icon and shows or hides the cash price. Equipped state comes from the profile's
 * equipped tricks, or from the default items when none are equipped; ownership comes from the
 * PayVault, and the lock from the current level. The store button opens a purchase popup whose ice
 * and cash buttons, like the equip button, go through EquipmentManager. On success the profile and
 * equipment are updated, the profile and then the PayVault are refreshed, and the trick screen is
 * rebuilt before the progress indicator is hidden.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
 
//-------------------------------------------------------------------------------------------------
// ElementStoreTricks:  Element in the store screen list for tricks - tied to the store storetricks.prefab
//-------------------------------------------------------------------------------------------------
[AddComponentMenu("")]
[JsonDataClass(true,true,true)]
public class ElementStoreTricks : Item
{
    public QUALARAButton     button_equip;
    public QUALARAImage boarder_icon;
    public QUALARAImage skier_icon;
    public QUALARAText levelUnlockedText;
    public QUALARAButton     button_store;
    public QUALARAImage     button_buy_cash;
    public GameObject panelBoughtNotEquipped;
    public GameObject panelEquipped;
    public GameObject panelLocked;
    public GameObject panelUnlockedNotBought;
    public QUALARAText text_trickDescription;

    /// <summary>
    /// Pool reference of the popup spawned in buttonStoreClicked, used there only to reach its
    /// ScreenStorePopUp component.
    /// </summary>
    PoolRef PopUpRef;

    public override void OnJsonSpawn()
    {
        base.OnJsonSpawn();
        // Handlers are added on every spawn, so OnDespawn must remove them or a reused pooled
        // element would fire each handler more than once.
        button_store.clickCallback += buttonStoreClicked;
        button_equip.clickCallback += EquipButtonClicked;

        levelUnlockedText.SetUnlocalizedText(levelUnlock.ToString());

        // Ownership is looked up in the PayVault by the item id as a string.
        bool hasItem = BaseGame.MyClient.PayVault.Has(data.data.id.ToString());
        List<int> myTricks = BaseGame.MySecureProfileData.GetEquippedTricks();
        bool hasItemEquipped = false;
        bool isLocked = Game.CurrentLevel < levelUnlock;

        // With no equipped tricks, default items count as equipped, so a default trick shows the
        // equipped panel on a fresh profile.
        if (myTricks.Count == 0)
        {
            if(GlobalOptions.instance.defaultItems.Contains(data.data.id))
            {
                hasItemEquipped = true;
            }
        }
        else
        {
            hasItemEquipped = myTricks.Contains(data.data.id);
        }

        // Select which panel to show. 
        if (hasItemEquipped)
        {
            // The branches set precedence: equipped, then owned, then locked, then buyable. An
            // owned item below its unlock level still shows the owned panel.
            panelBoughtNotEquipped.SetActive(false);
            panelEquipped.SetActive(true);
            panelLocked.SetActive(false);
            panelUnlockedNotBought.SetActive(false);
        }
        else if (hasItem && !hasItemEquipped)
        {
            panelBoughtNotEquipped.SetActive(true);
            panelEquipped.SetActive(false);
            panelLocked.SetActive(false);
            panelUnlockedNotBought.SetActive(false);
        }
        else if (isLocked)
        {
            panelBoughtNotEquipped.SetActive(false);
            panelEquipped.SetActive(false);
            panelLocked.SetActive(true);
            panelUnlockedNotBought.SetActive(false);
        }
        else
        {
            panelBoughtNotEquipped.SetActive(false);
            panelEquipped.SetActive(false);
            panelLocked.SetActive(false);
            panelUnlockedNotBought.SetActive(true);
        }

        // Trick-slot items show the skier icon, and every other slot shows the boarder icon.
        if (skinSlot == SharedGameData.SkinSlot.Trick)
        {
            this.boarder_icon.gameObject.SetActive(false);
            this.skier_icon.gameObject.SetActive(true);
            
        }
        else
        {
            this.boarder_icon.gameObject.SetActive(true);
            this.skier_icon.gameObject.SetActive(false);
        }

        // A cash price of zero or less hides the cash buy image.
        if (this.PriceGameCash > 0)
        {

           this.text_price_cash.SetUnlocalizedText(this.PriceGameCash.ToString());
            button_buy_cash.gameObject.SetActive(true);

        }
        else
        {

            this.button_buy_cash.gameObject.SetActive(false);
        }
    }

    public override void OnDespawn()
    {
        button_store.clickCallback -= buttonStoreClicked;
        button_equip.clickCallback -= EquipButtonClicked;
        // Despawning the element also closes any store popup it opened.
        ScreenStack.DespawnPersistentScreen<ScreenStorePopUp>();
    }

    public override void PoolUpdate()
    {

    }

    void EquipButtonClicked()
    {
        // The indicator is hidden on failure, or at the end of the refresh chain that starts in
        // EquipSuccess.
        BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.MainMenu_Connecting);

        EquipmentManager.AttemptEquip(EquipSuccess, EquipFailure, data.data.id.ToString());
    }

    void EquipSuccess(PlayerIOClient.Message message)
    {
        // The id in the server message is only logged; the profile is updated with this element's
        // own id.
        string equippedId = message.GetString(0U);
        GeneratedPlugin.DebugLog("EquipSuccess: " + equippedId);

        ItemEntry item = JsonManager.GetEntry<ItemEntry>(data.data.id);
        GeneratedPlugin.DebugLog("Equipped item " + item.itemName);
        BaseGame.MySecureProfileData.SetEquipment(item.skinSlot, data.data.id);
        // update everything
        EquipmentManager.SetEquipmentFromProfileData();
        // On success the indicator stays up until PayVaultRefresh finishes; on error it is hidden
        // here.
        SecureProfileDataManager.GetSecureProfileData((id, profile) => { PayVaultRefresh();  }, (error) => { BaseScreenProgressIndicator.Hide();    });

    }

    void EquipFailure()
    {
        GeneratedPlugin.DebugLog("EquipFailure");
        Dialog.DoDialog(GlobalDialogData.instance.SyncBadConnectionDialog, null, null);
        BaseScreenProgressIndicator.Hide();
    }

    void buttonStoreClicked()
    {
        // The no-cash screen opens only when both prices exceed the player's balances. With a coin
        // price of 100, 50 coins, a cash price of 0 and 0 cash, 0 > 0 is false, so the popup
        // opens.
        if(PriceCoins>BaseGame.MyCoins && PriceGameCash>BaseGame.MySecureProfileData.cash){
            
            ScreenStack.ChangeScreen<ScreenNoCash>(true, true);

        }else{
        
            PopUpRef = ScreenStack.SpawnPersistentScreen<ScreenStorePopUp>();
            ScreenStorePopUp popup = PopUpRef.gameObject.GetComponent<ScreenStorePopUp>();
            popup.description.SetText(description);
            popup.title.SetText(itemName);
            popup.cashPrice.SetUnlocalizedText(PriceGameCash.ToString("N0"));
            popup.icePrice.SetUnlocalizedText(PriceCoins.ToString("N0"));
            
            if(PriceGameCash <= 0)
            {
            
                popup.cash.gameObject.SetActive(false);
                popup.cashPrice.gameObject.SetActive(false);
            
            }else{
            
                popup.cash.gameObject.SetActive(true);
                popup.cashPrice.gameObject.SetActive(true);
            
            }
        
        
            // An unaffordable currency gets the insufficient-funds text and no click handler, so
            // its button does nothing.
            if(this.PriceCoins > BaseGame.MyCoins)
            {
                popup.icePrice.SetText(GlobalLocalizedStringData.instance.Insufficient_Funds);
            }else{
                popup.ice.clickCallback += BuyButtonIceClicked;
            }
            if(this.PriceGameCash>BaseGame.MySecureProfileData.cash)
            {
                popup.cashPrice.SetText(GlobalLocalizedStringData.instance.Insufficient_Funds);
            }else{
                popup.cash.clickCallback += BuyButtonCashClicked;
            }
            popup.cancel.clickCallback += cancelClicked;
        }
    }

    
    void cancelClicked()
    {
        ScreenStack.DespawnPersistentScreen<ScreenStorePopUp>();
    }

    public void BuyButtonIceClicked()
    {
        BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.MainMenu_Connecting);
        // Ice purchases reuse the equip success and failure handlers, so a purchase runs the same
        // profile update and refresh chain.
        EquipmentManager.AttemptIcePurchase(EquipSuccess, EquipFailure, data.data.id.ToString());
    }

    void BuyButtonCashClicked()
    {
        // An equippable item is equipped locally and the inventory is refreshed without the
        // progress indicator; otherwise a server purchase in the secondary currency is attempted.
        if(this.hasEquippableItem)
        {
            BaseGame.EquipItem(this.id);
            InventoryManager.Refresh();
        }else
        {
            BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.MainMenu_Connecting);
            EquipmentManager.AttemptSecondaryCurrencyPurchase(EquipSuccess, EquipFailure, data.data.id.ToString());
        }

    }

     void PayVaultRefresh() {
	    // On success the trick list and the equipped slots are rebuilt before the indicator is
	    // hidden; on failure the indicator is only hidden.
	    BaseGame.MyClient.PayVault.Refresh(() => { 
            // update the list on the equipped screen
            ScreenStoreTricks.instance.RebuildTrickList();
            ScreenStoreTricks.instance.refreshTrickSlots(); // update the ones that are equipped on the store screen
            BaseScreenProgressIndicator.Hide();

        }, (PlayerIOClient.PlayerIOError error)=>{ 
        BaseScreenProgressIndicator.Hide();
        });
    }
}
