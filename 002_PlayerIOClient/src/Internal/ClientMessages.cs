using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	// The names under which the web-API wrappers of Client.cs (methods 10-203) know their messages: each is the message
	// of that method, with the wrappers' field names.
	public abstract partial class Client
	{
		public class ConnectInputMessage : PlayerIOChannel.ConnectArgs
		{
			public string gameId { set { GameId = value; } }
			public string connectionId { set { ConnectionId = value; } }
			public string userId { set { UserId = value; } }
			public string auth { set { Auth = value; } }
			public string partnerId { set { PartnerId = value; } }
			public List<string> playerInsightSegments { set { PlayerInsightSegments = value; } }
			public string clientAPI { set { ClientAPI = value; } }
			public List<PlayerIOChannel.KeyValuePair> clientInfo { set { ClientInfo = value; } }
		}

		public class AuthenticateInputMessage : PlayerIOChannel.AuthenticateArgs
		{
			public string gameId { set { GameId = value; } }
			public string connectionId { set { ConnectionId = value; } }
			public List<PlayerIOChannel.KeyValuePair> authenticationArguments { set { AuthenticationArguments = value; } }
			public List<string> playerInsightSegments { set { PlayerInsightSegments = value; } }
			public string clientAPI { set { ClientAPI = value; } }
			public List<PlayerIOChannel.KeyValuePair> clientInfo { set { ClientInfo = value; } }
		}

		public class CreateRoomInputMessage : PlayerIOChannel.CreateRoomInput
		{
			public string roomId { set { RoomId = value; } }
			public string roomType { set { RoomType = value; } }
			public bool visible { set { Visible = value; } }
			public List<PlayerIOChannel.KeyValuePair> roomData { set { RoomData = value; } }
			public bool isDevRoom { set { IsDevRoom = value; } }
		}

		public class CreateRoomOutputMessage : PlayerIOChannel.CreateRoomOutput
		{
			public string extendedRoomId { get { return RoomId; } }
		}

		public class JoinRoomInputMessage : PlayerIOChannel.JoinRoomInput
		{
			public string roomId { set { RoomId = value; } }
			public List<PlayerIOChannel.KeyValuePair> joinData { set { JoinData = value; } }
			public bool isDevRoom { set { IsDevRoom = value; } }
		}

		public class CreateJoinRoomInputMessage : PlayerIOChannel.JoinRoom
		{
			public string roomId { set { RoomId = value; } }
			public string roomType { set { RoomType = value; } }
			public bool visible { set { Visible = value; } }
			public List<PlayerIOChannel.KeyValuePair> roomData { set { RoomData = value; } }
			public List<PlayerIOChannel.KeyValuePair> joinData { set { JoinData = value; } }
			public bool isDevRoom { set { IsDevRoom = value; } }
		}

		public class ListRoomsInputMessage : PlayerIOChannel.ListRooms
		{
			public string roomType { set { RoomType = value; } }
			public List<PlayerIOChannel.KeyValuePair> searchCriteria { set { SearchCriteria = value; } }
			public int resultLimit { set { ResultLimit = value; } }
			public int resultOffset { set { ResultOffset = value; } }
			public bool onlyDevRooms { set { OnlyDevRooms = value; } }
		}

		public class ListRoomsOutputMessage : PlayerIOChannel.ListRoomsResult
		{
			public List<PlayerIOChannel.RoomInfo> rooms { get { return Rooms; } }
		}

		public class UserLeftRoomInputMessage : PlayerIOChannel.Subscribe
		{
			public string extendedRoomId { set { ExtendedRoomId = value; } }
			public int newPlayerCount { set { NewPlayerCount = value; } }
			public bool closed { set { Closed = value; } }
		}

		public class WriteErrorInputMessage : PlayerIOChannel.LogItemArgs
		{
			public string source { set { Source = value; } }
			public string error { set { Error = value; } }
			public string details { set { Details = value; } }
			public string stacktrace { set { Stacktrace = value; } }
			public List<PlayerIOChannel.KeyValuePair> extraData { set { ExtraData = value; } }
		}

		public class UpdateRoomInputMessage : PlayerIOChannel.CreateRoomArgs
		{
			public string extendedRoomId { set { ExtendedRoomId = value; } }
			public int visible { set { Visible = value; } }
			public List<PlayerIOChannel.KeyValuePair> roomData { set { RoomData = value; } }
		}

		public class CreateObjectsInputMessage : PlayerIOChannel.CreateObjectsInput
		{
			public List<PlayerIOChannel.NewDatabaseObject> objects { set { Objects = value; } }
			public bool loadExisting { set { LoadExisting = value; } }
		}

		public class CreateObjectsOutputMessage : PlayerIOChannel.CreateObjectsOutput
		{
			public List<PlayerIOChannel.DatabaseObject> loaded { get { return Objects; } }
		}

		public class LoadObjectsInputMessage : PlayerIOChannel.GetObjectsInput
		{
			public List<PlayerIOChannel.ObjectID> objectIds { set { ObjectIds = value; } }
		}

		public class LoadObjectsOutputMessage : PlayerIOChannel.GetObjectsOutput
		{
			public List<PlayerIOChannel.DatabaseObject> loaded { get { return Objects; } }
		}

		public class SaveObjectChangesInputMessage : PlayerIOChannel.SaveObjectChangesArgs
		{
			public PlayerIOChannel.LoadLockType lockType { set { LockType = value; } }
			public List<PlayerIOChannel.ObjectChangeset> changesets { set { ObjectIds = value; } }
			public bool createIfMissing { set { LoadExisting = value; } }
		}

		public class SaveObjectChangesOutputMessage : PlayerIOChannel.SaveObjectChangesOutput
		{
			public List<string> failed { get { return Versions; } }
		}

		public class DeleteObjectsInputMessage : PlayerIOChannel.DeleteObjectsArgs
		{
			public List<PlayerIOChannel.ObjectID> objectIds { set { ObjectIds = value; } }
		}

		public class LoadMatchingObjectsInputMessage : PlayerIOChannel.LoadMatchingObjectsArgs
		{
			public string table { set { Table = value; } }
			public string index { set { Index = value; } }
			public List<PlayerIOChannel.ValueObject> indexValue { set { IndexValue = value; } }
			public int limit { set { Limit = value; } }
		}

		public class LoadMatchingObjectsOutputMessage : PlayerIOChannel.LoadMatchingObjectsOutput
		{
			public List<PlayerIOChannel.DatabaseObject> loaded { get { return Objects; } }
		}

		public class LoadIndexRangeInputMessage : PlayerIOChannel.LoadIndexRangeArgs
		{
			public string table { set { Table = value; } }
			public string index { set { Index = value; } }
			public List<PlayerIOChannel.ValueObject> startIndexValue { set { StartIndexValue = value; } }
			public List<PlayerIOChannel.ValueObject> stopIndexValue { set { StopIndexValue = value; } }
			public int limit { set { Limit = value; } }
		}

		public class LoadIndexRangeOutputMessage : PlayerIOChannel.LoadIndexRangeOutput
		{
			public List<PlayerIOChannel.DatabaseObject> loaded { get { return Objects; } }
		}

		public class DeleteIndexRangeInputMessage : PlayerIOChannel.DeleteIndexRangeArgs
		{
			public string table { set { Table = value; } }
			public string index { set { Index = value; } }
			public List<PlayerIOChannel.ValueObject> startIndexValue { set { StartIndexValue = value; } }
			public List<PlayerIOChannel.ValueObject> stopIndexValue { set { StopIndexValue = value; } }
		}

		public class LoadMyPlayerObjectOutputMessage : PlayerIOChannel.LoadMyPlayerObjectOutput
		{
			public PlayerIOChannel.DatabaseObject playerObject { get { return PlayerObject; } }
		}

		public class PayVaultReadHistoryInputMessage : PlayerIOChannel.ReadPaymentHistoryArgs
		{
			public uint page { set { Page = value; } }
			public uint pageSize { set { PageSize = value; } }
		}

		public class PayVaultReadHistoryOutputMessage : PlayerIOChannel.ReadPaymentHistoryOutput
		{
			public List<PlayerIOChannel.PaymentHistoryEntry> transactions { get { return Entries; } }
		}

		public class PayVaultRefreshInputMessage : PlayerIOChannel.getVaultVersionInput
		{
			public string lastVersion { set { LastVersion = value; } }
		}

		public class PayVaultRefreshOutputMessage : PlayerIOChannel.getVaultVersionOutput
		{
			public PlayerIOChannel.VaultContents vaultContents { get { return VaultContents; } }
		}

		public class PayVaultConsumeInputMessage : PlayerIOChannel.GetManyItemsInput
		{
			public List<string> ids { set { Ids = value; } }
		}

		public class PayVaultConsumeOutputMessage : PlayerIOChannel.GetManyItemsOutput
		{
			public PlayerIOChannel.VaultContents vaultContents { get { return VaultContents; } }
		}

		public class PayVaultCreditInputMessage : PlayerIOChannel.SpendCoinsInput
		{
			public uint amount { set { Amount = value; } }
			public string reason { set { Reason = value; } }
		}

		public class PayVaultCreditOutputMessage : PlayerIOChannel.SpendCoinsOutput
		{
			public PlayerIOChannel.VaultContents vaultContents { get { return VaultContents; } }
		}

		public class PayVaultDebitInputMessage : PlayerIOChannel.AwardCoinsInput
		{
			public uint amount { set { Amount = value; } }
			public string reason { set { Reason = value; } }
		}

		public class PayVaultDebitOutputMessage : PlayerIOChannel.AwardCoinsOutput
		{
			public PlayerIOChannel.VaultContents vaultContents { get { return VaultContents; } }
		}

		public class PayVaultBuyInputMessage : PlayerIOChannel.PayVaultBuyInput
		{
			public List<PlayerIOChannel.PayVaultBuyItemInfo> items { set { Items = value; } }
			public bool storeItems { set { StoreItems = value; } }
		}

		public class PayVaultBuyOutputMessage : PlayerIOChannel.PayVaultBuyOutput
		{
			public PlayerIOChannel.VaultContents vaultContents { get { return VaultContents; } }
		}

		public class PayVaultGiveInputMessage : PlayerIOChannel.PayVaultGiveInput
		{
			public List<PlayerIOChannel.PayVaultBuyItemInfo> items { set { Items = value; } }
		}

		public class PayVaultGiveOutputMessage : PlayerIOChannel.PayVaultGiveOutput
		{
			public PlayerIOChannel.VaultContents vaultContents { get { return VaultContents; } }
		}

		public class PayVaultPaymentInfoInputMessage : PlayerIOChannel.PayVaultPaymentInfoInput
		{
			public string provider { set { Provider = value; } }
			public List<PlayerIOChannel.KeyValuePair> purchaseArguments { set { PurchaseArguments = value; } }
			public List<PlayerIOChannel.PayVaultBuyItemInfo> items { set { Items = value; } }
		}

		public class PayVaultPaymentInfoOutputMessage : PlayerIOChannel.PayVaultPaymentInfoOutput
		{
			public List<PlayerIOChannel.KeyValuePair> values { get { return ProviderArguments; } }
		}

		public class PayVaultUsePaymentInfoInputMessage : PlayerIOChannel.CommerceGetProvidersInput
		{
			public string provider { set { Provider = value; } }
			public List<PlayerIOChannel.KeyValuePair> providerArguments { set { ProviderArguments = value; } }
		}

		public class PartnerPayTriggerInputMessage : PlayerIOChannel.CommerceVaultConsumeInput
		{
			public string key { set { Key = value; } }
			public uint count { set { Count = value; } }
		}

		public class PartnerPaySetTagInputMessage : PlayerIOChannel.SetPartnerInput
		{
			public string partnerId { set { PartnerId = value; } }
		}
	}
}
