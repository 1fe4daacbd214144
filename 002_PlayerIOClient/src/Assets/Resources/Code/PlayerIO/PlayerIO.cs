/*
 * Defines the wire messages and call wrappers for three channel requests: loading a range of index
 * entries, deleting a range, and loading the current player's object. It also defines the argument
 * and result messages for a paged payment history read. Each message class writes its non-default
 * fields as numbered tags and reads them back by looping over headers, skipping unknown field
 * numbers. Each also computes its encoded size with a one-slot cache keyed on a caller-supplied
 * id. The wrapper classes copy their public fields into a fresh args message and send it through
 * Channel.Call with a fixed method number; the generic ones pass the output through an abstract
 * Convert. A wrapper instance accepts only one CallAsync, since its in-use flag is set but never
 * cleared.
 */
namespace PlayerIOClient.Internal {
    public abstract partial class PlayerIOChannel {
        public partial class LoadIndexRangeArgs : PlayerIOClient.Internal.MPB.IMessage {
            /// <summary>
            /// Sums tag size plus value size for each field that would be written, skipping null
            /// strings, null or empty lists, null list items and a zero Limit. Nested ValueObject
            /// sizes are computed with the same sizeCacheId, so one id covers a whole message tree
            /// during one pass.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                // The cache compares ids by reference, not by content. If a field changes after a
                // size was cached, the caller must pass a new id, or this returns the old size.
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                } else {
                    int size = 0;
                    if (Table != null) {
                        // Field 1. A null Table adds nothing, while an empty string still counts,
                        // since only null is tested.
                        size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.WireSize.GetStringSize(Table);
                    }
                    if (Index != null) {
                        size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.WireSize.GetStringSize(Index);
                    }
                    // Each non-null item counts as its own field-3 entry with its own tag. For
                    // example, a list holding a, null and b adds two tag-plus-message terms; the
                    // null is dropped, so a round trip yields a two-item list.
                    if (StartIndexValue != null && StartIndexValue.Count > 0) {
                        foreach (PlayerIOChannel.ValueObject value in StartIndexValue) {
                            if (value != null) {
                                size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(3) + PlayerIOClient.Internal.MPB.WireSize.GetMessageSize(value, sizeCacheId);
                            }
                        }
                    }
                    // Same rule as the start values, under field 4. The start and stop lists are
                    // sized independently and may differ in length.
                    if (StopIndexValue != null && StopIndexValue.Count > 0) {
                        foreach (PlayerIOChannel.ValueObject value in StopIndexValue) {
                            if (value != null) {
                                size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(4) + PlayerIOClient.Internal.MPB.WireSize.GetMessageSize(value, sizeCacheId);
                            }
                        }
                    }
                    // Zero is treated as unset and not counted; any other value, negative ones
                    // included, is counted as field 5.
                    if (Limit != 0) {
                        size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(5) + PlayerIOClient.Internal.MPB.WireSize.GetInt32Size(Limit);
                    }
                    // The id and the size are stored together, so the next call with this id
                    // returns this total without walking the fields again.
                    cachedSizeId = sizeCacheId;
                    cachedSize = size;
                    return size;
                }
            }
            /// <summary>
            /// Starts null and holds the id of the last size computation, compared by reference.
            /// </summary>
            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Empty constructor; the wrapper classes fill the fields through object initializers.
            /// </summary>
            public LoadIndexRangeArgs() {
            }
        }
        /// <summary>
        /// Result of the index range load: a repeated field 1 holding database objects, kept in the
        /// order they appear on the wire.
        /// </summary>
        public class LoadIndexRangeOutput : PlayerIOClient.Internal.MPB.IMessage {
            private System.Collections.Generic.List<PlayerIOChannel.DatabaseObject> objects;
            public System.Collections.Generic.List<PlayerIOChannel.DatabaseObject> Objects {
                get { return objects; }
                set { objects = value; }
            }
            /// <summary>
            /// Writes one length-delimited field-1 entry per non-null object. A null list and an
            /// empty list both write nothing, so after a read Objects is null in both cases.
            /// </summary>
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
                if (Objects != null && Objects.Count > 0) {
                    foreach (PlayerIOChannel.DatabaseObject item in Objects) {
                        if (item != null) {
                            writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(item, sizeCacheId);
                        }
                    }
                }
            }
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int fieldNumber;
                PlayerIOClient.Internal.MPB.WireType wireType;
                // Reads headers until ReadHeader reports no more. Field 1 must be
                // length-delimited, and any other wire type for it throws; other field numbers are
                // skipped, so extra fields do not stop the read.
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            // The list is created only when the first item arrives, so a response
                            // with no objects leaves Objects null rather than empty, and Convert
                            // implementations must handle null.
                            if (Objects == null) {
                                Objects = new System.Collections.Generic.List<PlayerIOChannel.DatabaseObject>();
                            }
                            // Each entry is read into a fresh DatabaseObject and appended, so
                            // repeated tags accumulate rather than overwrite.
                            Objects.Add(reader.ReadMessage<PlayerIOChannel.DatabaseObject>(new PlayerIOChannel.DatabaseObject()));
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageExceptions.InvalidWireTypeException(1, "Objects");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                    }
                }
            }
            /// <summary>
            /// Must count exactly the items Serialize writes, null items excluded, so the size
            /// matches the bytes produced under the same id.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                } else {
                    int size = 0;
                    if (Objects != null && Objects.Count > 0) {
                        foreach (PlayerIOChannel.DatabaseObject item in Objects) {
                            if (item != null) {
                                size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.WireSize.GetMessageSize(item, sizeCacheId);
                            }
                        }
                    }
                    cachedSizeId = sizeCacheId;
                    cachedSize = size;
                    return size;
                }
            }
            /// <summary>
            /// Same one-slot, reference-keyed size cache as the other messages.
            /// </summary>
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// Generic caller for method 97. A subclass supplies Convert to turn the raw output into T;
        /// callers set Channel and the query fields, then use either Call or CallAsync.
        /// </summary>
        public abstract class LoadIndexRange<T> {
            public PlayerIOChannel Channel;
            private Callback<T> onSuccess;
            public string Table;
            public string Index;
            /// <summary>
            /// These lists are handed to the args message by reference, not copied, so changes to
            /// their contents made before the request is serialized affect what is sent.
            /// </summary>
            public System.Collections.Generic.List<PlayerIOChannel.ValueObject> StartIndexValue;
            public System.Collections.Generic.List<PlayerIOChannel.ValueObject> StopIndexValue;
            /// <summary>
            /// Zero means no Limit field is sent at all.
            /// </summary>
            public int Limit;
            public abstract T Convert(PlayerIOChannel.LoadIndexRangeOutput output);
            /// <summary>
            /// Blocking path: builds args from the current fields, sends them under method 97 and
            /// converts the reply. It neither checks nor sets inUse, so it can be called
            /// repeatedly, including after CallAsync.
            /// </summary>
            public T Call() {
                return Convert(Channel.Call<PlayerIOChannel.LoadIndexRangeArgs, PlayerIOChannel.LoadIndexRangeOutput, PlayerIOError>(97, new PlayerIOChannel.LoadIndexRangeArgs() { Table = Table, Index = Index, StartIndexValue = StartIndexValue, StopIndexValue = StopIndexValue, Limit = Limit }));
            }
            /// <summary>
            /// Async path: stores onSuccess, then sends method 97 with success as the reply handler
            /// and onError passed straight through to the channel.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                // inUse is set here and never cleared in this class, so a second CallAsync on the
                // same instance throws even after the first call has finished; use a new instance
                // for each async request.
                if (!inUse) {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    // Table, Index and Limit are captured into the args now, so later changes to
                    // those fields do not affect this request; the lists are shared by reference.
                    PlayerIOChannel.LoadIndexRangeArgs args = new PlayerIOChannel.LoadIndexRangeArgs() { Table = Table, Index = Index, StartIndexValue = StartIndexValue, StopIndexValue = StopIndexValue, Limit = Limit };
                    Channel.Call<PlayerIOChannel.LoadIndexRangeArgs, PlayerIOChannel.LoadIndexRangeOutput, PlayerIOError>(97, args, success, onError);
                } else {
                    throw new System.Exception("Caller already in use");
                }
            }
            /// <summary>
            /// Convert runs before onSuccess is checked, so it runs even when no success callback
            /// was given.
            /// </summary>
            private void success(PlayerIOChannel.LoadIndexRangeOutput output) {
                T result = Convert(output);
                if (onSuccess != null) {
                    onSuccess(result);
                }
            }
            private bool inUse = false;
        }
        /// <summary>
        /// Arguments for the range delete: table name as field 1, index name as field 2, and
        /// repeated start and stop values as fields 3 and 4, with no limit field.
        /// </summary>
        public class DeleteIndexRangeArgs : PlayerIOClient.Internal.MPB.IMessage {
            private string table;
            private string index;
            private System.Collections.Generic.List<PlayerIOChannel.ValueObject> startIndexValue;
            private System.Collections.Generic.List<PlayerIOChannel.ValueObject> stopIndexValue;
            public string Table {
                get { return table; }
                set { table = value; }
            }
            public string Index {
                get { return index; }
                set { index = value; }
            }
            public System.Collections.Generic.List<PlayerIOChannel.ValueObject> StartIndexValue {
                get { return startIndexValue; }
                set { startIndexValue = value; }
            }
            public System.Collections.Generic.List<PlayerIOChannel.ValueObject> StopIndexValue {
                get { return stopIndexValue; }
                set { stopIndexValue = value; }
            }
            /// <summary>
            /// Writes fields in tag order 1 to 4, omitting null strings, null or empty lists and
            /// null list items. Nested values receive the same sizeCacheId so their cached sizes
            /// belong to this pass.
            /// </summary>
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
                if (Table != null) {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(Table);
                }
                if (Index != null) {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(Index);
                }
                if (StartIndexValue != null && StartIndexValue.Count > 0) {
                    foreach (PlayerIOChannel.ValueObject value in StartIndexValue) {
                        if (value != null) {
                            writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(value, sizeCacheId);
                        }
                    }
                }
                if (StopIndexValue != null && StopIndexValue.Count > 0) {
                    foreach (PlayerIOChannel.ValueObject value in StopIndexValue) {
                        if (value != null) {
                            writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(value, sizeCacheId);
                        }
                    }
                }
            }
            /// <summary>
            /// Loops over headers until the reader runs out. Fields 1 and 2 overwrite on repeat, so
            /// the last Table or Index wins, while fields 3 and 4 append.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int fieldNumber;
                PlayerIOClient.Internal.MPB.WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            Table = reader.ReadString();
                        } else {
                            // A known field number with the wrong wire type aborts the whole read
                            // with an exception naming the field.
                            throw new PlayerIOClient.Internal.MPB.MessageExceptions.InvalidWireTypeException(1, "Table");
                        }
                        break;
                    case 2:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            Index = reader.ReadString();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageExceptions.InvalidWireTypeException(2, "Index");
                        }
                        break;
                    case 3:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            // Created on the first item, so a message without field 3 leaves
                            // StartIndexValue null, not empty.
                            if (StartIndexValue == null) {
                                StartIndexValue = new System.Collections.Generic.List<PlayerIOChannel.ValueObject>();
                            }
                            StartIndexValue.Add(reader.ReadMessage<PlayerIOChannel.ValueObject>(new PlayerIOChannel.ValueObject()));
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageExceptions.InvalidWireTypeException(3, "StartIndexValue");
                        }
                        break;
                    case 4:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            if (StopIndexValue == null) {
                                StopIndexValue = new System.Collections.Generic.List<PlayerIOChannel.ValueObject>();
                            }
                            StopIndexValue.Add(reader.ReadMessage<PlayerIOChannel.ValueObject>(new PlayerIOChannel.ValueObject()));
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageExceptions.InvalidWireTypeException(4, "StopIndexValue");
                        }
                        break;
                    // Unknown field numbers are skipped using their wire type, so a message with
                    // extra fields still reads.
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                    }
                }
            }
            /// <summary>
            /// Mirrors Serialize field by field. If a field or condition is added to one, it must
            /// be added to the other, or the computed size and the written bytes will disagree.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                // Cached by reference on sizeCacheId, as in the other messages.
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                } else {
                    int size = 0;
                    if (Table != null) {
                        size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.WireSize.GetStringSize(Table);
                    }
                    if (Index != null) {
                        size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.WireSize.GetStringSize(Index);
                    }
                    if (StartIndexValue != null && StartIndexValue.Count > 0) {
                        foreach (PlayerIOChannel.ValueObject value in StartIndexValue) {
                            if (value != null) {
                                size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(3) + PlayerIOClient.Internal.MPB.WireSize.GetMessageSize(value, sizeCacheId);
                            }
                        }
                    }
                    if (StopIndexValue != null && StopIndexValue.Count > 0) {
                        foreach (PlayerIOChannel.ValueObject value in StopIndexValue) {
                            if (value != null) {
                                size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(4) + PlayerIOClient.Internal.MPB.WireSize.GetMessageSize(value, sizeCacheId);
                            }
                        }
                    }
                    cachedSizeId = sizeCacheId;
                    cachedSize = size;
                    return size;
                }
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// Empty reply for the range delete: nothing is written, every incoming field is skipped
        /// and the size is always zero.
        /// </summary>
        public class DeleteIndexRangeOutput : PlayerIOClient.Internal.MPB.IMessage {
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
            }
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int fieldNumber;
                PlayerIOClient.Internal.MPB.WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    reader.Skip(fieldNumber, wireType);
                }
            }
            /// <summary>
            /// Still caches under the id, so it follows the same size contract as messages with
            /// fields.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                } else {
                    int size = 0;
                    cachedSizeId = sizeCacheId;
                    cachedSize = size;
                    return size;
                }
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// Caller for method 100. It has no Convert step; success only signals completion through a
        /// parameterless callback.
        /// </summary>
        public class DeleteIndexRange {
            public PlayerIOChannel Channel;
            private Callback onSuccess;
            public string Table;
            public string Index;
            public System.Collections.Generic.List<PlayerIOChannel.ValueObject> StartIndexValue;
            public System.Collections.Generic.List<PlayerIOChannel.ValueObject> StopIndexValue;
            /// <summary>
            /// Sends the range delete and discards the empty output; no inUse check applies on this
            /// path.
            /// </summary>
            public void Call() {
                Channel.Call<PlayerIOChannel.DeleteIndexRangeArgs, PlayerIOChannel.DeleteIndexRangeOutput, PlayerIOError>(100, new PlayerIOChannel.DeleteIndexRangeArgs() { Table = Table, Index = Index, StartIndexValue = StartIndexValue, StopIndexValue = StopIndexValue });
            }
            /// <summary>
            /// As with the generic callers, the first async call marks the instance as used for
            /// good, and a second CallAsync throws.
            /// </summary>
            public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
                if (!inUse) {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    // The args hold the same list instances as the fields, not copies.
                    PlayerIOChannel.DeleteIndexRangeArgs args = new PlayerIOChannel.DeleteIndexRangeArgs() { Table = Table, Index = Index, StartIndexValue = StartIndexValue, StopIndexValue = StopIndexValue };
                    Channel.Call<PlayerIOChannel.DeleteIndexRangeArgs, PlayerIOChannel.DeleteIndexRangeOutput, PlayerIOError>(100, args, success, onError);
                } else {
                    throw new System.Exception("Caller already in use");
                }
            }
            /// <summary>
            /// The empty output carries nothing to convert, so only the optional callback is
            /// invoked.
            /// </summary>
            private void success(PlayerIOChannel.DeleteIndexRangeOutput output) {
                if (onSuccess != null) {
                    onSuccess();
                }
            }
            private bool inUse = false;
        }
        /// <summary>
        /// Request for method 103 with no fields: it writes nothing, skips anything it reads and
        /// sizes to zero.
        /// </summary>
        public class LoadMyPlayerObjectArgs : PlayerIOClient.Internal.MPB.IMessage {
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
            }
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int fieldNumber;
                PlayerIOClient.Internal.MPB.WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    reader.Skip(fieldNumber, wireType);
                }
            }
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                } else {
                    int size = 0;
                    cachedSizeId = sizeCacheId;
                    cachedSize = size;
                    return size;
                }
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// Reply for method 103: a single optional DatabaseObject in field 1.
        /// </summary>
        public class LoadMyPlayerObjectOutput : PlayerIOClient.Internal.MPB.IMessage {
            private PlayerIOChannel.DatabaseObject playerObject;
            public PlayerIOChannel.DatabaseObject PlayerObject {
                get { return playerObject; }
                set { playerObject = value; }
            }
            /// <summary>
            /// Written only when PlayerObject is set; a null one produces an empty message.
            /// </summary>
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
                if (PlayerObject != null) {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteMessage(PlayerObject, sizeCacheId);
                }
            }
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int fieldNumber;
                PlayerIOClient.Internal.MPB.WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            // If field 1 occurs more than once, each occurrence replaces the
                            // previous object, so the last one wins.
                            PlayerObject = reader.ReadMessage<PlayerIOChannel.DatabaseObject>(new PlayerIOChannel.DatabaseObject());
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageExceptions.InvalidWireTypeException(1, "PlayerObject");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                    }
                }
            }
            /// <summary>
            /// Zero when PlayerObject is null; otherwise one tag plus the nested size, computed
            /// under the same id.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                } else {
                    int size = 0;
                    if (PlayerObject != null) {
                        size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.WireSize.GetMessageSize(PlayerObject, sizeCacheId);
                    }
                    cachedSizeId = sizeCacheId;
                    cachedSize = size;
                    return size;
                }
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// Generic caller for method 103. The request is always empty, so its only inputs are
        /// Channel and the Convert implemented by a subclass.
        /// </summary>
        public abstract class LoadMyPlayerObject<T> {
            public PlayerIOChannel Channel;
            private Callback<T> onSuccess;
            public abstract T Convert(PlayerIOChannel.LoadMyPlayerObjectOutput output);
            /// <summary>
            /// A fresh empty args message is made for each call.
            /// </summary>
            public T Call() {
                return Convert(Channel.Call<PlayerIOChannel.LoadMyPlayerObjectArgs, PlayerIOChannel.LoadMyPlayerObjectOutput, PlayerIOError>(103, new PlayerIOChannel.LoadMyPlayerObjectArgs()));
            }
            /// <summary>
            /// Same single-use rule as the other async callers: inUse is never reset here.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if (!inUse) {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<PlayerIOChannel.LoadMyPlayerObjectArgs, PlayerIOChannel.LoadMyPlayerObjectOutput, PlayerIOError>(103, new PlayerIOChannel.LoadMyPlayerObjectArgs(), success, onError);
                } else {
                    throw new System.Exception("Caller already in use");
                }
            }
            /// <summary>
            /// Convert receives the output even when PlayerObject is null, so implementations must
            /// accept that case.
            /// </summary>
            private void success(PlayerIOChannel.LoadMyPlayerObjectOutput output) {
                T result = Convert(output);
                if (onSuccess != null) {
                    onSuccess(result);
                }
            }
            private bool inUse = false;
        }
        /// <summary>
        /// Arguments for a paged payment history read: Page as field 1 and PageSize as field 2,
        /// both unsigned varints.
        /// </summary>
        public class ReadPaymentHistoryArgs : PlayerIOClient.Internal.MPB.IMessage {
            private uint page;
            private uint pageSize;
            public uint Page {
                get { return page; }
                set { page = value; }
            }
            public uint PageSize {
                get { return pageSize; }
                set { pageSize = value; }
            }
            /// <summary>
            /// Zero is the unset value for both fields. A Page of 0 writes no bytes for field 1,
            /// and Deserialize then leaves Page at its default 0.
            /// </summary>
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
                if (Page != 0u) {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.Varint);
                    writer.WriteUInt32(Page);
                }
                if (PageSize != 0u) {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.Varint);
                    writer.WriteUInt32(PageSize);
                }
            }
            /// <summary>
            /// Both fields must arrive as varints, or the read throws; other field numbers are
            /// skipped.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int fieldNumber;
                PlayerIOClient.Internal.MPB.WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint) {
                            Page = reader.ReadUInt32();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageExceptions.InvalidWireTypeException(1, "Page");
                        }
                        break;
                    case 2:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint) {
                            PageSize = reader.ReadUInt32();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageExceptions.InvalidWireTypeException(2, "PageSize");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                    }
                }
            }
            /// <summary>
            /// Sums tag and varint sizes for the non-zero fields only, matching Serialize. For
            /// example, with Page 0 and a non-zero PageSize, only the field-2 term counts.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                } else {
                    int size = 0;
                    if (Page != 0u) {
                        size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.WireSize.GetUInt32Size(Page);
                    }
                    if (PageSize != 0u) {
                        size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.WireSize.GetUInt32Size(PageSize);
                    }
                    cachedSizeId = sizeCacheId;
                    cachedSize = size;
                    return size;
                }
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// Reply for the payment history read: repeated field 1 of PaymentHistoryEntry messages,
        /// kept in wire order.
        /// </summary>
        public class ReadPaymentHistoryOutput : PlayerIOClient.Internal.MPB.IMessage {
            private System.Collections.Generic.List<PlayerIOChannel.PaymentHistoryEntry> entries;
            public System.Collections.Generic.List<PlayerIOChannel.PaymentHistoryEntry> Entries {
                get { return entries; }
                set { entries = value; }
            }
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
                if (Entries != null && Entries.Count > 0) {
                    foreach (PlayerIOChannel.PaymentHistoryEntry entry in Entries) {
                        if (entry != null) {
                            writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(entry, sizeCacheId);
                        }
                    }
                }
            }
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int fieldNumber;
                PlayerIOClient.Internal.MPB.WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            // Created lazily, so an empty history leaves Entries null.
                            if (Entries == null) {
                                Entries = new System.Collections.Generic.List<PlayerIOChannel.PaymentHistoryEntry>();
                            }
                            Entries.Add(reader.ReadMessage<PlayerIOChannel.PaymentHistoryEntry>(new PlayerIOChannel.PaymentHistoryEntry()));
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageExceptions.InvalidWireTypeException(1, "Entries");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                    }
                }
            }
            /// <summary>
            /// Counts one tag plus the nested size for each non-null entry, skipping nulls as
            /// Serialize does.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                } else {
                    int size = 0;
                    if (Entries != null && Entries.Count > 0) {
                        foreach (PlayerIOChannel.PaymentHistoryEntry entry in Entries) {
                            if (entry != null) {
                                size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.WireSize.GetMessageSize(entry, sizeCacheId);
                            }
                        }
                    }
                    cachedSizeId = sizeCacheId;
                    cachedSize = size;
                    return size;
                }
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// One payment record with seven fields. Amount and Timestamp are signed varints, ItemKeys
        /// is a repeated string, and the other four are optional strings.
        /// </summary>
        public class PaymentHistoryEntry : PlayerIOClient.Internal.MPB.IMessage {
            private int amount;
            private string type;
            private long timestamp;
            private System.Collections.Generic.List<string> itemKeys;
            private string reason;
            private string providerTransactionId;
            private string providerPrice;
            public int Amount {
                get { return amount; }
                set { amount = value; }
            }
            public string Type {
                get { return type; }
                set { type = value; }
            }
            public long Timestamp {
                get { return timestamp; }
                set { timestamp = value; }
            }
            public System.Collections.Generic.List<string> ItemKeys {
                get { return itemKeys; }
                set { itemKeys = value; }
            }
            public string Reason {
                get { return reason; }
                set { reason = value; }
            }
            public string ProviderTransactionId {
                get { return providerTransactionId; }
                set { providerTransactionId = value; }
            }
            public string ProviderPrice {
                get { return providerPrice; }
                set { providerPrice = value; }
            }
            /// <summary>
            /// Fields are written in tag order 1 to 7. Amount 0 and Timestamp 0 are omitted and
            /// read back as 0, and null strings are omitted and read back as null, so those
            /// defaults survive a round trip.
            /// </summary>
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
                if (Amount != 0) {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.Varint);
                    writer.WriteInt32(Amount);
                }
                if (Type != null) {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(Type);
                }
                if (Timestamp != 0L) {
                    writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.Varint);
                    writer.WriteInt64(Timestamp);
                }
                // Each non-null key becomes its own field-4 string. A null key is dropped, so a
                // list of three keys with one null comes back as two.
                if (ItemKeys != null && ItemKeys.Count > 0) {
                    foreach (string itemKey in ItemKeys) {
                        if (itemKey != null) {
                            writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteString(itemKey);
                        }
                    }
                }
                if (Reason != null) {
                    writer.WriteTag(5, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(Reason);
                }
                if (ProviderTransactionId != null) {
                    writer.WriteTag(6, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(ProviderTransactionId);
                }
                if (ProviderPrice != null) {
                    writer.WriteTag(7, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(ProviderPrice);
                }
            }
            /// <summary>
            /// Each known field checks its wire type first: varint for Amount and Timestamp,
            /// length-delimited for the rest. A mismatch throws, and an unknown number is skipped.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int fieldNumber;
                PlayerIOClient.Internal.MPB.WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    switch (fieldNumber) {
                    case 1:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint) {
                            Amount = reader.ReadInt32();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageExceptions.InvalidWireTypeException(1, "Amount");
                        }
                        break;
                    case 2:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            Type = reader.ReadString();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageExceptions.InvalidWireTypeException(2, "Type");
                        }
                        break;
                    case 3:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.Varint) {
                            Timestamp = reader.ReadInt64();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageExceptions.InvalidWireTypeException(3, "Timestamp");
                        }
                        break;
                    case 4:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            // ItemKeys is created on the first key, so an entry with no keys has
                            // ItemKeys null after reading.
                            if (ItemKeys == null) {
                                ItemKeys = new System.Collections.Generic.List<string>();
                            }
                            ItemKeys.Add(reader.ReadString());
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageExceptions.InvalidWireTypeException(4, "ItemKeys");
                        }
                        break;
                    case 5:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            Reason = reader.ReadString();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageExceptions.InvalidWireTypeException(5, "Reason");
                        }
                        break;
                    case 6:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            ProviderTransactionId = reader.ReadString();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageExceptions.InvalidWireTypeException(6, "ProviderTransactionId");
                        }
                        break;
                    case 7:
                        if (wireType == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                            ProviderPrice = reader.ReadString();
                        } else {
                            throw new PlayerIOClient.Internal.MPB.MessageExceptions.InvalidWireTypeException(7, "ProviderPrice");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                    }
                }
            }
            /// <summary>
            /// Uses the same conditions as Serialize for every field, including the zero tests for
            /// Amount and Timestamp and the per-key null test, so the total matches the written
            /// length.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                } else {
                    int size = 0;
                    if (Amount != 0) {
                        size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.WireSize.GetInt32Size(Amount);
                    }
                    if (Type != null) {
                        size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.WireSize.GetStringSize(Type);
                    }
                    if (Timestamp != 0L) {
                        size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(3) + PlayerIOClient.Internal.MPB.WireSize.GetInt64Size(Timestamp);
                    }
                    if (ItemKeys != null && ItemKeys.Count > 0) {
                        foreach (string itemKey in ItemKeys) {
                            if (itemKey != null) {
                                size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(4) + PlayerIOClient.Internal.MPB.WireSize.GetStringSize(itemKey);
                            }
                        }
                    }
                    if (Reason != null) {
                        size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(5) + PlayerIOClient.Internal.MPB.WireSize.GetStringSize(Reason);
                    }
                    if (ProviderTransactionId != null) {
                        size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(6) + PlayerIOClient.Internal.MPB.WireSize.GetStringSize(ProviderTransactionId);
                    }
                    if (ProviderPrice != null) {
                        size += PlayerIOClient.Internal.MPB.WireSize.GetTagSize(7) + PlayerIOClient.Internal.MPB.WireSize.GetStringSize(ProviderPrice);
                    }
                    cachedSizeId = sizeCacheId;
                    cachedSize = size;
                    return size;
                }
            }
            /// <summary>
            /// Cache slot shared by all size calls on this instance, keyed by reference on
            /// sizeCacheId.
            /// </summary>
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
    }
}
