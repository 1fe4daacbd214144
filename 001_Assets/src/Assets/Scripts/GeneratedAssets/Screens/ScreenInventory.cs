/*
 * Lists the player's vault items when the screen spawns. OnScreenSpawn hooks the back button and
 * the two InventoryManager refresh events, shows a progress indicator and asks for a refresh. On
 * success, each vault item becomes an ItemEntry whose prefab is added to the list, and then the
 * indicator is hidden; on failure, the reason is logged and the screen goes back. OnDespawn clears
 * the list and removes the same three handlers that spawn added, so repeated spawns of a pooled
 * instance do not stack subscriptions.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenInventory : PoolScreen
{
	#region Public Properties
	public QUALARAButton buttonBack;
	public QUALARAList listItems;
	public AssetManagerRef listItemPrefabRef;
	
	#endregion
	
	#region PoolScreen Overrides

	public override void OnScreenSpawn()
	{
		buttonBack.clickCallback += BackToMain;
		
		BaseScreenProgressIndicator.Show(GlobalLocalizedStringData.instance.Listing_Items);
		
		// Handlers are attached before Refresh is called, so a result reported during that call
		// still reaches this screen.
		InventoryManager.RefreshSuccess += RefreshSuccess;
		InventoryManager.RefreshFailed += RefreshFailed;
		InventoryManager.Refresh();
	}
	
	public override void OnDespawn()
	{
		StopAllCoroutines();
	
		RemoveAllListItems();
		
		buttonBack.clickCallback -= BackToMain;
		InventoryManager.RefreshSuccess -= RefreshSuccess;
		InventoryManager.RefreshFailed -= RefreshFailed;
	}
	#endregion
	
	#region Private Methods
	private void BackToMain()
	{
		ScreenStack.BackButtonClicked();
	}
	
	private void AddListItem(PlayerIOClient.VaultItem item)
	{
		if (GlobalDebugOptions.instance.verbose_ScreenInventory)
		{
			GeneratedPlugin.DebugLog("Listing Item: " + item.ItemKey);
		}
			
		ItemEntry itemeEntry = item.LoadEntryFromDatabaseObject<ItemEntry>();

		listItems.AddListElement(itemeEntry.SpawnOrStubPrefab(listItemPrefabRef));
	}
	
	/// <summary>
	/// int.Parse throws a FormatException when ItemKey is not a decimal integer.
	/// </summary>
	private ItemEntry FillItemEntryFromVaultItem(PlayerIOClient.VaultItem item)
	{
		ItemEntry entry = new ItemEntry();
		
		entry.coinCredit = item.GetInt("coinCredit");
		entry.description = item.GetInt("description");
		entry.icon = item.GetString("icon");
		entry.id = int.Parse(item.ItemKey);
		entry.itemName = item.GetInt("itemName");
		entry.PriceCoins = item.GetInt("PriceCoins");
		entry.PriceUSD = item.GetInt("PriceUSD");
		
		return entry;
	}
	
	private void RemoveAllListItems()
	{
		listItems.Clear();
	}
	
	private void ListAllInventoryItems()
	{
		foreach (PlayerIOClient.VaultItem item in BaseGame.MyClient.PayVault.Items)
		{
			AddListItem(item);
		}
		
		// The indicator is hidden only after every vault item has been added.
		BaseScreenProgressIndicator.Hide();
	}
	
	private void InventoryError(string error)
	{
		GeneratedPlugin.DebugLogError(error);
		
		BaseScreenProgressIndicator.Hide();
		
		// A failed refresh leaves nothing to show, so the screen pops back through the screen
		// stack.
		BackToMain();
	}
	
	private void RefreshSuccess()
	{
		if (GlobalDebugOptions.instance.verbose_ScreenInventory)
		{
			GeneratedPlugin.DebugLog("Inventory refreshed, listing inventory items.");
		}
		
		ListAllInventoryItems();
	}
	
	private void RefreshFailed(string reason)
	{
		InventoryError("Inventory failed to refresh due to reason: " + reason);
	}
	#endregion
}
