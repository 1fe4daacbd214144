/*
 * Defines a server status report and its nested per-room and per-resource records, each encoded in
 * the protobuf wire format through the MPB writer, reader and size helpers, which are aliased at
 * the top under local names. Every message follows the same pattern. Serialize writes a tag and a
 * value only for fields that are non-null or non-zero. Deserialize loops over field headers,
 * dispatches on the field number and checks the wire type. CalculateSize sums tag and value sizes
 * and caches the total per token object. The parent hands the same sizeCacheId to its child
 * messages when writing and sizing, so one token per encoding pass keeps the nested cached sizes
 * consistent.
 */
using System.Collections.Generic;
using System.Linq;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal
{
    using RoomData = PlayerIOChannel.KeyValuePair;
    using INETSerializable = MPB.IMessage;
    using PBWriter = MPB.Writer;
    using BlockParser = MPB.Reader;
    using SizeUtility = MPB.MessageSize;
    using IPB = MPB.ProtocolErrors;
    public abstract partial class PlayerIOChannel {
    #region ServerStatusMessage
    public partial class ServerStatusMessage : INETSerializable
    {
        #region Properties
/// <summary>
/// Reads and writes the field sourceGamePort. It is encoded as field 3 (varint) and left out of the
/// output when it is 0.
/// </summary>
public int AppDomains
        {
            get { return sourceGamePort; }
            set { sourceGamePort = value; }
        }
/// <summary>
/// Stored in sourceThinkingPort and encoded as field 4 (varint). A value of 0 is never written.
/// </summary>
public int ServerTypes
        {
            get { return sourceThinkingPort; }
            set { sourceThinkingPort = value; }
        }
/// <summary>
/// Stored in destinationGamePort and encoded as field 5 (varint), omitted when 0.
/// </summary>
public int MachineCPU
        {
            get { return destinationGamePort; }
            set { destinationGamePort = value; }
        }
/// <summary>
/// Stored in destinationThinkingPort and encoded as field 6 (varint), omitted when 0.
/// </summary>
public int ProcessCPU
        {
            get { return destinationThinkingPort; }
            set { destinationThinkingPort = value; }
        }
/// <summary>
/// Stored in maxPlayersToMove and encoded as field 7 (varint), omitted when 0.
/// </summary>
public int MemoryUsage
        {
            get { return maxPlayersToMove; }
            set { maxPlayersToMove = value; }
        }
/// <summary>
/// Stored in waitTimeOnMigratingRooms and encoded as field 8 (varint), omitted when 0.
/// </summary>
public int AvaliableMemory
        {
            get { return waitTimeOnMigratingRooms; }
            set { waitTimeOnMigratingRooms = value; }
        }
/// <summary>
/// Stored in waitTimeWhileRoomHasConnectingPlayers and encoded as field 9 (varint). This is the
/// last scalar before the repeated fields, and field number 10 is not used by this message.
/// </summary>
public int FreeMemory
        {
            get { return waitTimeWhileRoomHasConnectingPlayers; }
            set { waitTimeWhileRoomHasConnectingPlayers = value; }
        }
/// <summary>
/// Stored in reshardResponses and encoded as repeated field 11, one length-delimited entry per
/// room. It may be null; Deserialize creates the list on the first field-11 entry it meets.
/// </summary>
public List<ServerStatusMessageRunningRoom> RunningRooms
        {
            get { return reshardResponses; }
            set { reshardResponses = value; }
        }
/// <summary>
/// Stored in reshardStartedRooms and encoded as repeated field 12, with the same null handling and
/// lazy creation as RunningRooms.
/// </summary>
public List<ServerStatusMessageUsedResources> UsedResources
        {
            get { return reshardStartedRooms; }
            set { reshardStartedRooms = value; }
        }
/// <summary>
/// The six API counters map in order onto uintSetting1 through uintSetting6 and are encoded as
/// unsigned varints in fields 13 to 18. Each is omitted when it is 0.
/// </summary>
public uint APIRequests
        {
            get { return uintSetting1; }
            set { uintSetting1 = value; }
        }
public uint APIRequestsError
        {
            get { return uintSetting2; }
            set { uintSetting2 = value; }
        }
public uint APIRequestsFailed
        {
            get { return uintSetting3; }
            set { uintSetting3 = value; }
        }
public uint APIRequestsExecuting
        {
            get { return uintSetting4; }
            set { uintSetting4 = value; }
        }
public uint APIRequestsQueued
        {
            get { return uintSetting5; }
            set { uintSetting5 = value; }
        }
public uint APIRequestsTime
        {
            get { return uintSetting6; }
            set { uintSetting6 = value; }
        }
/// <summary>
/// Stored in longSetting and encoded as field 19 through WriteInt64 and ReadInt64. A value of 0 is
/// not written.
/// </summary>
public long ServerUnixTimeUtc
          {
              get { return longSetting; }
              set { longSetting = value; }
          }
        #endregion
        #region Serialize, Deserialize, CalculateSize
        /// <summary>
        /// Walks the fields in ascending field-number order and writes a tag then a value for each
        /// one that is set. Child messages are handed to WriteMessage together with sizeCacheId, so
        /// callers should pass the token they used for CalculateSize on this message.
        /// </summary>
        public void Serialize(PBWriter writer, object sizeCacheId)
        {
            // Only null suppresses a string field. An empty string is still written as the tag
            // plus a zero-length payload, and it reads back as empty rather than null.
            if (ClusterAccessKey != null)
            {
                writer.WriteTag(1, WireType.LengthDelimited);
                writer.WriteString(ClusterAccessKey);
            }
            if (ServerId != null)
            {
                writer.WriteTag(2, WireType.LengthDelimited);
                writer.WriteString(ServerId);
            }
            // Zero is treated as "not set" and emits nothing. A receiver therefore cannot tell an
            // explicit 0 from an absent field, and a freshly created instance reads both as 0.
            if (AppDomains != 0)
            {
                writer.WriteTag(3, WireType.Varint);
                writer.WriteInt32(AppDomains);
            }
            if (ServerTypes != 0)
            {
                writer.WriteTag(4, WireType.Varint);
                writer.WriteInt32(ServerTypes);
            }
            if (MachineCPU != 0)
            {
                writer.WriteTag(5, WireType.Varint);
                writer.WriteInt32(MachineCPU);
            }
            if (ProcessCPU != 0)
            {
                writer.WriteTag(6, WireType.Varint);
                writer.WriteInt32(ProcessCPU);
            }
            if (MemoryUsage != 0)
            {
                writer.WriteTag(7, WireType.Varint);
                writer.WriteInt32(MemoryUsage);
            }
            if (AvaliableMemory != 0)
            {
                writer.WriteTag(8, WireType.Varint);
                writer.WriteInt32(AvaliableMemory);
            }
            if (FreeMemory != 0)
            {
                writer.WriteTag(9, WireType.Varint);
                writer.WriteInt32(FreeMemory);
            }
            // Each element gets its own tag-11 entry. Null elements are skipped, so the number of
            // entries on the wire can be lower than RunningRooms.Count.
            if (RunningRooms != null && RunningRooms.Count > 0)
            {
                foreach (ServerStatusMessageRunningRoom RunningRoom in RunningRooms)
                {
                    if (RunningRoom != null)
                    {
                        writer.WriteTag(11, WireType.LengthDelimited);
                        writer.WriteMessage(RunningRoom, sizeCacheId);
                    }
                }
            }
            // Same per-element scheme as RunningRooms, under tag 12. Null entries are dropped.
            if (UsedResources != null && UsedResources.Count > 0)
            {
                foreach (ServerStatusMessageUsedResources UsedResource in UsedResources)
                {
                    if (UsedResource != null)
                    {
                        writer.WriteTag(12, WireType.LengthDelimited);
                        writer.WriteMessage(UsedResource, sizeCacheId);
                    }
                }
            }
            // The unsigned counters use WriteUInt32, so the full uint range encodes as a
            // non-negative varint.
            if (APIRequests != 0)
            {
                writer.WriteTag(13, WireType.Varint);
                writer.WriteUInt32(APIRequests);
            }
            if (APIRequestsError != 0)
            {
                writer.WriteTag(14, WireType.Varint);
                writer.WriteUInt32(APIRequestsError);
            }
            if (APIRequestsFailed != 0)
            {
                writer.WriteTag(15, WireType.Varint);
                writer.WriteUInt32(APIRequestsFailed);
            }
            if (APIRequestsExecuting != 0)
            {
                writer.WriteTag(16, WireType.Varint);
                writer.WriteUInt32(APIRequestsExecuting);
            }
            if (APIRequestsQueued != 0)
            {
                writer.WriteTag(17, WireType.Varint);
                writer.WriteUInt32(APIRequestsQueued);
            }
            if (APIRequestsTime != 0)
            {
                writer.WriteTag(18, WireType.Varint);
                writer.WriteUInt32(APIRequestsTime);
            }
            // Under protobuf tag encoding, field numbers 16 and above need a two-byte tag, so
            // fields 16 to 19 each cost one byte more than the lower fields.
            if (ServerUnixTimeUtc != 0)
            {
                writer.WriteTag(19, WireType.Varint);
                writer.WriteInt64(ServerUnixTimeUtc);
            }
        }
        /// <summary>
        /// Fills this instance from the reader until ReadHeader reports no more headers. A scalar
        /// that appears more than once keeps its last value. Repeated fields append, so
        /// deserializing into an instance whose lists already hold items adds to them instead of
        /// replacing them.
        /// </summary>
        public void Deserialize(BlockParser reader)
        {
            int fieldNumber;
            WireType wireType;
            // ReadHeader yields the field number and wire type of the next entry. The loop ends
            // when it returns false, and the fields read so far stay assigned.
            while (reader.ReadHeader(out fieldNumber, out wireType))
            {
                switch (fieldNumber)
                {
                    case 1:
                        // A known field number arriving with an unexpected wire type is rejected
                        // with a SerializationException carrying the field number and name.
                        // Nothing after that point is read.
                        if (wireType == WireType.LengthDelimited)
                        {
                            this.ClusterAccessKey = reader.ReadString();
                        }
                        else { throw new IPB.SerializationException(1, "ClusterAccessKey"); }
                        break;
                    case 2:
                        if (wireType == WireType.LengthDelimited)
                        {
                            this.ServerId = reader.ReadString();
                        }
                        else { throw new IPB.SerializationException(2, "ServerId"); }
                        break;
                    case 3:
                        if (wireType == WireType.Varint)
                        {
                            this.AppDomains = reader.ReadInt32();
                        }
                        else { throw new IPB.SerializationException(3, "AppDomains"); }
                        break;
                    case 4:
                        if (wireType == WireType.Varint)
                        {
                            this.ServerTypes = reader.ReadInt32();
                        }
                        else { throw new IPB.SerializationException(4, "ServerTypes"); }
                        break;
                    case 5:
                        if (wireType == WireType.Varint)
                        {
                            this.MachineCPU = reader.ReadInt32();
                        }
                        else { throw new IPB.SerializationException(5, "MachineCPU"); }
                        break;
                    case 6:
                        if (wireType == WireType.Varint)
                        {
                            this.ProcessCPU = reader.ReadInt32();
                        }
                        else { throw new IPB.SerializationException(6, "ProcessCPU"); }
                        break;
                    case 7:
                        if (wireType == WireType.Varint)
                        {
                            this.MemoryUsage = reader.ReadInt32();
                        }
                        else { throw new IPB.SerializationException(7, "MemoryUsage"); }
                        break;
                    case 8:
                        if (wireType == WireType.Varint)
                        {
                            this.AvaliableMemory = reader.ReadInt32();
                        }
                        else { throw new IPB.SerializationException(8, "AvaliableMemory"); }
                        break;
                    case 9:
                        if (wireType == WireType.Varint)
                        {
                            this.FreeMemory = reader.ReadInt32();
                        }
                        else { throw new IPB.SerializationException(9, "FreeMemory"); }
                        break;
                    case 11:
                        if (wireType == WireType.LengthDelimited)
                        {
                            // The list is created only when a field-11 entry is present. With no
                            // rooms on the wire, RunningRooms stays as it was, which may be null.
                            if (RunningRooms == null) RunningRooms = new List<ServerStatusMessageRunningRoom>();
                            RunningRooms.Add(reader.ReadMessage(new ServerStatusMessageRunningRoom()));
                        }
                        else { throw new IPB.SerializationException(11, "RunningRooms"); }
                        break;
                    case 12:
                        if (wireType == WireType.LengthDelimited)
                        {
                            // Lazily creates the list exactly as for RunningRooms. Each entry is
                            // read into a new ServerStatusMessageUsedResources instance.
                            if (UsedResources == null) UsedResources = new List<ServerStatusMessageUsedResources>();
                            UsedResources.Add(reader.ReadMessage(new ServerStatusMessageUsedResources()));
                        }
                        else { throw new IPB.SerializationException(12, "UsedResources"); }
                        break;
                    case 13:
                        if (wireType == WireType.Varint)
                        {
                            this.APIRequests = reader.ReadUInt32();
                        }
                        else { throw new IPB.SerializationException(13, "APIRequests"); }
                        break;
                    case 14:
                        if (wireType == WireType.Varint)
                        {
                            this.APIRequestsError = reader.ReadUInt32();
                        }
                        else { throw new IPB.SerializationException(14, "APIRequestsError"); }
                        break;
                    case 15:
                        if (wireType == WireType.Varint)
                        {
                            this.APIRequestsFailed = reader.ReadUInt32();
                        }
                        else { throw new IPB.SerializationException(15, "APIRequestsFailed"); }
                        break;
                    case 16:
                        if (wireType == WireType.Varint)
                        {
                            this.APIRequestsExecuting = reader.ReadUInt32();
                        }
                        else { throw new IPB.SerializationException(16, "APIRequestsExecuting"); }
                        break;
                    case 17:
                        if (wireType == WireType.Varint)
                        {
                            this.APIRequestsQueued = reader.ReadUInt32();
                        }
                        else { throw new IPB.SerializationException(17, "APIRequestsQueued"); }
                        break;
                    case 18:
                        if (wireType == WireType.Varint)
                        {
                            this.APIRequestsTime = reader.ReadUInt32();
                        }
                        else { throw new IPB.SerializationException(18, "APIRequestsTime"); }
                        break;
                    case 19:
                        if (wireType == WireType.Varint)
                        {
                            this.ServerUnixTimeUtc = reader.ReadInt64();
                        }
                        else { throw new IPB.SerializationException(19, "ServerUnixTimeUtc"); }
                        break;
                    default:
                        // Unknown field numbers are skipped using their wire type, including the
                        // unused field 10. This lets a newer sender add fields without breaking
                        // this reader.
                        reader.Skip(fieldNumber, wireType); break;
                }
            }
        }
        /// <summary>
        /// Returns the encoded byte length of this message, using the same non-null and non-zero
        /// rules as Serialize so the two stay in agreement. The result is cached against the
        /// sizeCacheId object. If any property changes, a new token object must be used, or the
        /// stale cached size is returned.
        /// </summary>
        public int CalculateSize(object sizeCacheId)
        {
            // The comparison is by object reference, since both sides are typed object. Because
            // cachedSizeId starts as null, a null token on a fresh instance matches at once and
            // returns the initial cachedSize of 0 without summing anything.
            if (cachedSizeId == sizeCacheId)
            {
                return cachedSize;
            }
            // Example under protobuf encoding: ServerId "abc" costs 1 tag byte + 1 length byte + 3
            // = 5. APIRequestsTime 200 costs 2 tag bytes (field 18) + 2 value bytes = 4. With
            // nothing else set, the total is 9.
            int size = 0;
            if (ClusterAccessKey != null)
            {
                size += SizeUtility.GetTagSize(1) + SizeUtility.GetStringSize(ClusterAccessKey);
            }
            if (ServerId != null)
            {
                size += SizeUtility.GetTagSize(2) + SizeUtility.GetStringSize(ServerId);
            }
            if (AppDomains != 0)
            {
                size += SizeUtility.GetTagSize(3) + SizeUtility.GetInt32Size(AppDomains);
            }
            if (ServerTypes != 0)
            {
                size += SizeUtility.GetTagSize(4) + SizeUtility.GetInt32Size(ServerTypes);
            }
            if (MachineCPU != 0)
            {
                size += SizeUtility.GetTagSize(5) + SizeUtility.GetInt32Size(MachineCPU);
            }
            if (ProcessCPU != 0)
            {
                size += SizeUtility.GetTagSize(6) + SizeUtility.GetInt32Size(ProcessCPU);
            }
            if (MemoryUsage != 0)
            {
                size += SizeUtility.GetTagSize(7) + SizeUtility.GetInt32Size(MemoryUsage);
            }
            if (AvaliableMemory != 0)
            {
                size += SizeUtility.GetTagSize(8) + SizeUtility.GetInt32Size(AvaliableMemory);
            }
            if (FreeMemory != 0)
            {
                size += SizeUtility.GetTagSize(9) + SizeUtility.GetInt32Size(FreeMemory);
            }
            if (RunningRooms != null && RunningRooms.Count > 0)
            {
                foreach (ServerStatusMessageRunningRoom RunningRoom in RunningRooms)
                {
                    if (RunningRoom != null)
                    {
                        // Each child is sized with the same token, so a child reached twice in one
                        // pass reuses its own cached size. GetMessageSize covers the child's
                        // payload, and the tag is added separately.
                        size += SizeUtility.GetTagSize(11) + SizeUtility.GetMessageSize(RunningRoom, sizeCacheId);
                    }
                }
            }
            if (UsedResources != null && UsedResources.Count > 0)
            {
                foreach (ServerStatusMessageUsedResources UsedResource in UsedResources)
                {
                    if (UsedResource != null)
                    {
                        size += SizeUtility.GetTagSize(12) + SizeUtility.GetMessageSize(UsedResource, sizeCacheId);
                    }
                }
            }
            // These checks mirror the Serialize conditions for fields 13 to 18 one for one. A
            // field added to one method and not the other would make the computed length disagree
            // with the bytes written.
            if (APIRequests != 0)
            {
                size += SizeUtility.GetTagSize(13) + SizeUtility.GetUInt32Size(APIRequests);
            }
            if (APIRequestsError != 0)
            {
                size += SizeUtility.GetTagSize(14) + SizeUtility.GetUInt32Size(APIRequestsError);
            }
            if (APIRequestsFailed != 0)
            {
                size += SizeUtility.GetTagSize(15) + SizeUtility.GetUInt32Size(APIRequestsFailed);
            }
            if (APIRequestsExecuting != 0)
            {
                size += SizeUtility.GetTagSize(16) + SizeUtility.GetUInt32Size(APIRequestsExecuting);
            }
            if (APIRequestsQueued != 0)
            {
                size += SizeUtility.GetTagSize(17) + SizeUtility.GetUInt32Size(APIRequestsQueued);
            }
            if (APIRequestsTime != 0)
            {
                size += SizeUtility.GetTagSize(18) + SizeUtility.GetUInt32Size(APIRequestsTime);
            }
            if (ServerUnixTimeUtc != 0)
            {
                size += SizeUtility.GetTagSize(19) + SizeUtility.GetInt64Size(ServerUnixTimeUtc);
            }

            // The token and size are stored only after a full computation. The next call with this
            // same token object skips all the work above.
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return cachedSize;
        }

        /// <summary>
        /// Cache state for CalculateSize. It holds no lock, so concurrent size passes on one
        /// instance with different tokens overwrite each other's cached values.
        /// </summary>
        private object cachedSizeId = null;
        private int cachedSize = 0;
        #endregion
    }
    #endregion
    #region ServerStatusMessageRunningRoom
    /// <summary>
    /// Describes one room in the status report: its id, its player count, its key/value data
    /// entries, and lists of user ids and player tokens. It uses the same encode, decode and size
    /// pattern as its parent, with fields 1 to 5.
    /// </summary>
    public class ServerStatusMessageRunningRoom : INETSerializable
    {
        #region Properties
        /// <summary>
        /// Written as field 1 (length-delimited) when it is not null.
        /// </summary>
        private string _ExtendedRoomId;
public string ExtendedRoomId
        {
            get { return _ExtendedRoomId; }
            set { _ExtendedRoomId = value; }
        }
        /// <summary>
        /// Written as field 2 (varint) and omitted when 0.
        /// </summary>
        private int _OnlineCount;
public int OnlineCount
        {
            get { return _OnlineCount; }
            set { _OnlineCount = value; }
        }
        /// <summary>
        /// Each element is a PlayerIOChannel.KeyValuePair message and is written as its own
        /// length-delimited field-3 entry.
        /// </summary>
        private List<RoomData> _RoomDatas;
public List<RoomData> RoomDatas
        {
            get { return _RoomDatas; }
            set { _RoomDatas = value; }
        }
        /// <summary>
        /// Each id is written under its own field-4 varint tag rather than as one packed block.
        /// </summary>
        private List<uint> _OnlineUserIds;
public List<uint> OnlineUserIds
        {
            get { return _OnlineUserIds; }
            set { _OnlineUserIds = value; }
        }
        /// <summary>
        /// Each token is written as a separate field-5 string entry.
        /// </summary>
        private List<string> _OnlinePlayerTokens;
public List<string> OnlinePlayerTokens
        {
            get { return _OnlinePlayerTokens; }
            set { _OnlinePlayerTokens = value; }
        }
        #endregion
        #region Serialize, Deserialize, CalculateSize
        /// <summary>
        /// Writes fields 1 to 5 in order. Child KeyValuePair messages receive the same sizeCacheId
        /// given here.
        /// </summary>
        public void Serialize(PBWriter writer, object sizeCacheId)
        {
            if (ExtendedRoomId != null)
            {
                writer.WriteTag(1, WireType.LengthDelimited);
                writer.WriteString(ExtendedRoomId);
            }
            if (OnlineCount != 0)
            {
                writer.WriteTag(2, WireType.Varint);
                writer.WriteInt32(OnlineCount);
            }
            // Null RoomData entries are skipped and the remaining entries keep their list order.
            if (RoomDatas != null && RoomDatas.Count > 0)
            {
                foreach (RoomData RoomData in RoomDatas)
                {
                    if (RoomData != null)
                    {
                        writer.WriteTag(3, WireType.LengthDelimited);
                        writer.WriteMessage(RoomData, sizeCacheId);
                    }
                }
            }
            // No null check is needed because the elements are uint values. Every element is
            // written, including zeros, unlike the scalar fields, which drop 0.
            if (OnlineUserIds != null && OnlineUserIds.Count > 0)
            {
                foreach (uint OnlineUserId in OnlineUserIds)
                {
                    writer.WriteTag(4, WireType.Varint);
                    writer.WriteUInt32(OnlineUserId);
                }
            }
            // Null tokens are dropped, while empty strings are written.
            if (OnlinePlayerTokens != null && OnlinePlayerTokens.Count > 0)
            {
                foreach (string OnlinePlayerToken in OnlinePlayerTokens)
                {
                    if (OnlinePlayerToken != null)
                    {
                        writer.WriteTag(5, WireType.LengthDelimited);
                        writer.WriteString(OnlinePlayerToken);
                    }
                }
            }
        }
        /// <summary>
        /// Reads ExtendedRoomId and OnlineCount as scalars, where the last occurrence wins, and
        /// appends entries for fields 3 to 5. A wrong wire type on a known field throws, and
        /// unknown fields are skipped.
        /// </summary>
        public void Deserialize(BlockParser reader)
        {
            int fieldNumber;
            WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType))
            {
                switch (fieldNumber)
                {
                    case 1:
                        if (wireType == WireType.LengthDelimited)
                        {
                            this.ExtendedRoomId = reader.ReadString();
                        }
                        else { throw new IPB.SerializationException(1, "ExtendedRoomId"); }
                        break;
                    case 2:
                        if (wireType == WireType.Varint)
                        {
                            this.OnlineCount = reader.ReadInt32();
                        }
                        else { throw new IPB.SerializationException(2, "OnlineCount"); }
                        break;
                    case 3:
                        if (wireType == WireType.LengthDelimited)
                        {
                            // Each field-3 entry is decoded into a new KeyValuePair instance and
                            // appended. The list is created on the first entry.
                            if (RoomDatas == null) RoomDatas = new List<RoomData>();
                            RoomDatas.Add(reader.ReadMessage(new RoomData()));
                        }
                        else { throw new IPB.SerializationException(3, "RoomData"); }
                        break;
                    case 4:
                        if (wireType == WireType.Varint)
                        {
                            // Each field-4 varint adds one id in wire order. A packed
                            // length-delimited block for field 4 is rejected by the wire-type
                            // check.
                            if (OnlineUserIds == null) OnlineUserIds = new List<uint>();
                            OnlineUserIds.Add(reader.ReadUInt32());
                        }
                        else { throw new IPB.SerializationException(4, "OnlineUserIds"); }
                        break;
                    case 5:
                        if (wireType == WireType.LengthDelimited)
                        {
                            // Each field-5 entry adds one string. An empty entry adds an empty
                            // string, never null.
                            if (OnlinePlayerTokens == null) OnlinePlayerTokens = new List<string>();
                            OnlinePlayerTokens.Add(reader.ReadString());
                        }
                        else { throw new IPB.SerializationException(5, "OnlinePlayerTokens"); }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType); break;
                }
            }
        }
        /// <summary>
        /// Mirrors Serialize element by element and caches the total per token, as in
        /// ServerStatusMessage. Example under protobuf encoding: OnlineUserIds [1, 300] adds (1 tag
        /// + 1) + (1 tag + 2) = 5 bytes.
        /// </summary>
        public int CalculateSize(object sizeCacheId)
        {
            if (cachedSizeId == sizeCacheId)
            {
                return cachedSize;
            }
            int size = 0;
            if (ExtendedRoomId != null)
            {
                size += SizeUtility.GetTagSize(1) + SizeUtility.GetStringSize(ExtendedRoomId);
            }
            if (OnlineCount != 0)
            {
                size += SizeUtility.GetTagSize(2) + SizeUtility.GetInt32Size(OnlineCount);
            }
            if (RoomDatas != null && RoomDatas.Count > 0)
            {
                foreach (RoomData RoomData in RoomDatas)
                {
                    if (RoomData != null)
                    {
                        // The nested KeyValuePair sizes are computed with the caller's token, so
                        // they line up with the sizes used while writing.
                        size += SizeUtility.GetTagSize(3) + SizeUtility.GetMessageSize(RoomData, sizeCacheId);
                    }
                }
            }
            if (OnlineUserIds != null && OnlineUserIds.Count > 0)
            {
                foreach (uint OnlineUserId in OnlineUserIds)
                {
                    // Zero ids are counted here as well, matching Serialize, which writes them.
                    size += SizeUtility.GetTagSize(4) + SizeUtility.GetUInt32Size(OnlineUserId);
                }
            }
            if (OnlinePlayerTokens != null && OnlinePlayerTokens.Count > 0)
            {
                foreach (string OnlinePlayerToken in OnlinePlayerTokens)
                {
                    if (OnlinePlayerToken != null)
                    {
                        size += SizeUtility.GetTagSize(5) + SizeUtility.GetStringSize(OnlinePlayerToken);
                    }
                }
            }

            // The result is stored only when the sum is complete. Later calls with the same token
            // return it even if the lists have changed since.
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return cachedSize;
        }

        /// <summary>
        /// Per-instance size cache for this class, with the same reference-comparison rules as in
        /// ServerStatusMessage.
        /// </summary>
        private object cachedSizeId = null;
        private int cachedSize = 0;
        #endregion
    }
    #endregion
    #region ServerStatusMessageUsedResources
    public partial class ServerStatusMessageUsedResources : INETSerializable
    {
        #region Properties
        /// <summary>
        /// Resource counters for one entry of ServerStatusMessage.UsedResources, each a plain
        /// get/set over its own private field with no validation. All are unsigned except
        /// ExecutionTimeInTicks, which is a long.
        /// </summary>
        private uint _SimulationsPerSecond;
public uint SimulationsPerSecond
        {
            get { return _SimulationsPerSecond; }
            set { _SimulationsPerSecond = value; }
        }
        /// <summary>
        /// The only signed 64-bit value in this record, so unlike the uint counters it can hold
        /// negative numbers.
        /// </summary>
        private long _ExecutionTimeInTicks;
public long ExecutionTimeInTicks
        {
            get { return _ExecutionTimeInTicks; }
            set { _ExecutionTimeInTicks = value; }
        }
        private uint _SimulationTime;
public uint SimulationTime
        {
            get { return _SimulationTime; }
            set { _SimulationTime = value; }
        }
        private uint _BroadcastTime;
public uint BroadcastTime
        {
            get { return _BroadcastTime; }
            set { _BroadcastTime = value; }
        }
        private uint _CallbackTime;
public uint CallbackTime
        {
            get { return _CallbackTime; }
            set { _CallbackTime = value; }
        }
        private uint _CallbackCalls;
public uint CallbackCalls
        {
            get { return _CallbackCalls; }
            set { _CallbackCalls = value; }
        }
        /// <summary>
        /// CallbackTimeAvg, CallbackTimeLast, CallbackTimeMax and CallbackTimeMin are independent
        /// values. Nothing here keeps Min at or below Avg, or Avg at or below Max.
        /// </summary>
        private uint _CallbackTimeAvg;
public uint CallbackTimeAvg
        {
            get { return _CallbackTimeAvg; }
            set { _CallbackTimeAvg = value; }
        }
        private uint _CallbackTimeLast;
public uint CallbackTimeLast
        {
            get { return _CallbackTimeLast; }
            set { _CallbackTimeLast = value; }
        }
        private uint _CallbackTimeMax;
public uint CallbackTimeMax
        {
            get { return _CallbackTimeMax; }
            set { _CallbackTimeMax = value; }
        }
        private uint _CallbackTimeMin;
public uint CallbackTimeMin
        {
            get { return _CallbackTimeMin; }
            set { _CallbackTimeMin = value; }
        }
        private uint _MessagesIn;
public uint MessagesIn
        {
            get { return _MessagesIn; }
            set { _MessagesIn = value; }
        }
        private uint _MessagesOut;
public uint MessagesOut
        {
            get { return _MessagesOut; }
            set { _MessagesOut = value; }
        }
        private uint _IOTasks;
public uint IOTasks
        {
            get { return _IOTasks; }
            set { _IOTasks = value; }
        }
        private uint _WebCommPerSecond;
public uint WebCommPerSecond
        {
            get { return _WebCommPerSecond; }
            set { _WebCommPerSecond = value; }
        }
        /// <summary>
        /// DatabaseWrites and DatabaseWritesUnbuffered are set separately, and no relation between
        /// the two is enforced.
        /// </summary>
        private uint _DatabaseWrites;
public uint DatabaseWrites
        {
            get { return _DatabaseWrites; }
            set { _DatabaseWrites = value; }
        }
        private uint _DatabaseWritesUnbuffered;
public uint DatabaseWritesUnbuffered
        {
            get { return _DatabaseWritesUnbuffered; }
            set { _DatabaseWritesUnbuffered = value; }
        }
        #endregion
    }
    #endregion
    }
}
