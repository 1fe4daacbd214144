/*
 * Builds one store tile for an item. On spawn it looks up the item's store entry, fills in its
 * stat boost texts, works out whether the item is bought, equipped or locked, and shows the
 * matching panel and the stripe for the open store screen. The store button opens a persistent
 * pop-up whose price buttons route to buff, ticket, ice or secondary-currency purchases through
 * EquipmentManager or LobbyManager. Requests show a progress indicator, and their success and
 * failure callbacks hide it when the chain ends, usually after refetching the profile, refreshing
 * the PayVault and rebuilding the open store list. OnJsonSpawn subscribes the two tile buttons and
 * OnDespawn removes them again and despawns the pop-up.
 */
using System;
using UnityEngine;
using SharedGameData;
using PlayerIOClient;


[UnityEngine.AddComponentMenu("")]
[JsonDataClass(true, true, true)]
public class ElementStoreClothes : Item
{
	public QUALARAButton button_store;
	public GameObject panelBoughtNotEquipped;
	public QUALARAButton button_equip;
	public GameObject panelEquipped;
	public GameObject panelLocked;
	public GameObject panelUnlockedNotBought;
	public GameObject panelCashAndExp;
	public GameObject panelStats;
	public GameObject redDot;
	public QUALARAText redDotText;
	public QUALARAImage cashPricePanel;
	public QUALARAImage buffsStripe;
	public QUALARAImage clothesStripe;
	public QUALARAImage gearStripe;
	public QUALARAText levelUnlocked;
	public QUALARAText cashBoost;
	public QUALARAText expBoost;
	public QUALARAText accelerationBoost;
	public QUALARAText edgingBoost;
	public QUALARAText reflexesBoost;
	public QUALARAText speedBoost;
	public QUALARAText spinBoost;
	public QUALARAText trickBoost;
	
	internal SharedGameData.ItemState item_state = SharedGameData.ItemState.NONE;
	
	
	/// <summary>
	/// Set in buttonStoreClicked to the pooled pop-up screen that was spawned for this tile.
	/// </summary>
	private PoolRef PopUpRef;
	
	/// <summary>
	/// The button subscriptions here are paired with the removals in OnDespawn. The rest of the
	/// setup runs only when EquipmentManager.StoreEntries has an entry for this item's id. Without
	/// one, the tile keeps the red dot and stat panels hidden and sets no state panel.
	/// </summary>
	public override void OnJsonSpawn()
	{
		base.OnJsonSpawn();
		button_store.clickCallback += buttonStoreClicked;
		button_equip.clickCallback += EquipButtonClicked;
		if (redDot != null)
		{
			redDot.SetActive(false);
		}
		// Both panels start hidden, and a matching stat in the loop below turns them back on. They
		// are hidden only when both references are set.
		if (panelStats != null && panelCashAndExp != null)
		{
			panelStats.SetActive(false);
			panelCashAndExp.SetActive(false);
		}
		if(EquipmentManager.StoreEntries.ContainsKey(data.data.id))
		{
			ItemEntry item = EquipmentManager.StoreEntries[data.data.id];
			// Cash and exp texts are first set to 0, so an item without those stats shows 0
			// percent.
			if(cashBoost != null)
			{
				cashBoost.SetText(GlobalLocalizedStringData.instance.Store_Percent,"0");
			}
			else
			{
				GeneratedPlugin.DebugLogWarning("cash boost is NULL!");
			}
			if(expBoost != null)
			{
				expBoost.SetText(GlobalLocalizedStringData.instance.Store_Percent,"0");
			}
			else
			{
				GeneratedPlugin.DebugLogWarning("exp boost is NULL!");
			}
			// Each stat of the entry turns on its panel and writes its value cast to int with a
			// plus sign in the Store_Percent format. For example, a value of 12.7 becomes +12.
			// Stats not named in the switch are skipped.
			for(int z = 0; z < item.stats.Length; z++)
			{
				switch(item.stats[z].stat)
				{
				case Stat.CASH_MOD:
				{
					panelCashAndExp.SetActive(true);
					if(cashBoost != null)
					{
						cashBoost.SetText(GlobalLocalizedStringData.instance.Store_Percent,("+" + (int)item.stats[z].value).ToString());
					}
					else
					{
						GeneratedPlugin.DebugLogWarning("cash boost is NULL!");
					}
					break;
				}
				case Stat.XP_MOD:
				{
					panelCashAndExp.SetActive(true);
					if(expBoost != null)
					{
						expBoost.SetText(GlobalLocalizedStringData.instance.Store_Percent,("+" + (int)item.stats[z].value).ToString());
					}
					else
					{
						GeneratedPlugin.DebugLogWarning("exp boost is NULL!");
					}
					break;
				}
				case Stat.ACCEL:
				{
					panelStats.SetActive(true);
					if(accelerationBoost != null)
					{
						accelerationBoost.SetText(GlobalLocalizedStringData.instance.Store_Percent,("+" + (int)item.stats[z].value).ToString());
					}
					else
					{
						GeneratedPlugin.DebugLogWarning("exp boost is NULL!");
					}
					break;
				}
				case Stat.EDGING:
				{
					panelStats.SetActive(true);
					if(edgingBoost != null)
					{
						edgingBoost.SetText(GlobalLocalizedStringData.instance.Store_Percent,("+" + (int)item.stats[z].value).ToString());
					}
					else
					{
						GeneratedPlugin.DebugLogWarning("exp boost is NULL!");
					}
					break;
				}
				case Stat.REFLEX:
				{
					panelStats.SetActive(true);
					if(reflexesBoost != null)
					{
						reflexesBoost.SetText(GlobalLocalizedStringData.instance.Store_Percent,("+" + (int)item.stats[z].value).ToString());
					}
					else
					{
						GeneratedPlugin.DebugLogWarning("exp boost is NULL!");
					}
					break;
				}
				case Stat.SPEED:
				{
					panelStats.SetActive(true);
					if(speedBoost != null)
					{
						speedBoost.SetText(GlobalLocalizedStringData.instance.Store_Percent,("+" + (int)item.stats[z].value).ToString());
					}
					else
					{
						GeneratedPlugin.DebugLogWarning("exp boost is NULL!");
					}
					break;
				}
				case Stat.SPIN:
				{
					panelStats.SetActive(true);
					if(spinBoost != null)
					{
						spinBoost.SetText(GlobalLocalizedStringData.instance.Store_Percent,("+" + (int)item.stats[z].value).ToString());
					}
					else
					{
						GeneratedPlugin.DebugLogWarning("exp boost is NULL!");
					}
					break;
				}
				case Stat.TRICK:
				{
					panelStats.SetActive(true);
					if(trickBoost != null)
					{
						trickBoost.SetText(GlobalLocalizedStringData.instance.Store_Percent,("+" + (int)item.stats[z].value).ToString());
					}
					else
					{
						GeneratedPlugin.DebugLogWarning("exp boost is NULL!");
					}
					break;
				}
				}
			}
			// Bought means the player's PayVault holds this id, checked by its string form.
			bool isBought = BaseGame.MyClient.PayVault.Has(data.data.id.ToString());
			// The id equipped in this item's slot. A value of 0 is handled as nothing equipped,
			// and then a default item counts as equipped.
			int equippedItem = BaseGame.MySecureProfileData.GetEquipment(item.skinSlot);
			bool isEquipped = false;
			
			// Locked when the current level is below levelUnlock. For example, level 4 with
			// levelUnlock 5 is locked, but level 5 is not.
			bool isLocked = (Game.CurrentLevel < levelUnlock);
			
			if(equippedItem == 0)
			{
				if (GlobalOptions.instance.defaultItems.Contains(data.data.id))
				{
					isEquipped = true;
				}
				// For buffs, the profile's buff slot list decides in both branches, replacing the
				// default-item or slot check.
				if (skinSlot == SkinSlot.BUFFS)
				{
					isEquipped = BaseGame.MySecureProfileData.buffSlot.Contains(data.data.id);
				}
			}
			else
			{
				isEquipped = (equippedItem == data.data.id);
				if (skinSlot == SkinSlot.BUFFS)
				{
					isEquipped = BaseGame.MySecureProfileData.buffSlot.Contains(data.data.id);
				}
			}
			// Board items are always shown as not bought and not equipped, so they fall through to
			// the locked or unlocked-not-bought panel.
			if (skinSlot == SkinSlot.BOARD)
			{
				isBought = false;
				isEquipped = false;
			}
			
			// Bought is checked before locked, so an owned item below its unlock level still shows
			// as owned. Otherwise the tile is locked, or else buyable.
			if (isBought)
			{
				
				if (redDot != null)
				{
					// The red dot shows the owned count only when the PayVault holds more than one
					// copy; for example, 3 copies show 3.
					if (BaseGame.MyClient.PayVault.Count(data.data.id.ToString()) > 1)
					{
						redDot.SetActive(true);
						redDotText.SetUnlocalizedText(BaseGame.MyClient.PayVault.Count(data.data.id.ToString()).ToString());
					}
				}
				if (isEquipped)
				{
					panelBoughtNotEquipped.SetActive(false);
					panelEquipped.SetActive(true);
					
					panelLocked.SetActive(false);
					panelUnlockedNotBought.SetActive(false);
				}
				else
				{
					panelBoughtNotEquipped.SetActive(true);
					
					panelEquipped.SetActive(false);
					panelLocked.SetActive(false);
					panelUnlockedNotBought.SetActive(false);
				}
			}
			else if (isLocked)
			{
				panelBoughtNotEquipped.SetActive(false);
				panelEquipped.SetActive(false);
				panelLocked.SetActive(true);
				panelUnlockedNotBought.SetActive(false);
				levelUnlocked.SetUnlocalizedText(levelUnlock.ToString());
			}
			else
			{
				panelBoughtNotEquipped.SetActive(false);
				panelEquipped.SetActive(false);
				panelLocked.SetActive(false);
				panelUnlockedNotBought.SetActive(true);
				// The cash price is hidden when PriceGameCash is zero or negative, so an item with
				// no cash price shows only its ice price.
				if (PriceGameCash <= 0)
				{
					cashPricePanel.gameObject.SetActive(false);
				}
				else
				{
					cashPricePanel.gameObject.SetActive(true);
				}
				
			}
			// The stripe follows the exact type of the open store screen. Any other type,
			// including a subclass, leaves the stripes as they were.
			if (ScreenStore.current_store != null)
			{
				if (ScreenStore.current_store.GetType() == typeof(ScreenStoreClothes))
				{
					buffsStripe.gameObject.SetActive(false);
					clothesStripe.gameObject.SetActive(true);
					gearStripe.gameObject.SetActive(false);
				}
				else if (ScreenStore.current_store.GetType() == typeof(ScreenStoreGear))
				{
					buffsStripe.gameObject.SetActive(false);
					clothesStripe.gameObject.SetActive(false);
					gearStripe.gameObject.SetActive(true);
				}
				else if (ScreenStore.current_store.GetType() == typeof(ScreenStoreBuffs))
				{
					buffsStripe.gameObject.SetActive(true);
					clothesStripe.gameObject.SetActive(false);
					gearStripe.gameObject.SetActive(false);
				}
			}
		}

	}
	
	/// <summary>
	/// Unsubscribes the tile buttons added in OnJsonSpawn and despawns the store pop-up screen.
	/// </summary>
	public override void OnDespawn()
	{
		button_store.clickCallback -= buttonStoreClicked;
		button_equip.clickCallback -= EquipButtonClicked;
		ScreenStack.DespawnPersistentScreen<ScreenStorePopUp>();
	}
	
	public override void PoolUpdate()
	{
	}

	
	
	/// <summary>
	/// Ice-currency buff purchase. It passes false as the last argument, where the
	/// secondary-currency variant passes true.
	/// </summary>
	private void BuffPurchaseClicked()
	{
		BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.MainMenu_Connecting);
		GeneratedPlugin.DebugLog("Attempting buff purchase");
		EquipmentManager.AttemptBuffPurchase(BuffPurchaseSuccess, BuffPurchaseFailure, data.data.id.ToString(),false);
	}
	
	private void BuffPurchaseSecondaryClicked()
	{
		GeneratedPlugin.DebugLog("Attempting buff purchase with secondary currency");
		EquipmentManager.AttemptBuffPurchase(BuffPurchaseSuccess, BuffPurchaseFailure, data.data.id.ToString(),true);
	}
	
	/// <summary>
	/// The reply message is not read. The profile is fetched again: on success the PayVault refresh
	/// hides the indicator, and on failure it is hidden at once.
	/// </summary>
	private void BuffPurchaseSuccess(Message message)
	{
		SecureProfileDataManager.GetSecureProfileData(delegate(string id, SharedGameData.SecureProfileData profile){
			PayVaultRefresh();
		},delegate(string error){
			BaseScreenProgressIndicator.Hide();
		});
	}
	
	private void BuffPurchaseFailure()
	{
		Dialog.DoDialog(GlobalDialogData.instance.SyncBadConnectionDialog);
		BaseScreenProgressIndicator.Hide();
	}
	
	private void EquipButtonClicked()
	{
		BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.MainMenu_Connecting);
		EquipmentManager.AttemptEquip(EquipSuccess, EquipFailure, data.data.id.ToString());
	}
	
	
	/// <summary>
	/// Runs after an equip and after ice or secondary-currency purchases. It equips the item on the
	/// store skater, writes the id into the profile slot, reapplies equipment from the profile,
	/// then refetches the profile and PayVault. The first string of the reply is only logged.
	/// </summary>
	private void EquipSuccess(Message message)
	{
		string responseString = message.GetString(0);
		GeneratedPlugin.DebugLog("EquipSuccess: " + responseString);
		ItemEntry item = JsonManager.GetEntry<ItemEntry>(data.data.id);
		StoreSkater.instance.EquipItem(item);
		GeneratedPlugin.DebugLog("Equipped item " + item.itemName);
		BaseGame.MySecureProfileData.SetEquipment(item.skinSlot, data.data.id);
		EquipmentManager.SetEquipmentFromProfileData();
		SecureProfileDataManager.GetSecureProfileData(delegate(string id, SharedGameData.SecureProfileData profile){
			PayVaultRefresh();
		},delegate(string error){
			BaseScreenProgressIndicator.Hide();
		});
		
	}
	
	private void EquipFailure()
	{
		Dialog.DoDialog(GlobalDialogData.instance.SyncBadConnectionDialog);
		GeneratedPlugin.DebugLog("EquipFailure");
		BaseScreenProgressIndicator.Hide();
	}
	
	
	/// <summary>
	/// The no-cash screen opens only when both prices exceed the player's balances. For example,
	/// with 100 coins and 50 cash, an item costing 200 coins and 20 cash still opens the pop-up.
	/// There the ice price shows Insufficient_Funds and only the cash button gets a handler.
	/// </summary>
	private void buttonStoreClicked()
	{
		if (PriceCoins > BaseGame.MyCoins && PriceGameCash > BaseGame.MySecureProfileData.cash)
		{
			ScreenStack.ChangeScreen<ScreenNoCash>(true,true);
		}
		else
		{
			PopUpRef = ScreenStack.SpawnPersistentScreen<ScreenStorePopUp>();
			ScreenStorePopUp screen = PopUpRef.gameObject.GetComponent<ScreenStorePopUp>();
			screen.description.SetText(description);
			screen.title.SetText(itemName);
			
			// N0 formats with group separators and no decimals; 1500 shows as 1,500 in an English
			// culture.
			screen.cashPrice.SetUnlocalizedText(PriceGameCash.ToString("N0"));
			screen.icePrice.SetUnlocalizedText(PriceCoins.ToString("N0"));
			if (PriceGameCash <= 0)
			{
				screen.cash.gameObject.SetActive(false);
				screen.cashPrice.gameObject.SetActive(false);
			}
			else
			{
				screen.cash.gameObject.SetActive(true);
				screen.cashPrice.gameObject.SetActive(true);
			}
			// A price button gets a click handler only when the player can pay that price.
			// Otherwise its price text is replaced by Insufficient_Funds.
			if (PriceCoins > BaseGame.MyCoins)
			{
				screen.icePrice.SetText(GlobalLocalizedStringData.instance.Insufficient_Funds);
			}
			else
			{
				// Buff items send the ice button to BuffPurchaseClicked, which also shows the
				// progress indicator; other items go to BuyButtonIceClicked.
				if (skinSlot == SkinSlot.BUFFS)
				{
					screen.ice.clickCallback += BuffPurchaseClicked;
				}
				else
				{
					screen.ice.clickCallback += BuyButtonIceClicked;
				}
			}
			
			if (PriceGameCash > BaseGame.MySecureProfileData.cash)
			{
				screen.cashPrice.SetText(GlobalLocalizedStringData.instance.Insufficient_Funds);
			}
			else
			{
				screen.cash.clickCallback += BuyButtonCashClicked;
			}
			
			screen.element = this;
			
			screen.cancel.clickCallback += cancelClicked;

		}
	}
	
	private void cancelClicked()
	{
		ScreenStack.DespawnPersistentScreen<ScreenStorePopUp>();
	}
	
	/// <summary>
	/// Routes by slot. Buffs go to AttemptBuffPurchase with ice, XTRAS go to an
	/// AttemptTicketPurchase lobby message, and all other slots go to AttemptIcePurchase, whose
	/// reply goes through EquipSuccess.
	/// </summary>
	public void BuyButtonIceClicked()
	{
		BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.MainMenu_Connecting);
		if (skinSlot == SkinSlot.BUFFS)
		{
			EquipmentManager.AttemptBuffPurchase(BuffPurchaseSuccess, BuffPurchaseFailure, data.data.id.ToString(),false);
		}
		else if (skinSlot == SkinSlot.XTRAS)
		{
			LobbyManager.Send(TicketsBought, TicketsPurchaseFailed, "AttemptTicketPurchase", data.data.id.ToString());
		}
		else
		{
			EquipmentManager.AttemptIcePurchase(EquipSuccess, EquipFailure, data.data.id.ToString());
		}
	}
	
	/// <summary>
	/// When hasEquippableItem is set, the item is equipped through BaseGame and the inventory is
	/// refreshed, with no server request and no progress indicator. Otherwise it routes by slot
	/// like BuyButtonIceClicked, but with secondary currency.
	/// </summary>
	private void BuyButtonCashClicked()
	{
		if (hasEquippableItem)
		{
			BaseGame.EquipItem(id);
			InventoryManager.Refresh();
			return;
		}
		BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.MainMenu_Connecting);
		if (skinSlot == SkinSlot.BUFFS)
		{
			EquipmentManager.AttemptBuffPurchase(BuffPurchaseSuccess, BuffPurchaseFailure, data.data.id.ToString(),true);
		}
		else if (skinSlot == SkinSlot.XTRAS)
		{
			LobbyManager.Send(TicketsBought, TicketsPurchaseFailed, "AttemptTicketPurchase", data.data.id.ToString());
		}
		else
		{
			EquipmentManager.AttemptSecondaryCurrencyPurchase(EquipSuccess, EquipFailure, data.data.id.ToString());
		}
		
		
	}
	
	private void BuyTicketsClicked()
	{
		BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.MainMenu_Connecting);
		LobbyManager.Send(TicketsBought, TicketsPurchaseFailed, "AttemptTicketPurchase", data.data.id.ToString());
	}
	
	/// <summary>
	/// Adds the entry's numTicketsAwarded to the local profile's purchasedTickets and redraws the
	/// profile. This path does not refresh the PayVault.
	/// </summary>
	private void TicketsBought(Message message)
	{
		string responseString = message.GetString(0);
		GeneratedPlugin.DebugLog("TicketsBought: " + responseString);
		ItemEntry item = JsonManager.GetEntry<ItemEntry>(data.data.id);
		BaseGame.MySecureProfileData.purchasedTickets += item.numTicketsAwarded;
		ScreenPersistent.instance.FillOutProfile();
		BaseScreenProgressIndicator.Hide();
	}
	
	private void TicketsPurchaseFailed()
	{
		Dialog.DoDialog(GlobalDialogData.instance.SyncBadConnectionDialog);
		BaseScreenProgressIndicator.Hide();
	}
	

	
	/// <summary>
	/// Final step of the purchase and equip success chains. On success it redraws the profile,
	/// hides the indicator and rebuilds the open store list. On error it only hides the indicator.
	/// </summary>
	private void PayVaultRefresh()
	{
		BaseGame.MyClient.PayVault.Refresh(delegate{
			ScreenPersistent.instance.FillOutProfile();
			BaseScreenProgressIndicator.Hide();
			if (ScreenStore.current_store != null)
			{
				ScreenStore.current_store.RebuildList();
			}
		}, delegate(PlayerIOError error){
			BaseScreenProgressIndicator.Hide();
		});
	}
}
