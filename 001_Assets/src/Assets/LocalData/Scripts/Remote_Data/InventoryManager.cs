using System;
using PlayerIOClient;

// The logged-in player's PayVault (coins and owned items), and purchases of coin packs for real money.
// Real-money purchases go through the platform's store billing; where there is none, a purchase fails unpaid.
public static class InventoryManager
{
	public static event Action RefreshSuccess;
	public static event Action<string> RefreshFailed;
	public static event Action<int, string> PurchaseAttempt;
	public static event Action<int, string> PurchaseSuccess;
	public static event Action<int, string> PurchaseFailed;
	public static event Action PurchaseCancelled;

	private static object refreshIdentity;

	public static void Init()
	{
		GeneratedPlugin.DebugLog("No store billing on this platform: real-money purchases will fail unpaid.");
	}

	public static void Refresh()
	{
		object currentRefreshIdentity = new object();
		refreshIdentity = currentRefreshIdentity;
		int networkAttempts = 1;
		Action tryRefresh = null; tryRefresh = delegate() {
			BaseGame.MyClient.PayVault.Refresh(
				delegate() {
					if (currentRefreshIdentity != refreshIdentity) return;
					refreshIdentity = null;
					if (RefreshSuccess != null) RefreshSuccess();
				},
				delegate(PlayerIOError error) {
					if (currentRefreshIdentity != refreshIdentity) return;
					if (networkAttempts < BaseGame.NetworkRetryAttempts) {
						GeneratedPlugin.DebugLog("Failed to refresh PayVault on attempt #" + networkAttempts + ", retrying...");
						networkAttempts++;
						tryRefresh();
					} else {
						refreshIdentity = null;
						if (RefreshFailed != null) RefreshFailed("Failed to refresh PayVault with error: " + error);
					}
				});
		};
		tryRefresh();
	}

	public static void CancelRefresh()
	{
		refreshIdentity = null;
	}

	public static void Buy(ItemEntry item)
	{
		if (item == null) return;
		string productId = "coins" + item.coinCredit;
		if (PurchaseAttempt != null) PurchaseAttempt(item.id, productId);
		if (PurchaseFailed != null) PurchaseFailed(item.id, "Store billing is not available: " + productId + " not paid.");
	}
}
