using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	// The web-API channel (PlayerIOChannel and its slices) implements the call contract of Client, which also holds the
	// typed wrappers of methods 10-203 and the reading of error answers. Where the two halves of one message (or a
	// message and its caller) name the same field differently, the second name is joined here to the first.
	public abstract partial class PlayerIOChannel : Client
	{
		/// <summary>The kind of value a BigDB property holds (ValueObject field 1).</summary>
		public enum ValueType { String, Int, UInt, Long, Bool, Float, Double, ByteArray, DateTime, Array, Obj }

		/// <summary>How BigDB objects are locked while they are loaded or saved.</summary>
		public enum LoadLockType { NoLocks, LockIndividual, LockAll }

		public partial class identifier188
		{
			public string identifier189 { get { return RoomId; } set { RoomId = value; } }
			public string identifier190 { get { return RoomType; } set { RoomType = value; } }
			public bool identifier191 { get { return Visible; } set { Visible = value; } }
			public List<KeyValuePair> identifier192 { get { return RoomData; } set { RoomData = value; } }
			bool gi { get { return isDevRoom; } set { isDevRoom = value; } }
		}

		public partial class JoinRoom
		{
			public string RoomId { get { return identifier209; } set { identifier209 = value; } }
			public string RoomType { get { return identifier210; } set { identifier210 = value; } }
			public bool Visible { get { return identifier211; } set { identifier211 = value; } }
			public List<KeyValuePair> RoomData { get { return identifier212; } set { identifier212 = value; } }
			public List<KeyValuePair> JoinData { get { return identifier213; } set { identifier213 = value; } }
			public bool IsDevRoom { get { return identifier214; } set { identifier214 = value; } }
		}

		public partial class JoinResult
		{
			public string RoomId { get { return identifier216; } set { identifier216 = value; } }
			public string JoinKey { get { return identifier217; } set { identifier217 = value; } }
			public List<identifier204> Endpoints { get { return identifier218; } set { identifier218 = value; } }
		}

		public partial class identifier297
		{
			public LoadLockType identifier298 { get { return LockType; } set { LockType = value; } }
			public List<identifier301> identifier299 { get { return ObjectIds; } set { ObjectIds = value; } }
			public bool identifier300 { get { return LoadExisting; } set { LoadExisting = value; } }
		}

		public partial class LoadIndexRangeArgs
		{
			public string Table { get { return identifier324; } set { identifier324 = value; } }
			public string Index { get { return identifier325; } set { identifier325 = value; } }
			public List<ValueObject> StartIndexValue { get { return identifier326; } set { identifier326 = value; } }
			public List<ValueObject> StopIndexValue { get { return identifier327; } set { identifier327 = value; } }
			public int Limit { get { return identifier328; } set { identifier328 = value; } }
		}

		public partial class identifier698
		{
			public string ClusterAccessKey { get { return identifier699; } set { identifier699 = value; } }
			public string ServerId { get { return identifier700; } set { identifier700 = value; } }
			int tf { get { return sourceGamePort; } set { sourceGamePort = value; } }
			int tg { get { return sourceThinkingPort; } set { sourceThinkingPort = value; } }
			int th { get { return destinationGamePort; } set { destinationGamePort = value; } }
			int ti { get { return destinationThinkingPort; } set { destinationThinkingPort = value; } }
			int tj { get { return maxPlayersToMove; } set { maxPlayersToMove = value; } }
			int tk { get { return waitTimeOnMigratingRooms; } set { waitTimeOnMigratingRooms = value; } }
			int tl { get { return waitTimeWhileRoomHasConnectingPlayers; } set { waitTimeWhileRoomHasConnectingPlayers = value; } }
			List<ServerStatusMessageRunningRoom> tm { get { return reshardResponses; } set { reshardResponses = value; } }
			List<ServerStatusMessageUsedResources> tn { get { return reshardStartedRooms; } set { reshardStartedRooms = value; } }
			uint to { get { return uintSetting1; } set { uintSetting1 = value; } }
			uint tp { get { return uintSetting2; } set { uintSetting2 = value; } }
			uint tq { get { return uintSetting3; } set { uintSetting3 = value; } }
			uint tr { get { return uintSetting4; } set { uintSetting4 = value; } }
			uint ts { get { return uintSetting5; } set { uintSetting5 = value; } }
			uint tt { get { return uintSetting6; } set { uintSetting6 = value; } }
			long tu { get { return longSetting; } set { longSetting = value; } }
		}

		public partial class identifier614
		{
			public string identifier615 { get { return GameId; } set { GameId = value; } }
			public string identifier616 { get { return Token; } set { Token = value; } }
			public string identifier617 { get { return PartnerId; } set { PartnerId = value; } }
			public List<string> identifier618 { get { return PlayerInsightSegments; } set { PlayerInsightSegments = value; } }
			public string identifier619 { get { return ClientAPI; } set { ClientAPI = value; } }
			public List<KeyValuePair> identifier620 { get { return ClientInfo; } set { ClientInfo = value; } }
		}

		public partial class FacebookOAuthConnectRequest
		{
			public string GameId { get { return identifier637; } set { identifier637 = value; } }
			public string AccessToken { get { return identifier638; } set { identifier638 = value; } }
			public string PartnerId { get { return identifier639; } set { identifier639 = value; } }
			public List<string> PlayerInsightSegments { get { return identifier640; } set { identifier640 = value; } }
			public string ClientAPI { get { return identifier641; } set { identifier641 = value; } }
			public List<KeyValuePair> ClientInfo { get { return identifier642; } set { identifier642 = value; } }
		}

		public partial class FacebookOAuthConnectResponse
		{
			public string AuthToken { get { return identifier644; } set { identifier644 = value; } }
			public string UserId { get { return identifier645; } set { identifier645 = value; } }
			public bool ShowBranding { get { return identifier646; } set { identifier646 = value; } }
			public string GameFSRedirectMap { get { return identifier647; } set { identifier647 = value; } }
			public string FacebookUserId { get { return identifier648; } set { identifier648 = value; } }
			public string PartnerId { get { return identifier649; } set { identifier649 = value; } }
		}
		public partial class ServerStatusMessageUsedResources
		{
			public uint GameId { get { return SimulationsPerSecond; } set { SimulationsPerSecond = value; } }
			public long CodeTicks { get { return ExecutionTimeInTicks; } set { ExecutionTimeInTicks = value; } }
			public uint ServerToClientBytesSent { get { return SimulationTime; } set { SimulationTime = value; } }
			public uint ServerToClientBytesReceived { get { return BroadcastTime; } set { BroadcastTime = value; } }
			public uint ServerToClientMessagesSent { get { return CallbackTime; } set { CallbackTime = value; } }
			public uint ServerToClientMessagesReceived { get { return CallbackCalls; } set { CallbackCalls = value; } }
			public uint ServerToWebserviceBytesSent { get { return CallbackTimeAvg; } set { CallbackTimeAvg = value; } }
			public uint ServerToWebserviceBytesReceived { get { return CallbackTimeLast; } set { CallbackTimeLast = value; } }
			public uint ServerToWebserviceRequests { get { return CallbackTimeMax; } set { CallbackTimeMax = value; } }
			public uint ServerToWebserviceRequestsError { get { return CallbackTimeMin; } set { CallbackTimeMin = value; } }
			public uint ServerToWebserviceRequestsFailed { get { return MessagesIn; } set { MessagesIn = value; } }
			public uint ServerToWebserviceRequestsTime { get { return MessagesOut; } set { MessagesOut = value; } }
			public uint ServerToExternalSiteBytesSent { get { return IOTasks; } set { IOTasks = value; } }
			public uint ServerToExternalSiteBytesReceived { get { return WebCommPerSecond; } set { WebCommPerSecond = value; } }
			public uint ServerToExternalSiteRequests { get { return DatabaseWrites; } set { DatabaseWrites = value; } }
			public uint ServerCPUAborts { get { return DatabaseWritesUnbuffered; } set { DatabaseWritesUnbuffered = value; } }
		}
	}
}
