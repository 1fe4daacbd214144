/*
 * A shop item component that fills its UI from JSON data on spawn and handles the buy button.
 * OnJsonSpawn sets the name, icon, price and description texts. It also records whether the
 * PayVault already holds the item. BuyButtonClicked uses that flag to either equip the item and
 * refresh the inventory, or start a purchase.
 */
using UnityEngine;

[AddComponentMenu("")]
[JsonDataClass(true, true, true)]
public class Item : BaseItem
{
	[JsonDataField(true)]
	[HideInInspector]
	public SharedGameData.StatBoost[] stats;
	private string itemKey;
	protected bool hasEquippableItem;
	[HideInInspector]
	[RequireType(typeof(ElementTrickEntry))]
	[JsonDataField(true)]
	public ManagedEntryRef trick;
	[JsonDataField(true)]
	[HideInInspector]
	public SharedGameData.SkinSlot skinSlot;
	[RequireType(typeof(EquippableSkinEntry))]
	[JsonDataField(true)]
	[HideInInspector]
	public ManagedEntryRef skin;
	[JsonDataField("1", true)]
	[HideInInspector]
	public int levelUnlock;
	[JsonDataField(true)]
	[HideInInspector]
	public SharedGameData.BuildType modelType;
	[JsonDataField(true)]
	[HideInInspector]
	public SharedGameData.DefaultItemType defaultItemType;
	[JsonDataField("0", true)]
	[HideInInspector]
	public int PriceGameCash;
	[JsonDataField("0", true)]
	[HideInInspector]
	public int numTicketsAwarded;
	public QUALARAText text_description;
	public QUALARAText text_price_cash;
	public override void OnJsonSpawn()
	{
		if (text_itemID != null)
		{
			text_itemID.SetText(itemName);
		}
		if (image_icon != null)
		{
			image_icon.SetImageTexture(AssetManager.GetAsset<QUALARATextureAsset>(icon, true));
		}
		if (text_price != null)
		{
			// Coins take precedence over USD. PriceUSD is divided by 100, so 199 shows as $1.99.
			// With neither set, an error is logged and the price text is left as it was.
			if (PriceCoins > 0)
			{
				text_price.SetUnlocalizedText(PriceCoins.ToString("N0"), false);
			}
			else if (PriceUSD > 0)
			{
				text_price.SetUnlocalizedText("$" + ((float)PriceUSD / 100f).ToString(), false);
			}
			else
			{
				GeneratedPlugin.DebugLogError("Item: " + itemName + " has no PriceCoins or PriceUSD assigned. Item needs at least one of these to be valid.");
			}
		}
		if (text_price_cash != null && PriceGameCash > 0)
		{
			text_price_cash.SetUnlocalizedText(PriceGameCash.ToString("N0"), false);
		}
		if (text_description != null)
		{
			text_description.SetText(description);
		}
		// The PayVault lookup uses the id's string form, and only items whose slot id is above
		// zero can count as owned.
		itemKey = id.ToString();
		if (slot.id > 0 && BaseGame.MyClient.PayVault.Has(itemKey))
		{
			hasEquippableItem = true;
		}
	}

	public override void OnDespawn()
	{
		if (button_buy != null)
		{
			button_buy.clickCallback -= BuyButtonClicked;
		}
	}

	public void BuyButtonClicked()
	{
		if (hasEquippableItem)
		{
			BaseGame.EquipItem(id);
			InventoryManager.Refresh();
		}
		else if (numTicketsAwarded == 0 && skinSlot != SharedGameData.SkinSlot.Ticket)
		{
			InventoryManager.Buy(data.data as ItemEntry);
		}
	}
}
