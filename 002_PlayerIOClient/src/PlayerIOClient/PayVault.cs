using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace PlayerIOClient
{
	/// <summary>A player's PayVault as last read from the server: coins and the items owned.</summary>
	public class PayVault
	{
		public VaultItem[] Items { get; internal set; }

		public int Coins { get; internal set; }

		internal PayVault()
		{
			Items = new VaultItem[0];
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
