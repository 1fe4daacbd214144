using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	// The names under which the web-API wrappers of Client.cs (methods 10-203) know their messages: each is the message
	// of that method, with the wrappers' field names.
	public abstract partial class Client
	{
		public class ConnectInputMessage : identifier136.identifier143
		{
			public string gameId { set { identifier144 = value; } }
			public string connectionId { set { identifier145 = value; } }
			public string userId { set { identifier146 = value; } }
			public string auth { set { identifier147 = value; } }
			public string partnerId { set { identifier148 = value; } }
			public List<string> playerInsightSegments { set { identifier149 = value; } }
			public string clientAPI { set { identifier150 = value; } }
			public List<identifier136.identifier152> clientInfo { set { identifier151 = value; } }
		}

		public class AuthenticateInputMessage : identifier136.AuthenticateArgs
		{
			public string gameId { set { GameId = value; } }
			public string connectionId { set { ConnectionId = value; } }
			public List<identifier136.identifier152> authenticationArguments { set { AuthenticationArguments = value; } }
			public List<string> playerInsightSegments { set { PlayerInsightSegments = value; } }
			public string clientAPI { set { ClientAPI = value; } }
			public List<identifier136.identifier152> clientInfo { set { ClientInfo = value; } }
		}

		public class CreateRoomInputMessage : identifier136.identifier188
		{
			public string roomId { set { RoomId = value; } }
			public string roomType { set { RoomType = value; } }
			public bool visible { set { Visible = value; } }
			public List<identifier136.identifier152> roomData { set { RoomData = value; } }
			public bool isDevRoom { set { identifier193 = value; } }
		}

		public class CreateRoomOutputMessage : identifier136.identifier194
		{
			public string extendedRoomId { get { return identifier195; } }
		}

		public class JoinRoomInputMessage : identifier136.identifier197
		{
			public string roomId { set { identifier198 = value; } }
			public List<identifier136.identifier152> joinData { set { identifier199 = value; } }
			public bool isDevRoom { set { identifier200 = value; } }
		}

		public class CreateJoinRoomInputMessage : identifier136.JoinRoom
		{
			public string roomId { set { RoomId = value; } }
			public string roomType { set { RoomType = value; } }
			public bool visible { set { Visible = value; } }
			public List<identifier136.identifier152> roomData { set { RoomData = value; } }
			public List<identifier136.identifier152> joinData { set { JoinData = value; } }
			public bool isDevRoom { set { IsDevRoom = value; } }
		}

		public class ListRoomsInputMessage : identifier136.ListRooms
		{
			public string roomType { set { RoomType = value; } }
			public List<identifier136.identifier152> searchCriteria { set { SearchCriteria = value; } }
			public int resultLimit { set { ResultLimit = value; } }
			public int resultOffset { set { ResultOffset = value; } }
			public bool onlyDevRooms { set { OnlyDevRooms = value; } }
		}

		public class ListRoomsOutputMessage : identifier136.ListRoomsResult
		{
			public List<identifier136.RoomInfo> rooms { get { return Rooms; } }
		}

		public class UserLeftRoomInputMessage : identifier136.Subscribe
		{
			public string extendedRoomId { set { ExtendedRoomId = value; } }
			public int newPlayerCount { set { NewPlayerCount = value; } }
			public bool closed { set { Closed = value; } }
		}

		public class WriteErrorInputMessage : identifier136.LogItemArgs
		{
			public string source { set { Source = value; } }
			public string error { set { Error = value; } }
			public string details { set { Details = value; } }
			public string stacktrace { set { Stacktrace = value; } }
			public List<identifier136.identifier152> extraData { set { ExtraData = value; } }
		}

		public class UpdateRoomInputMessage : identifier136.CreateRoomArgs
		{
			public string extendedRoomId { set { ExtendedRoomId = value; } }
			public int visible { set { Visible = value; } }
			public List<identifier136.identifier152> roomData { set { RoomData = value; } }
		}

		public class CreateObjectsInputMessage : identifier136.CreateObjectsInput
		{
			public List<identifier136.NewDatabaseObject> objects { set { Objects = value; } }
			public bool loadExisting { set { LoadExisting = value; } }
		}

		public class CreateObjectsOutputMessage : identifier136.CreateObjectsOutput
		{
			public List<identifier136.DatabaseObject> loaded { get { return Objects; } }
		}

		public class LoadObjectsInputMessage : identifier136.GetObjectsInput
		{
			public List<identifier136.ObjectID> objectIds { set { ObjectIds = value; } }
		}

		public class LoadObjectsOutputMessage : identifier136.GetObjectsOutput
		{
			public List<identifier136.DatabaseObject> loaded { get { return Objects; } }
		}

		public class SaveObjectChangesInputMessage : identifier136.identifier297
		{
			public identifier136.LoadLockType lockType { set { LockType = value; } }
			public List<identifier136.identifier301> changesets { set { ObjectIds = value; } }
			public bool createIfMissing { set { LoadExisting = value; } }
		}

		public class SaveObjectChangesOutputMessage : identifier136.identifier307
		{
			public List<string> failed { get { return identifier308; } }
		}

		public class DeleteObjectsInputMessage : identifier136.identifier311
		{
			public List<identifier136.ObjectID> objectIds { set { identifier312 = value; } }
		}

		public class LoadMatchingObjectsInputMessage : identifier136.identifier315
		{
			public string table { set { identifier316 = value; } }
			public string index { set { identifier317 = value; } }
			public List<identifier136.ValueObject> indexValue { set { identifier318 = value; } }
			public int limit { set { identifier319 = value; } }
		}

		public class LoadMatchingObjectsOutputMessage : identifier136.identifier320
		{
			public List<identifier136.DatabaseObject> loaded { get { return identifier321; } }
		}

		public class LoadIndexRangeInputMessage : identifier136.LoadIndexRangeArgs
		{
			public string table { set { Table = value; } }
			public string index { set { Index = value; } }
			public List<identifier136.ValueObject> startIndexValue { set { StartIndexValue = value; } }
			public List<identifier136.ValueObject> stopIndexValue { set { StopIndexValue = value; } }
			public int limit { set { Limit = value; } }
		}

		public class LoadIndexRangeOutputMessage : identifier136.LoadIndexRangeOutput
		{
			public List<identifier136.DatabaseObject> loaded { get { return Objects; } }
		}

		public class DeleteIndexRangeInputMessage : identifier136.DeleteIndexRangeArgs
		{
			public string table { set { Table = value; } }
			public string index { set { Index = value; } }
			public List<identifier136.ValueObject> startIndexValue { set { StartIndexValue = value; } }
			public List<identifier136.ValueObject> stopIndexValue { set { StopIndexValue = value; } }
		}

		public class LoadMyPlayerObjectOutputMessage : identifier136.LoadMyPlayerObjectOutput
		{
			public identifier136.DatabaseObject playerObject { get { return PlayerObject; } }
		}

		public class PayVaultReadHistoryInputMessage : identifier136.ReadPaymentHistoryArgs
		{
			public uint page { set { Page = value; } }
			public uint pageSize { set { PageSize = value; } }
		}

		public class PayVaultReadHistoryOutputMessage : identifier136.ReadPaymentHistoryOutput
		{
			public List<identifier136.PaymentHistoryEntry> transactions { get { return Entries; } }
		}

		public class PayVaultRefreshInputMessage : identifier136.getVaultVersionInput
		{
			public string lastVersion { set { LastVersion = value; } }
		}

		public class PayVaultRefreshOutputMessage : identifier136.getVaultVersionOutput
		{
			public identifier136.VaultContents vaultContents { get { return VaultContents; } }
		}

		public class PayVaultConsumeInputMessage : identifier136.GetManyItemsInput
		{
			public List<string> ids { set { Ids = value; } }
		}

		public class PayVaultConsumeOutputMessage : identifier136.GetManyItemsOutput
		{
			public identifier136.VaultContents vaultContents { get { return VaultContents; } }
		}

		public class PayVaultCreditInputMessage : identifier136.SpendCoinsInput
		{
			public uint amount { set { Amount = value; } }
			public string reason { set { Reason = value; } }
		}

		public class PayVaultCreditOutputMessage : identifier136.SpendCoinsOutput
		{
			public identifier136.VaultContents vaultContents { get { return VaultContents; } }
		}

		public class PayVaultDebitInputMessage : identifier136.AwardCoinsInput
		{
			public uint amount { set { Amount = value; } }
			public string reason { set { Reason = value; } }
		}

		public class PayVaultDebitOutputMessage : identifier136.identifier385
		{
			public identifier136.VaultContents vaultContents { get { return VaultContents; } }
		}

		public class PayVaultBuyInputMessage : identifier136.identifier388
		{
			public List<identifier136.identifier391> items { set { identifier389 = value; } }
			public bool storeItems { set { identifier390 = value; } }
		}

		public class PayVaultBuyOutputMessage : identifier136.identifier394
		{
			public identifier136.VaultContents vaultContents { get { return identifier395; } }
		}

		public class PayVaultGiveInputMessage : identifier136.identifier397
		{
			public List<identifier136.identifier391> items { set { identifier398 = value; } }
		}

		public class PayVaultGiveOutputMessage : identifier136.identifier399
		{
			public identifier136.VaultContents vaultContents { get { return identifier400; } }
		}

		public class PayVaultPaymentInfoInputMessage : identifier136.identifier402
		{
			public string provider { set { identifier403 = value; } }
			public List<identifier136.identifier152> purchaseArguments { set { identifier404 = value; } }
			public List<identifier136.identifier391> items { set { identifier405 = value; } }
		}

		public class PayVaultPaymentInfoOutputMessage : identifier136.identifier406
		{
			public List<identifier136.identifier152> values { get { return identifier407; } }
		}

		public class PayVaultUsePaymentInfoInputMessage : identifier136.identifier409
		{
			public string provider { set { identifier410 = value; } }
			public List<identifier136.identifier152> providerArguments { set { identifier411 = value; } }
		}

		public class PartnerPayTriggerInputMessage : identifier136.CommerceVaultConsumeInput
		{
			public string key { set { Key = value; } }
			public uint count { set { Count = value; } }
		}

		public class PartnerPaySetTagInputMessage : identifier136.SetPartnerInput
		{
			public string partnerId { set { PartnerId = value; } }
		}
	}
}
