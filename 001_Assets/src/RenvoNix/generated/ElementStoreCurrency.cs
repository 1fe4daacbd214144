using UnityEngine;
using PlayerIOClient;



[JsonDataClass(true, true, true)]
[UnityEngine.AddComponentMenu("")]
public class ElementStoreCurrency : Item
{
	public override void OnJsonSpawn()
	{
		button_buy.clickCallback += BuyIceClicked;
		InventoryManager.PurchaseSuccess += PurchaseSucceeded;
		InventoryManager.PurchaseFailed += PurchaseFailed;
		InventoryManager.PurchaseCancelled += PurchaseCancelled;
		
		text_itemID.SetText(itemName, coinCredit.ToString());
		#if UNITY_ANDROID && !UNITY_EDITOR
		bool found = false;
		if (InventoryManager.skuList != null)
		{
			string id = "coins" + coinCredit.ToString();
			foreach (GoogleSkuInfo ginfo in InventoryManager.skuList)
			{
				if (ginfo.productId == id)
				{
					GeneratedPlugin.DebugLog("price for item " + id + ": " + ginfo.price);
					GeneratedPlugin.DebugLog("\t formatted: " + ginfo.price);
					text_price_cash.SetUnlocalizedText(ginfo.price);
					found = true;
					break;
				}
			}
		}
		if (!found)
		{
			text_price_cash.SetUnlocalizedText(string.Empty);
		}
		#endif
		
	}
	
	public override void OnDespawn() {
		button_buy.clickCallback -= BuyIceClicked;
	    InventoryManager.PurchaseSuccess -= PurchaseSucceeded;
		InventoryManager.PurchaseFailed -= PurchaseFailed;
		InventoryManager.PurchaseCancelled -= PurchaseCancelled;
	}
	
	public void BuyIceClicked()
	{
		GeneratedPlugin.DebugLog("Attempting purchase " + id);
		InventoryManager.Buy(data.data as ItemEntry);
	}
	
	void PurchaseSucceeded(int id, string product_id)
	{
		BaseGame.MyClient.PayVault.Refresh(delegate{
			ScreenPersistent.instance.FillOutProfile();
			BaseScreenProgressIndicator.Hide();
			GeneratedPlugin.DebugLog("Purchase success: " + product_id);
		}, delegate(PlayerIOError error){
			BaseScreenProgressIndicator.Hide();
		});
	}
	
	void PurchaseFailed(int id, string error)
	{
		BaseScreenProgressIndicator.Hide();
		GeneratedPlugin.DebugLog("Purchase failed: " + error);
	}
	
	void PurchaseCancelled()
	{
		BaseScreenProgressIndicator.Hide();
		GeneratedPlugin.DebugLog("Purchase cancelled.");
	}
	
}
