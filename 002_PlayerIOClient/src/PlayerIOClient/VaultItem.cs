namespace PlayerIOClient
{
	/// <summary>An item in a player's PayVault: the item's key plus the properties copied from its PayVault item data.</summary>
	public class VaultItem : DatabaseObject
	{
		public string ItemKey { get; private set; }

		internal VaultItem(string itemKey)
		{
			ItemKey = itemKey;
		}
	}
}
