using System.Collections.Generic;
using System.Runtime.CompilerServices;
using PlayerIOClient.Internal;

[assembly: InternalsVisibleTo("Tests")]

namespace PlayerIOClient
{
	/// <summary>A player's PayVault as last read from the server: coins and the items owned.</summary>
	public class PayVault
	{
		public VaultItem[] Items { get; internal set; }

		public int Coins { get; internal set; }

		readonly PlayerIOChannel channel;
		string version;

		internal PayVault(PlayerIOChannel channel = null)
		{
			this.channel = channel;
			Items = new VaultItem[0];
		}

		/// <summary>Reads the coins and items from the server.</summary>
		public void Refresh(Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.PayVaultRefresh(version, contents => Update(contents, successCallback), errorCallback);
		}

		/// <summary>Adds coins to the vault.</summary>
		public void Credit(uint coinAmount, string reason, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.PayVaultCredit(coinAmount, reason, contents => Update(contents, successCallback), errorCallback);
		}

		/// <summary>Takes coins from the vault; fails when it holds fewer.</summary>
		public void Debit(uint coinAmount, string reason, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.PayVaultDebit(coinAmount, reason, contents => Update(contents, successCallback), errorCallback);
		}

		/// <summary>Buys the items with coins at their PayVault prices; the vault keeps them when storeItems is set.</summary>
		public void Buy(bool storeItems, string[] itemKeys, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			List<PlayerIOChannel.PayVaultBuyItemInfo> items = new List<PlayerIOChannel.PayVaultBuyItemInfo>();
			foreach (string itemKey in itemKeys)
				items.Add(new PlayerIOChannel.PayVaultBuyItemInfo { ItemKey = itemKey });
			channel.PayVaultBuy(items, storeItems, contents => Update(contents, successCallback), errorCallback);
		}

		void Update(PlayerIOChannel.VaultContents contents, Callback successCallback)
		{
			if (contents != null)
			{
				version = contents.Version;
				Coins = contents.Coins;
				List<VaultItem> items = new List<VaultItem>();
				if (contents.Items != null)
					foreach (PlayerIOChannel.VaultItem item in contents.Items)
					{
						VaultItem vaultItem = new VaultItem(item.ItemKey);
						BigDB.Fill(vaultItem, item.Properties);
						items.Add(vaultItem);
					}
				Items = items.ToArray();
			}
			if (successCallback != null)
				successCallback();
		}

		public bool Has(string itemKey)
		{
			return First(itemKey) != null;
		}

		public VaultItem First(string itemKey)
		{
			for (int i = 0; i < Items.Length; i++)
			{
				if (Items[i].ItemKey == itemKey)
					return Items[i];
			}
			return null;
		}

		public int Count(string itemKey)
		{
			int count = 0;
			for (int i = 0; i < Items.Length; i++)
			{
				if (Items[i].ItemKey == itemKey)
					count++;
			}
			return count;
		}
	}
}
