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

		public partial class SaveObjectChangesArgs
		{
			public List<ObjectChangeset> Changesets { get { return ObjectIds; } set { ObjectIds = value; } }
			public bool CreateIfMissing { get { return LoadExisting; } set { LoadExisting = value; } }
		}

		public partial class TokenConnectArgs
		{
			public string UserId { get { return Token; } set { Token = value; } }
			public string GameAuthToken { get { return PartnerId; } set { PartnerId = value; } }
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
