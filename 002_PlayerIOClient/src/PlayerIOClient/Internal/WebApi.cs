/*
 * Defines request and reply messages for a tag-based binary wire format, plus typed callers that
 * send them over PlayerIOChannel. Each message class implements IProto with three matching parts.
 * Serialize writes every set field as a tag and a value. Deserialize loops over tag headers and
 * fills fields. CalculateSize sums the same tags and values and caches the result per size-cache
 * token. Each caller copies its public fields into an input message, passes it with a fixed number
 * to Channel.Call, and turns the reply into its own result type through an abstract Convert,
 * either by blocking or through callbacks.
 */
namespace PlayerIOClient.Internal
{
    using WebApi = PlayerIOChannel;
    using IProto = MPB.IMessage;
    using ProtoBuf = MPB.ProtocolErrors;
    using System;
    using System.Collections.Generic;
    using PlayerIOClient.Internal.MPB;

    public abstract partial class PlayerIOChannel
    {
        public partial class ServerStatusMessageUsedResources : IProto
        {
            /// <summary>
            /// Writes only fields whose value differs from the type's default, so a zero counter
            /// adds no bytes at all. Fields go out in the order below (1, 2, 3, 4, 10, 11, 5, 6,
            /// 14, 15, 16, 17, 7, 8, 12, 9), not sorted by tag. Deserialize dispatches on the tag
            /// number, so this order does not affect reading. Every field here uses the Varint wire
            /// type, and CalculateSize must test the same conditions so its total matches what this
            /// method emits.
            /// </summary>
            public void Serialize(Writer writer, object sizeCacheId)
            {
                // Example: with GameId 0 nothing is written for tag 1, and a fresh instance
                // reading the result keeps GameId at 0. With GameId 7, the tag 1 header goes out
                // as Varint, followed by the value 7.
                if (GameId != default(uint))
                {
                    writer.WriteTag(1, WireType.Varint);
                    writer.WriteUInt32(this.GameId);
                }
                
                // CodeTicks is the only long in this message. It goes through WriteInt64 here,
                // ReadInt64 in Deserialize and GetInt64Size in CalculateSize, and all three must
                // stay on the 64-bit calls together.
                if (CodeTicks != default(long))
                {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteInt64(this.CodeTicks);
                }
                
                if (ServerToClientBytesSent != default(uint))
                {
                    writer.WriteTag(3, WireType.Varint);
                    writer.WriteUInt32(this.ServerToClientBytesSent);
                }
                
                if (ServerToClientBytesReceived != default(uint))
                {
                    writer.WriteTag(4, WireType.Varint);
                    writer.WriteUInt32(this.ServerToClientBytesReceived);
                }
                
                // Tags 10 and 11 are emitted between 4 and 5. Any new field needs a number not
                // already used in this class, because a clash would send two fields into one
                // switch case.
                if (ServerToClientMessagesSent != default(uint))
                {
                    writer.WriteTag(10, WireType.Varint);
                    writer.WriteUInt32(this.ServerToClientMessagesSent);
                }
                
                if (ServerToClientMessagesReceived != default(uint))
                {
                    writer.WriteTag(11, WireType.Varint);
                    writer.WriteUInt32(this.ServerToClientMessagesReceived);
                }
                
                if (ServerToWebserviceBytesSent != default(uint))
                {
                    writer.WriteTag(5, WireType.Varint);
                    writer.WriteUInt32(this.ServerToWebserviceBytesSent);
                }
                
                if (ServerToWebserviceBytesReceived != default(uint))
                {
                    writer.WriteTag(6, WireType.Varint);
                    writer.WriteUInt32(this.ServerToWebserviceBytesReceived);
                }
                
                // Tags 14 to 17 follow 6 in the output. Their numbers must match the cases in
                // Deserialize and the branches in CalculateSize exactly.
                if (ServerToWebserviceRequests != default(uint))
                {
                    writer.WriteTag(14, WireType.Varint);
                    writer.WriteUInt32(this.ServerToWebserviceRequests);
                }
                
                if (ServerToWebserviceRequestsError != default(uint))
                {
                    writer.WriteTag(15, WireType.Varint);
                    writer.WriteUInt32(this.ServerToWebserviceRequestsError);
                }
                
                if (ServerToWebserviceRequestsFailed != default(uint))
                {
                    writer.WriteTag(16, WireType.Varint);
                    writer.WriteUInt32(this.ServerToWebserviceRequestsFailed);
                }
                
                if (ServerToWebserviceRequestsTime != default(uint))
                {
                    writer.WriteTag(17, WireType.Varint);
                    writer.WriteUInt32(this.ServerToWebserviceRequestsTime);
                }
                
                // The external-site group uses tags 7, 8 and 12. Tag 12 is written third even
                // though 9, 10 and 11 sit between the numbers.
                if (ServerToExternalSiteBytesSent != default(uint))
                {
                    writer.WriteTag(7, WireType.Varint);
                    writer.WriteUInt32(this.ServerToExternalSiteBytesSent);
                }
                
                if (ServerToExternalSiteBytesReceived != default(uint))
                {
                    writer.WriteTag(8, WireType.Varint);
                    writer.WriteUInt32(this.ServerToExternalSiteBytesReceived);
                }
                
                if (ServerToExternalSiteRequests != default(uint))
                {
                    writer.WriteTag(12, WireType.Varint);
                    writer.WriteUInt32(this.ServerToExternalSiteRequests);
                }
                
                // ServerCPUAborts is written last but carries tag 9. The tag, not the position, is
                // what identifies it to a reader.
                if (ServerCPUAborts != default(uint))
                {
                    writer.WriteTag(9, WireType.Varint);
                    writer.WriteUInt32(this.ServerCPUAborts);
                }
            }
            
            /// <summary>
            /// Reads header after header until ReadHeader returns false, storing each known field
            /// as it arrives. A field that appears twice keeps the later value. A field absent from
            /// the input keeps whatever this instance already held, so reading into a reused
            /// instance can leave earlier counts in place.
            /// </summary>
            public void Deserialize(Reader reader)
            {
                int tag;
                WireType type;
                // Each case below either reads the field's payload, skips it or throws. The reader
                // is therefore positioned at the next header when the loop repeats.
                while (reader.ReadHeader(out tag, out type))
                {
                    switch (tag)
                    {
                        case 1:
                            // A known tag arriving with a non-Varint wire type is rejected with
                            // ProtocolInvalidException, carrying the tag and field name. It is not
                            // skipped, so a type mismatch on a known field stops the whole read.
                            if (type == WireType.Varint)
                            {
                                this.GameId = (uint)reader.ReadUInt32();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(1, "GameId");
                            }
                            
                            break;
                        case 2:
                            if (type == WireType.Varint)
                            {
                                // Read with ReadInt64 to match WriteInt64 in Serialize; a 32-bit
                                // read here would not match a 64-bit value on the wire.
                                this.CodeTicks = (long)reader.ReadInt64();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(2, "CodeTicks");
                            }
                            
                            break;
                        case 3:
                            if (type == WireType.Varint)
                            {
                                this.ServerToClientBytesSent = (uint)reader.ReadUInt32();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(3, "ServerToClientBytesSent");
                            }
                            
                            break;
                        case 4:
                            if (type == WireType.Varint)
                            {
                                this.ServerToClientBytesReceived = (uint)reader.ReadUInt32();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(4, "ServerToClientBytesReceived");
                            }
                            
                            break;
                        case 10:
                            if (type == WireType.Varint)
                            {
                                this.ServerToClientMessagesSent = (uint)reader.ReadUInt32();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(10, "ServerToClientMessagesSent");
                            }
                            
                            break;
                        case 11:
                            if (type == WireType.Varint)
                            {
                                this.ServerToClientMessagesReceived = (uint)reader.ReadUInt32();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(11, "ServerToClientMessagesReceived");
                            }
                            
                            break;
                        case 5:
                            if (type == WireType.Varint)
                            {
                                this.ServerToWebserviceBytesSent = (uint)reader.ReadUInt32();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(5, "ServerToWebserviceBytesSent");
                            }
                            
                            break;
                        case 6:
                            if (type == WireType.Varint)
                            {
                                this.ServerToWebserviceBytesReceived = (uint)reader.ReadUInt32();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(6, "ServerToWebserviceBytesReceived");
                            }
                            
                            break;
                        case 14:
                            if (type == WireType.Varint)
                            {
                                this.ServerToWebserviceRequests = (uint)reader.ReadUInt32();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(14, "ServerToWebserviceRequests");
                            }
                            
                            break;
                        case 15:
                            if (type == WireType.Varint)
                            {
                                this.ServerToWebserviceRequestsError = (uint)reader.ReadUInt32();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(15, "ServerToWebserviceRequestsError");
                            }
                            
                            break;
                        case 16:
                            if (type == WireType.Varint)
                            {
                                this.ServerToWebserviceRequestsFailed = (uint)reader.ReadUInt32();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(16, "ServerToWebserviceRequestsFailed");
                            }
                            
                            break;
                        case 17:
                            if (type == WireType.Varint)
                            {
                                this.ServerToWebserviceRequestsTime = (uint)reader.ReadUInt32();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(17, "ServerToWebserviceRequestsTime");
                            }
                            
                            break;
                        case 7:
                            if (type == WireType.Varint)
                            {
                                this.ServerToExternalSiteBytesSent = (uint)reader.ReadUInt32();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(7, "ServerToExternalSiteBytesSent");
                            }
                            
                            break;
                        case 8:
                            if (type == WireType.Varint)
                            {
                                this.ServerToExternalSiteBytesReceived = (uint)reader.ReadUInt32();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(8, "ServerToExternalSiteBytesReceived");
                            }
                            
                            break;
                        case 12:
                            if (type == WireType.Varint)
                            {
                                this.ServerToExternalSiteRequests = (uint)reader.ReadUInt32();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(12, "ServerToExternalSiteRequests");
                            }
                            
                            break;
                        case 9:
                            if (type == WireType.Varint)
                            {
                                this.ServerCPUAborts = (uint)reader.ReadUInt32();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(9, "ServerCPUAborts");
                            }
                            
                            break;
                        // Unknown tags are passed to Skip with their wire type, so input carrying
                        // fields this class does not know still reads. Only the tags listed above
                        // are type-checked.
                        default:
                            reader.Skip(tag, type);
                            break;
                    }
                }
            }
            
            /// <summary>
            /// Token for which cachedSize was last computed. It starts as null and is compared by
            /// reference in CalculateSize.
            /// </summary>
            private object cachedSizeId = null;
            /// <summary>
            /// Byte count from the last full computation. It is only returned while the caller
            /// passes the same token object as cachedSizeId.
            /// </summary>
            private int cachedSize = 0;
            /// <summary>
            /// Returns the encoded length of this message by adding tag size plus value size for
            /// each non-default field, under the same conditions Serialize uses. When called again
            /// with the same token object, it returns the stored number without reading the fields.
            /// A property changed after the first call is therefore not reflected until a different
            /// token is passed.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                // Object == object compares references, so only the identical token instance hits
                // the cache. A distinct object, even one that looks equal, forces a full recount.
                if (this.cachedSizeId == sizeCacheId)
                {
                    return this.cachedSize;
                }
                else
                {
                    int outerSize = 0;
                    if (GameId != default(uint))
                    {
                        // Example: with only GameId and ServerCPUAborts non-zero, the total is
                        // GetTagSize(1) + GetUInt32Size(GameId) + GetTagSize(9) +
                        // GetUInt32Size(ServerCPUAborts). Every other branch adds nothing.
                        outerSize = outerSize + SizeCalculator.GetTagSize(1) + SizeCalculator.GetUInt32Size(this.GameId);
                    }
                    
                    if (CodeTicks != default(long))
                    {
                        // Uses GetInt64Size for the long field, matching WriteInt64 in Serialize.
                        outerSize = outerSize + SizeCalculator.GetTagSize(2) + SizeCalculator.GetInt64Size(this.CodeTicks);
                    }
                    
                    if (ServerToClientBytesSent != default(uint))
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(3) + SizeCalculator.GetUInt32Size(this.ServerToClientBytesSent);
                    }
                    
                    if (ServerToClientBytesReceived != default(uint))
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(4) + SizeCalculator.GetUInt32Size(this.ServerToClientBytesReceived);
                    }
                    
                    if (ServerToClientMessagesSent != default(uint))
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(10) + SizeCalculator.GetUInt32Size(this.ServerToClientMessagesSent);
                    }
                    
                    if (ServerToClientMessagesReceived != default(uint))
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(11) + SizeCalculator.GetUInt32Size(this.ServerToClientMessagesReceived);
                    }
                    
                    if (ServerToWebserviceBytesSent != default(uint))
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(5) + SizeCalculator.GetUInt32Size(this.ServerToWebserviceBytesSent);
                    }
                    
                    if (ServerToWebserviceBytesReceived != default(uint))
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(6) + SizeCalculator.GetUInt32Size(this.ServerToWebserviceBytesReceived);
                    }
                    
                    if (ServerToWebserviceRequests != default(uint))
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(14) + SizeCalculator.GetUInt32Size(this.ServerToWebserviceRequests);
                    }
                    
                    if (ServerToWebserviceRequestsError != default(uint))
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(15) + SizeCalculator.GetUInt32Size(this.ServerToWebserviceRequestsError);
                    }
                    
                    if (ServerToWebserviceRequestsFailed != default(uint))
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(16) + SizeCalculator.GetUInt32Size(this.ServerToWebserviceRequestsFailed);
                    }
                    
                    if (ServerToWebserviceRequestsTime != default(uint))
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(17) + SizeCalculator.GetUInt32Size(this.ServerToWebserviceRequestsTime);
                    }
                    
                    if (ServerToExternalSiteBytesSent != default(uint))
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(7) + SizeCalculator.GetUInt32Size(this.ServerToExternalSiteBytesSent);
                    }
                    
                    if (ServerToExternalSiteBytesReceived != default(uint))
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(8) + SizeCalculator.GetUInt32Size(this.ServerToExternalSiteBytesReceived);
                    }
                    
                    if (ServerToExternalSiteRequests != default(uint))
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(12) + SizeCalculator.GetUInt32Size(this.ServerToExternalSiteRequests);
                    }
                    
                    if (ServerCPUAborts != default(uint))
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(9) + SizeCalculator.GetUInt32Size(this.ServerCPUAborts);
                    }
                    
                    // Token and total are stored together only after the full sum. A later call
                    // with this same token returns this total.
                    this.cachedSizeId = sizeCacheId;
                    this.cachedSize = outerSize;
                    return outerSize;
                }
            }
        }
        
        /// <summary>
        /// Reply message with a State string at tag 1 and a repeated string, APIEndpoints, at tag
        /// 2. Each endpoint is written as its own tag 2 record rather than as one packed block.
        /// </summary>
        public class GetLiveMetricsOutput : IProto
        {
            public string State { get; set; }
            
            public List<string> APIEndpoints { get; set; }
            
            public void Serialize(Writer writer, object sizeCacheId)
            {
                // The check is on null only, so a null State is omitted while an empty string is
                // still written with its tag.
                if (State != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.State);
                }
                
                // Each non-null entry gets its own tag 2 record and null entries are dropped. For
                // example, ["a", null, "b"] goes out as two records and reads back as ["a", "b"].
                if (APIEndpoints != null && APIEndpoints.Count > 0)
                {
                    foreach (var str in this.APIEndpoints)
                    {
                        if (str != null)
                        {
                            writer.WriteTag(2, WireType.LengthDelimited);
                            writer.WriteString(str);
                        }
                    }
                }
            }
            
            public void Deserialize(Reader reader)
            {
                int tag;
                WireType type;
                // Tag 1 may arrive any number of times, with the last one winning. Tag 2 records
                // accumulate in arrival order.
                while (reader.ReadHeader(out tag, out type))
                {
                    switch (tag)
                    {
                        case 1:
                            if (type == WireType.LengthDelimited)
                            {
                                this.State = (string)reader.ReadString();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(1, "State");
                            }
                            
                            break;
                        case 2:
                            if (type == WireType.LengthDelimited)
                            {
                                // The list is created only when the first tag 2 record arrives. A
                                // reply with no endpoints leaves APIEndpoints as it was, null on a
                                // new instance rather than empty, so readers of this property must
                                // handle null.
                                if (this.APIEndpoints == null)
                                {
                                    this.APIEndpoints = new List<string>();
                                }
                                
                                // Entries are appended. Reading into an instance whose list
                                // already holds values adds to them instead of replacing them.
                                this.APIEndpoints.Add((string)reader.ReadString());
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(2, "APIEndpoints");
                            }
                            
                            break;
                        default:
                            reader.Skip(tag, type);
                            break;
                    }
                }
            }
            
            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Size follows the same rules as Serialize: State counts only when non-null, and each
            /// non-null endpoint adds one tag 2 plus its string size.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId)
                {
                    return this.cachedSize;
                }
                else
                {
                    int outerSize = 0;
                    if (State != null)
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(this.State);
                    }
                    
                    // Skips null entries exactly as Serialize does; counting them would make the
                    // total larger than the bytes written.
                    if (APIEndpoints != null && APIEndpoints.Count > 0)
                    {
                        foreach (var str in this.APIEndpoints)
                        {
                            if (str != null)
                            {
                                outerSize = outerSize + SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(str);
                            }
                        }
                    }
                    
                    this.cachedSizeId = sizeCacheId;
                    this.cachedSize = outerSize;
                    return outerSize;
                }
            }
        }
        
        /// <summary>
        /// Base for sending a server status report through Channel. Subclasses fill the public
        /// fields and supply Convert. Call and CallAsync copy those fields into a new
        /// ServerStatusMessage, send it with the number 510, and map the GetLiveMetricsOutput reply
        /// to T.
        /// </summary>
        public abstract class GetLiveMetricsCaller<T>
        {
            /// <summary>
            /// Must be set before Call or CallAsync, because both dereference it directly.
            /// </summary>
            public WebApi Channel;
            /// <summary>
            /// Saved by CallAsync and read by success once the reply has been converted.
            /// </summary>
            private Callback<T> onSuccess;
            public string ClusterAccessKey;
            public string ServerId;
            public int AppDomains;
            public int ServerTypes;
            public int MachineCPU;
            public int ProcessCPU;
            public int MemoryUsage;
            public int AvaliableMemory;
            public int FreeMemory;
            /// <summary>
            /// Both lists are handed to the outgoing message as they are at call time, so their
            /// contents when Call runs are what gets sent.
            /// </summary>
            public List<WebApi.ServerStatusMessageRunningRoom> RunningRooms;
            public List<WebApi.ServerStatusMessageUsedResources> UsedResources;
            public uint APIRequests;
            public uint APIRequestsError;
            public uint APIRequestsFailed;
            public uint APIRequestsExecuting;
            public uint APIRequestsQueued;
            public uint APIRequestsTime;
            public long ServerUnixTimeUtc;
            /// <summary>
            /// Maps the reply to T. It runs on both the blocking path and the callback path, so it
            /// should not depend on which one invoked it.
            /// </summary>
            public abstract T Convert(WebApi.GetLiveMetricsOutput output);
            
            /// <summary>
            /// Blocking path: builds the message from the current field values, sends it through
            /// Channel.Call without callbacks, and converts the returned output. It does not read
            /// or set inUse, so it does not block a later CallAsync.
            /// </summary>
            public T Call()
            {
                return Convert(Channel.Call<WebApi.ServerStatusMessage, WebApi.GetLiveMetricsOutput, PlayerIOError>(510, new WebApi.ServerStatusMessage()
                {
                    ClusterAccessKey = ClusterAccessKey,
                    ServerId = ServerId,
                    AppDomains = AppDomains,
                    ServerTypes = ServerTypes,
                    MachineCPU = MachineCPU,
                    ProcessCPU = ProcessCPU,
                    MemoryUsage = MemoryUsage,
                    AvaliableMemory = AvaliableMemory,
                    FreeMemory = FreeMemory,
                    RunningRooms = RunningRooms,
                    UsedResources = UsedResources,
                    APIRequests = APIRequests,
                    APIRequestsError = APIRequestsError,
                    APIRequestsFailed = APIRequestsFailed,
                    APIRequestsExecuting = APIRequestsExecuting,
                    APIRequestsQueued = APIRequestsQueued,
                    APIRequestsTime = APIRequestsTime,
                    ServerUnixTimeUtc = ServerUnixTimeUtc,
                }));
            }
            /// <summary>
            /// Guards CallAsync so a second request on the same instance cannot overwrite
            /// onSuccess. Once set, any later CallAsync on this instance throws.
            /// </summary>
            private bool inUse = false;
            /// <summary>
            /// Callback path: records onSuccess, then sends the built message with success as the
            /// reply handler. onError goes straight to the channel, so error results bypass Convert
            /// entirely.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                if (!this.inUse)
                {
                    // inUse and onSuccess are set before the channel is called because success
                    // reads onSuccess. The callback must be in place before any reply can be
                    // handled.
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<WebApi.ServerStatusMessage, WebApi.GetLiveMetricsOutput, PlayerIOError>(510, new WebApi.ServerStatusMessage()
                    {
                        ClusterAccessKey = ClusterAccessKey,
                        ServerId = ServerId,
                        AppDomains = AppDomains,
                        ServerTypes = ServerTypes,
                        MachineCPU = MachineCPU,
                        ProcessCPU = ProcessCPU,
                        MemoryUsage = MemoryUsage,
                        AvaliableMemory = AvaliableMemory,
                        FreeMemory = FreeMemory,
                        RunningRooms = RunningRooms,
                        UsedResources = UsedResources,
                        APIRequests = APIRequests,
                        APIRequestsError = APIRequestsError,
                        APIRequestsFailed = APIRequestsFailed,
                        APIRequestsExecuting = APIRequestsExecuting,
                        APIRequestsQueued = APIRequestsQueued,
                        APIRequestsTime = APIRequestsTime,
                        ServerUnixTimeUtc = ServerUnixTimeUtc,
                    }, this.success, onError);
                }
                else
                {
                    // Thrown synchronously, before anything is sent, when this instance has
                    // already accepted a CallAsync.
                    throw new Exception("Caller already in use");
                }
            }
            
            /// <summary>
            /// Reply handler passed to the channel. It converts first, then invokes onSuccess only
            /// if one was supplied, so Convert still runs when the callback is null.
            /// </summary>
            private void success(WebApi.GetLiveMetricsOutput output)
            {
                T a = Convert(output);
                if (this.onSuccess != null)this.onSuccess(a);
            }
        }
        
        /// <summary>
        /// Request message with two optional strings: ClusterAccessKey at tag 1 and GameCodeId at
        /// tag 2. A null value means the field is left out of the encoding.
        /// </summary>
        public class GetFileUrlsInput : IProto
        {
            public string ClusterAccessKey { get; set; }
            
            public string GameCodeId { get; set; }
            
            /// <summary>
            /// Writes tag 1 before tag 2; each field is skipped only when null, so empty strings
            /// are still sent.
            /// </summary>
            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (ClusterAccessKey != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.ClusterAccessKey);
                }
                
                if (GameCodeId != null)
                {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(this.GameCodeId);
                }
            }
            
            /// <summary>
            /// Reads tags 1 and 2 in any order. A repeated tag overwrites the earlier value, a
            /// wrong wire type throws, and unknown tags are skipped.
            /// </summary>
            public void Deserialize(Reader reader)
            {
                int tag;
                WireType type;
                while (reader.ReadHeader(out tag, out type))
                {
                    switch (tag)
                    {
                        case 1:
                            if (type == WireType.LengthDelimited)
                            {
                                this.ClusterAccessKey = (string)reader.ReadString();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(1, "ClusterAccessKey");
                            }
                            
                            break;
                        case 2:
                            if (type == WireType.LengthDelimited)
                            {
                                this.GameCodeId = (string)reader.ReadString();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(2, "GameCodeId");
                            }
                            
                            break;
                        default:
                            reader.Skip(tag, type);
                            break;
                    }
                }
            }
            
            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Adds tag size plus string size for each non-null field, in step with Serialize. The
            /// cache check above means edits after the first call with a given token are not
            /// counted.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId)
                {
                    return this.cachedSize;
                }
                else
                {
                    int outerSize = 0;
                    if (ClusterAccessKey != null)
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(this.ClusterAccessKey);
                    }
                    
                    if (GameCodeId != null)
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(this.GameCodeId);
                    }
                    
                    this.cachedSizeId = sizeCacheId;
                    this.cachedSize = outerSize;
                    return outerSize;
                }
            }
        }
        
        /// <summary>
        /// Reply holding a repeated string, FileUrls, with each entry sent as a separate tag 1
        /// record.
        /// </summary>
        public class GetFileUrlsOutput : IProto
        {
            public List<string> FileUrls { get; set; }
            
            public void Serialize(Writer writer, object sizeCacheId)
            {
                // Null entries are skipped, so the number of records written can be less than
                // FileUrls.Count.
                if (FileUrls != null && FileUrls.Count > 0)
                {
                    foreach (var str in this.FileUrls)
                    {
                        if (str != null)
                        {
                            writer.WriteTag(1, WireType.LengthDelimited);
                            writer.WriteString(str);
                        }
                    }
                }
            }
            
            public void Deserialize(Reader reader)
            {
                int tag;
                WireType type;
                while (reader.ReadHeader(out tag, out type))
                {
                    switch (tag)
                    {
                        case 1:
                            if (type == WireType.LengthDelimited)
                            {
                                // Created on the first tag 1 record. With no records, FileUrls
                                // stays null on a fresh instance instead of becoming an empty
                                // list.
                                if (this.FileUrls == null)
                                {
                                    this.FileUrls = new List<string>();
                                }
                                
                                // Appends in arrival order, so the list mirrors the order of
                                // records on the wire.
                                this.FileUrls.Add((string)reader.ReadString());
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(1, "FileUrls");
                            }
                            
                            break;
                        default:
                            reader.Skip(tag, type);
                            break;
                    }
                }
            }
            
            private object cachedSizeId = null;
            private int cachedSize = 0;
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId)
                {
                    return this.cachedSize;
                }
                else
                {
                    int outerSize = 0;
                    // Counts one tag plus string size per non-null entry, the same entries
                    // Serialize writes.
                    if (FileUrls != null && FileUrls.Count > 0)
                    {
                        foreach (var str in this.FileUrls)
                        {
                            if (str != null)
                            {
                                outerSize = outerSize + SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(str);
                            }
                        }
                    }
                    
                    this.cachedSizeId = sizeCacheId;
                    this.cachedSize = outerSize;
                    return outerSize;
                }
            }
        }
        
        /// <summary>
        /// Same call pattern as GetLiveMetricsCaller: it sends a GetFileUrlsInput built from
        /// ClusterAccessKey and GameCodeId with the number 513, and converts the GetFileUrlsOutput
        /// reply to T.
        /// </summary>
        public abstract class GetFileUrlsCaller<T>
        {
            public WebApi Channel;
            private Callback<T> onSuccess;
            public string ClusterAccessKey;
            public string GameCodeId;
            public abstract T Convert(WebApi.GetFileUrlsOutput output);
            
            /// <summary>
            /// The input is built from the field values at the moment of the call. A null key or id
            /// becomes an omitted field when GetFileUrlsInput.Serialize runs, not an error here.
            /// </summary>
            public T Call()
            {
                return Convert(Channel.Call<WebApi.GetFileUrlsInput, WebApi.GetFileUrlsOutput, PlayerIOError>(513, new WebApi.GetFileUrlsInput()
                {
                    ClusterAccessKey = ClusterAccessKey,
                    GameCodeId = GameCodeId,
                }));
            }
            /// <summary>
            /// One CallAsync per instance: after it is set, further CallAsync calls throw instead
            /// of replacing the pending onSuccess.
            /// </summary>
            private bool inUse = false;
            /// <summary>
            /// Saves onSuccess before sending so that success can find it. The error callback is
            /// forwarded untouched to the channel.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                if (!this.inUse)
                {
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<WebApi.GetFileUrlsInput, WebApi.GetFileUrlsOutput, PlayerIOError>(513, new WebApi.GetFileUrlsInput()
                    {
                        ClusterAccessKey = ClusterAccessKey,
                        GameCodeId = GameCodeId,
                    }, this.success, onError);
                }
                else
                {
                    // Raised before any request is built, when this instance has already been used
                    // for CallAsync.
                    throw new Exception("Caller already in use");
                }
            }
            
            /// <summary>
            /// Converts the reply before the null check, so Convert runs even when no success
            /// callback was given.
            /// </summary>
            private void success(WebApi.GetFileUrlsOutput output)
            {
                T a = Convert(output);
                if (this.onSuccess != null)this.onSuccess(a);
            }
        }
        
        /// <summary>
        /// Request message with Username at tag 1 and Password at tag 2, both length-delimited
        /// strings, each omitted when null.
        /// </summary>
        public class CreateUserInput : IProto
        {
            public string Username { get; set; }
            
            public string Password { get; set; }
            
            /// <summary>
            /// Writes Username first, then Password. An empty string is still sent, because only
            /// null is excluded.
            /// </summary>
            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (Username != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.Username);
                }
                
                if (Password != null)
                {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(this.Password);
                }
            }
            
            /// <summary>
            /// Accepts the two tags in any order, keeps the last value for a repeated tag, rejects
            /// a wrong wire type and skips unknown tags.
            /// </summary>
            public void Deserialize(Reader reader)
            {
                int tag;
                WireType type;
                while (reader.ReadHeader(out tag, out type))
                {
                    switch (tag)
                    {
                        case 1:
                            if (type == WireType.LengthDelimited)
                            {
                                this.Username = (string)reader.ReadString();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(1, "Username");
                            }
                            
                            break;
                        case 2:
                            if (type == WireType.LengthDelimited)
                            {
                                this.Password = (string)reader.ReadString();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(2, "Password");
                            }
                            
                            break;
                        default:
                            reader.Skip(tag, type);
                            break;
                    }
                }
            }
            
            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Sums tag plus string size for each non-null field, matching the two branches in
            /// Serialize.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId)
                {
                    return this.cachedSize;
                }
                else
                {
                    int outerSize = 0;
                    if (Username != null)
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(this.Username);
                    }
                    
                    if (Password != null)
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(this.Password);
                    }
                    
                    this.cachedSizeId = sizeCacheId;
                    this.cachedSize = outerSize;
                    return outerSize;
                }
            }
        }
        
        /// <summary>
        /// Reply carrying ClusterAccessKey at tag 1 and Username at tag 2. Its tag 2 lines up with
        /// CreateUserInput's Username, but tag 1 holds a different field, so the two layouts cannot
        /// be read as each other.
        /// </summary>
        public class CreateUserOutput : IProto
        {
            public string ClusterAccessKey { get; set; }
            
            public string Username { get; set; }
            
            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (ClusterAccessKey != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.ClusterAccessKey);
                }
                
                if (Username != null)
                {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(this.Username);
                }
            }
            
            /// <summary>
            /// Fills ClusterAccessKey from tag 1 and Username from tag 2. A field missing from the
            /// reply keeps its previous value, null on a new instance.
            /// </summary>
            public void Deserialize(Reader reader)
            {
                int tag;
                WireType type;
                while (reader.ReadHeader(out tag, out type))
                {
                    switch (tag)
                    {
                        case 1:
                            if (type == WireType.LengthDelimited)
                            {
                                this.ClusterAccessKey = (string)reader.ReadString();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(1, "ClusterAccessKey");
                            }
                            
                            break;
                        case 2:
                            if (type == WireType.LengthDelimited)
                            {
                                this.Username = (string)reader.ReadString();
                            }
                            else
                            {
                                throw new ProtoBuf.ProtocolInvalidException(2, "Username");
                            }
                            
                            break;
                        default:
                            reader.Skip(tag, type);
                            break;
                    }
                }
            }
            
            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Same null-only rules as Serialize: tag 1 and tag 2 each count only when their string
            /// is non-null.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId)
                {
                    return this.cachedSize;
                }
                else
                {
                    int outerSize = 0;
                    if (ClusterAccessKey != null)
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(this.ClusterAccessKey);
                    }
                    
                    if (Username != null)
                    {
                        outerSize = outerSize + SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(this.Username);
                    }
                    
                    this.cachedSizeId = sizeCacheId;
                    this.cachedSize = outerSize;
                    return outerSize;
                }
            }
        }
        
        public abstract partial class CreateUserCaller<T>
        {
            /// <summary>
            /// Must be set before either call path runs; it is dereferenced without a null check.
            /// </summary>
            public WebApi Channel;
            /// <summary>
            /// Holds the success callback that CallAsync saves for the reply handler.
            /// </summary>
            private Callback<T> onSuccess;
            public string Username;
            public string Password;
            /// <summary>
            /// Supplied by the subclass to turn the CreateUserOutput reply into T for both call
            /// paths.
            /// </summary>
            public abstract T Convert(WebApi.CreateUserOutput output);
            
            /// <summary>
            /// Blocking path: sends Username and Password with the number 524 and returns the
            /// converted reply. The inUse flag plays no part here.
            /// </summary>
            public T Call()
            {
                return Convert(Channel.Call<WebApi.CreateUserInput, WebApi.CreateUserOutput, PlayerIOError>(524, new WebApi.CreateUserInput()
                {
                    Username = Username,
                    Password = Password,
                }));
            }
            
            /// <summary>
            /// Follows the same guard and callback flow as the other callers. inUse is checked and
            /// set, onSuccess is saved, then the input goes to the channel with success as the
            /// reply handler and onError forwarded.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                if (!this.inUse)
                {
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<WebApi.CreateUserInput, WebApi.CreateUserOutput, PlayerIOError>(524, new WebApi.CreateUserInput()
                    {
                        Username = Username,
                        Password = Password,
                    }, this.success, onError);
                }
                else
                {
                    // Thrown before sending when this instance has already accepted a CallAsync.
                    throw new Exception("Caller already in use");
                }
            }
        }
    }
}
