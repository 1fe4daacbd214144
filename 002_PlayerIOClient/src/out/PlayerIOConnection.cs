/*
 * Defines the request and response messages for saving object changesets, deleting objects and
 * loading objects by index, plus call helpers that send them through a PlayerIOChannel. Each
 * message type writes its fields as tagged entries in Serialize and reads them back through a tag
 * switch in Deserialize. CalculateSize sums the same entries and caches the total per size token,
 * and the same token is passed down to nested messages. A call helper copies its public fields
 * into a fresh args object and sends it with a numeric method id. It then turns the output into a
 * result, either directly through Call or through callbacks in CallAsync. Fields holding default
 * values are left off the wire, so a fresh instance reading them back keeps its defaults.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace PlayerIOClient.Internal
{
    public abstract partial class PlayerIOChannel
    {
        public partial class SaveObjectChangesArgs : PlayerIOClient.Internal.MPB.IMessage
        {
            /// <summary>
            /// Reads field headers until the reader reports none are left, dispatching on the tag
            /// number. A known tag with the wrong wire type throws InvalidPacketException naming
            /// the tag and field. Unknown tags are skipped, so extra fields are passed over instead
            /// of failing the read.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
            {
                int __tag;
                PlayerIOClient.Internal.MPB.WireType __fieldtype;
                while (reader.ReadHeader(out __tag, out __fieldtype))
                {
                    switch (__tag)
                    {
                        case 1:
                            {
                                // LockType arrives as a varint and is cast to the enum with no
                                // range check, so any int the sender wrote is stored as is,
                                // including one that no enum member names.
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.Varint)
                                    this.LockType = (PlayerIOChannel.LoadLockType)reader.ReadInt32();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "LockType");
                                break;
                            }
                        case 2:
                            {
                                // Changesets is repeated: each tag-2 entry appends one nested
                                // message, and the list is created on first use. The list is never
                                // cleared here, so deserializing into an instance that already
                                // holds changesets adds to them. For example, three tag-2 entries
                                // on a fresh instance yield three items.
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                {
                                    if (this.Changesets == null) this.Changesets = new System.Collections.Generic.List<PlayerIOChannel.ObjectChangeset>();
                                    this.Changesets.Add(reader.ReadMessage<PlayerIOChannel.ObjectChangeset>(new PlayerIOChannel.ObjectChangeset()));
                                }
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "Changesets");
                                break;
                            }
                        case 3:
                            {
                                // A scalar tag seen twice simply overwrites the field, so the last
                                // value read wins.
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.Varint)
                                    this.CreateIfMissing = reader.ReadBool();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(3, "CreateIfMissing");
                                break;
                            }
                        default:
                            reader.Skip(__tag, __fieldtype);
                            break;
                    }
                }
            }
            /// <summary>
            /// Returns the encoded byte count, memoized per token. The == compares object
            /// references, so a second call with the same token returns the stored total even if
            /// fields changed in between, while any other token recomputes. Because cachedSizeId
            /// starts null, a null token on a fresh instance returns the stored 0 without summing
            /// anything.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId) return this.cachedSize;
                int size = 0;
                // LockType counts only when it is not NoLocks, following the rule that default
                // values take no space. The enum is sized as its int value.
                if (this.LockType != PlayerIOChannel.LoadLockType.NoLocks) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetInt32Size((int)this.LockType);
                if (this.Changesets != null && this.Changesets.Count > 0)
                {
                    // Null entries add nothing. Each non-null changeset costs one tag plus its
                    // nested size, computed under the same token so the changeset's own cache is
                    // reused. For example, [a, null, b] adds tag(2)+size(a)+tag(2)+size(b).
                    foreach(PlayerIOChannel.ObjectChangeset m in this.Changesets)
                    {
                        if(m != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageSize.GetMessageSize(m, sizeCacheId);
                    }
                }
                if (this.CreateIfMissing != false) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(3) + PlayerIOClient.Internal.MPB.MessageSize.GetBoolSize(this.CreateIfMissing);
                // The token and the total are stored together only after the full sum, so the
                // early return above fires only for a total computed under that same token.
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = size;
                return size;
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// One changeset nested inside SaveObjectChangesArgs as a tag-2 entry. It carries the
        /// Table, Key and OnlyIfVersion strings, a list of ObjectProperty changes and a
        /// FullOverwrite flag.
        /// </summary>
        public class ObjectChangeset : PlayerIOClient.Internal.MPB.IMessage
        {
            private string table;
            public string Table
            {
                get
                {
                    return this.table;
                }
                set
                {
                    this.table = value;
                }
            }
            private string key;
            public string Key
            {
                get
                {
                    return this.key;
                }
                set
                {
                    this.key = value;
                }
            }
            private string onlyIfVersion;
            public string OnlyIfVersion
            {
                get
                {
                    return this.onlyIfVersion;
                }
                set
                {
                    this.onlyIfVersion = value;
                }
            }
            private System.Collections.Generic.List<PlayerIOChannel.ObjectProperty> changes;
            public System.Collections.Generic.List<PlayerIOChannel.ObjectProperty> Changes
            {
                get
                {
                    return this.changes;
                }
                set
                {
                    this.changes = value;
                }
            }
            private bool fullOverwrite;
            public bool FullOverwrite
            {
                get
                {
                    return this.fullOverwrite;
                }
                set
                {
                    this.fullOverwrite = value;
                }
            }
            /// <summary>
            /// Writes the fields in tag order 1 to 5, leaving out null strings, a null or empty
            /// Changes list, null list entries and a false FullOverwrite. Each condition here
            /// matches one in CalculateSize. Changing one without the other makes the computed size
            /// disagree with the bytes actually written.
            /// </summary>
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
            {
                // An empty string is not null, so it is still written as a tag-1 entry; only null
                // counts as absent.
                if (this.Table != null)
                {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.Table);
                }
                if (this.Key != null)
                {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.Key);
                }
                if (this.OnlyIfVersion != null)
                {
                    writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.OnlyIfVersion);
                }
                // Each non-null property becomes its own tag-4 length-delimited entry and nulls
                // are dropped. A list [p, null, q] is written as two entries and reads back as [p,
                // q].
                if (this.Changes != null && this.Changes.Count > 0)
                {
                    foreach (PlayerIOChannel.ObjectProperty m in this.Changes)
                    {
                        if (m != null)
                        {
                            writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(m, sizeCacheId);
                        }
                    }
                }
                // False is the default and is not written. A reader that finds no tag 5 leaves
                // FullOverwrite false, which yields the same value.
                if (this.FullOverwrite != false)
                {
                    writer.WriteTag(5, PlayerIOClient.Internal.MPB.WireType.Varint);
                    writer.WriteBool(this.FullOverwrite);
                }
            }
            /// <summary>
            /// Uses the same loop as the other messages. Strings overwrite on repeat, property
            /// entries append to Changes (creating it on first entry), wrong wire types throw and
            /// unknown tags are skipped.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
            {
                int __tag;
                PlayerIOClient.Internal.MPB.WireType __fieldtype;
                while (reader.ReadHeader(out __tag, out __fieldtype))
                {
                    switch (__tag)
                    {
                        case 1:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                    this.Table = reader.ReadString();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "Table");
                                break;
                            }
                        case 2:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                    this.Key = reader.ReadString();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "Key");
                                break;
                            }
                        case 3:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                    this.OnlyIfVersion = reader.ReadString();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(3, "OnlyIfVersion");
                                break;
                            }
                        case 4:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                {
                                    if (this.Changes == null) this.Changes = new System.Collections.Generic.List<PlayerIOChannel.ObjectProperty>();
                                    this.Changes.Add(reader.ReadMessage<PlayerIOChannel.ObjectProperty>(new PlayerIOChannel.ObjectProperty()));
                                }
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(4, "Changes");
                                break;
                            }
                        case 5:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.Varint)
                                    this.FullOverwrite = reader.ReadBool();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(5, "FullOverwrite");
                                break;
                            }
                        default:
                            reader.Skip(__tag, __fieldtype);
                            break;
                    }
                }
            }
            /// <summary>
            /// Sums tag plus payload for exactly the fields Serialize writes. Example: Table set,
            /// Key and OnlyIfVersion null, Changes [p] and FullOverwrite true give
            /// tag(1)+string(Table)+tag(4)+message(p)+tag(5)+bool(true).
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId) return this.cachedSize;
                int size = 0;
                if (this.Table != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.Table);
                if (this.Key != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.Key);
                if (this.OnlyIfVersion != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(3) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.OnlyIfVersion);
                if (this.Changes != null && this.Changes.Count > 0)
                {
                    foreach(PlayerIOChannel.ObjectProperty m in this.Changes)
                    {
                        if(m != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(4) + PlayerIOClient.Internal.MPB.MessageSize.GetMessageSize(m, sizeCacheId);
                    }
                }
                if (this.FullOverwrite != false) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(5) + PlayerIOClient.Internal.MPB.MessageSize.GetBoolSize(this.FullOverwrite);
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = size;
                return size;
            }
            /// <summary>
            /// These hold the token of the last computed size and its total; CalculateSize matches
            /// the token by reference.
            /// </summary>
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// The response to the save call: a repeated list of strings, written as one tag-1 entry
        /// per non-null string.
        /// </summary>
        public class SaveObjectChangesOutput : PlayerIOClient.Internal.MPB.IMessage
        {
            private System.Collections.Generic.List<string> versions;
            public System.Collections.Generic.List<string> Versions
            {
                get
                {
                    return this.versions;
                }
                set
                {
                    this.versions = value;
                }
            }
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
            {
                // Null strings are skipped, so the list read back can be shorter than the one
                // written. Empty strings are kept, because only null is treated as absent.
                if (this.Versions != null && this.Versions.Count > 0)
                {
                    foreach (string m in this.Versions)
                    {
                        if (m != null)
                        {
                            writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteString(m);
                        }
                    }
                }
            }
            /// <summary>
            /// Each tag-1 entry appends one string, and the list is created on the first entry. A
            /// response with no entries leaves Versions null rather than empty.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
            {
                int __tag;
                PlayerIOClient.Internal.MPB.WireType __fieldtype;
                while (reader.ReadHeader(out __tag, out __fieldtype))
                {
                    switch (__tag)
                    {
                        case 1:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                {
                                    if (this.Versions == null) this.Versions = new System.Collections.Generic.List<string>();
                                    this.Versions.Add(reader.ReadString());
                                }
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "Versions");
                                break;
                            }
                        default:
                            reader.Skip(__tag, __fieldtype);
                            break;
                    }
                }
            }
            /// <summary>
            /// Each non-null version adds tag(1) plus its string size; a null or empty list totals
            /// 0.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId) return this.cachedSize;
                int size = 0;
                if (this.Versions != null && this.Versions.Count > 0)
                {
                    foreach(string m in this.Versions)
                    {
                        if(m != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(m);
                    }
                }
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = size;
                return size;
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// Sends a SaveObjectChangesArgs built from LockType, Changesets and CreateIfMissing as
        /// method 88 on Channel. Subclasses supply Convert to turn the output into T. Channel is
        /// dereferenced by both Call and CallAsync, so it must be set first.
        /// </summary>
        public abstract class SaveObjectChangesCall<T>
        {
            public PlayerIOClient.Internal.PlayerIOChannel Channel;
            /// <summary>
            /// Stored by CallAsync and read later in success, because the channel's callback only
            /// receives the output.
            /// </summary>
            private Callback<T> onSuccess;
            public PlayerIOChannel.LoadLockType LockType;
            public System.Collections.Generic.List<PlayerIOChannel.ObjectChangeset> Changesets;
            public bool CreateIfMissing;
            /// <summary>
            /// Set by CallAsync and not cleared anywhere in this class. One instance therefore
            /// accepts a single CallAsync, and a second one throws even after the first has
            /// finished. Call neither reads nor sets it.
            /// </summary>
            private bool inUse = false;
            /// <summary>
            /// Builds a fresh args object each time and returns Convert of whatever Channel.Call
            /// gives back. The Changesets list is assigned by reference, so the args share the
            /// caller's list rather than a copy.
            /// </summary>
            public T Call()
            {
                return this.Convert(this.Channel.Call<PlayerIOChannel.SaveObjectChangesArgs, PlayerIOChannel.SaveObjectChangesOutput, PlayerIOClient.PlayerIOError>(88, new PlayerIOChannel.SaveObjectChangesArgs{LockType = this.LockType, Changesets = this.Changesets, CreateIfMissing = this.CreateIfMissing}));
            }
            /// <summary>
            /// Checks and sets inUse, keeps onSuccess, and hands the channel the private success
            /// method as its result callback. onError is passed unchanged, so errors reach the
            /// caller directly while results go through Convert first.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOClient.PlayerIOError> onError)
            {
                if (!this.inUse)
                {
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    // The public fields are read when this line runs, so assigning new values to
                    // them afterward does not change this request. The Changesets list object
                    // itself is shared, not copied.
                    this.Channel.Call<PlayerIOChannel.SaveObjectChangesArgs, PlayerIOChannel.SaveObjectChangesOutput, PlayerIOClient.PlayerIOError>(88, new PlayerIOChannel.SaveObjectChangesArgs{LockType = this.LockType, Changesets = this.Changesets, CreateIfMissing = this.CreateIfMissing}, new Callback<PlayerIOChannel.SaveObjectChangesOutput>(success), onError);
                }
                else
                {
                    throw new System.Exception("Caller already in use");
                }
            }
            /// <summary>
            /// Convert runs before onSuccess is checked, so the output is converted even when a
            /// null success callback was given.
            /// </summary>
            private void success(PlayerIOChannel.SaveObjectChangesOutput output)
            {
                T s = this.Convert(output);
                if (this.onSuccess != null) this.onSuccess(s);
            }
            /// <summary>
            /// Maps the raw response to the caller's result type; both Call and the async success
            /// path use it.
            /// </summary>
            public abstract T Convert(PlayerIOChannel.SaveObjectChangesOutput output);
        }
        /// <summary>
        /// The request for method 91: a repeated list of ObjectID messages, each written as its own
        /// tag-1 entry.
        /// </summary>
        public class DeleteObjectsArgs : PlayerIOClient.Internal.MPB.IMessage
        {
            private System.Collections.Generic.List<PlayerIOChannel.ObjectID> objectIds;
            public System.Collections.Generic.List<PlayerIOChannel.ObjectID> ObjectIds
            {
                get
                {
                    return this.objectIds;
                }
                set
                {
                    this.objectIds = value;
                }
            }
            /// <summary>
            /// Null ids are skipped. A null or empty list writes nothing, so the request body is
            /// zero bytes.
            /// </summary>
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
            {
                if (this.ObjectIds != null && this.ObjectIds.Count > 0)
                {
                    foreach (PlayerIOChannel.ObjectID m in this.ObjectIds)
                    {
                        if (m != null)
                        {
                            writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(m, sizeCacheId);
                        }
                    }
                }
            }
            /// <summary>
            /// Appends each tag-1 ObjectID to ObjectIds, creating the list on the first entry. With
            /// no entries the list stays null.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
            {
                int __tag;
                PlayerIOClient.Internal.MPB.WireType __fieldtype;
                while (reader.ReadHeader(out __tag, out __fieldtype))
                {
                    switch (__tag)
                    {
                        case 1:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                {
                                    if (this.ObjectIds == null) this.ObjectIds = new System.Collections.Generic.List<PlayerIOChannel.ObjectID>();
                                    this.ObjectIds.Add(reader.ReadMessage<PlayerIOChannel.ObjectID>(new PlayerIOChannel.ObjectID()));
                                }
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "ObjectIds");
                                break;
                            }
                        default:
                            reader.Skip(__tag, __fieldtype);
                            break;
                    }
                }
            }
            /// <summary>
            /// Adds tag(1) plus the nested size for each non-null id, sizing each nested message
            /// under the same token.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId) return this.cachedSize;
                int size = 0;
                if (this.ObjectIds != null && this.ObjectIds.Count > 0)
                {
                    foreach(PlayerIOChannel.ObjectID m in this.ObjectIds)
                    {
                        if(m != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetMessageSize(m, sizeCacheId);
                    }
                }
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = size;
                return size;
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// An empty response with no fields. Serialize writes nothing, CalculateSize is always 0,
        /// and Deserialize consumes every field and keeps none of it.
        /// </summary>
        public class DeleteObjectsOutput : PlayerIOClient.Internal.MPB.IMessage
        {
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
            {
            }
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
            {
                int __tag;
                PlayerIOClient.Internal.MPB.WireType __fieldtype;
                // There is no tag switch, so every field is skipped whatever its tag.
                while (reader.ReadHeader(out __tag, out __fieldtype))
                {
                    reader.Skip(__tag, __fieldtype);
                }
            }
            /// <summary>
            /// The total is always 0. The cache fields follow the same token rule as in the other
            /// messages.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId) return this.cachedSize;
                int size = 0;
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = size;
                return size;
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// Sends ObjectIds as method 91. No result value is produced, so the class is not generic
        /// and has no Convert.
        /// </summary>
        public class DeleteObjectsCall
        {
            public PlayerIOClient.Internal.PlayerIOChannel Channel;
            private Callback onSuccess;
            public System.Collections.Generic.List<PlayerIOChannel.ObjectID> ObjectIds;
            private bool inUse = false;
            /// <summary>
            /// The output returned by Channel.Call is discarded, and the method returns nothing.
            /// </summary>
            public void Call()
            {
                this.Channel.Call<PlayerIOChannel.DeleteObjectsArgs, PlayerIOChannel.DeleteObjectsOutput, PlayerIOClient.PlayerIOError>(91, new PlayerIOChannel.DeleteObjectsArgs{ObjectIds = this.ObjectIds});
            }
            /// <summary>
            /// The same single-use rule as SaveObjectChangesCall applies: inUse is set here and
            /// never cleared in this class, so a second CallAsync on this instance throws.
            /// </summary>
            public void CallAsync(Callback onSuccess, Callback<PlayerIOClient.PlayerIOError> onError)
            {
                if (!this.inUse)
                {
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    // ObjectIds is read at this moment; the list is shared with the args, not
                    // copied.
                    this.Channel.Call<PlayerIOChannel.DeleteObjectsArgs, PlayerIOChannel.DeleteObjectsOutput, PlayerIOClient.PlayerIOError>(91, new PlayerIOChannel.DeleteObjectsArgs{ObjectIds = this.ObjectIds}, new Callback<PlayerIOChannel.DeleteObjectsOutput>(success), onError);
                }
                else
                {
                    throw new System.Exception("Caller already in use");
                }
            }
            /// <summary>
            /// Ignores the empty output and calls the parameterless success callback if one was
            /// given.
            /// </summary>
            private void success(PlayerIOChannel.DeleteObjectsOutput output)
            {
                if (this.onSuccess != null) this.onSuccess();
            }
        }
        /// <summary>
        /// The request for method 94: Table and Index names, a repeated IndexValue list of
        /// ValueObject messages, and a Limit.
        /// </summary>
        public class LoadMatchingObjectsArgs : PlayerIOClient.Internal.MPB.IMessage
        {
            private string table;
            public string Table
            {
                get
                {
                    return this.table;
                }
                set
                {
                    this.table = value;
                }
            }
            private string index;
            public string Index
            {
                get
                {
                    return this.index;
                }
                set
                {
                    this.index = value;
                }
            }
            private System.Collections.Generic.List<PlayerIOChannel.ValueObject> indexValue;
            public System.Collections.Generic.List<PlayerIOChannel.ValueObject> IndexValue
            {
                get
                {
                    return this.indexValue;
                }
                set
                {
                    this.indexValue = value;
                }
            }
            private int limit;
            public int Limit
            {
                get
                {
                    return this.limit;
                }
                set
                {
                    this.limit = value;
                }
            }
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
            {
                if (this.Table != null)
                {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.Table);
                }
                if (this.Index != null)
                {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.Index);
                }
                // Each non-null value becomes a separate tag-3 entry in list order. Because
                // repeated entries are appended on read, the order is kept. Example: [v1, null,
                // v2] writes two entries and reads back as [v1, v2].
                if (this.IndexValue != null && this.IndexValue.Count > 0)
                {
                    foreach (PlayerIOChannel.ValueObject m in this.IndexValue)
                    {
                        if (m != null)
                        {
                            writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(m, sizeCacheId);
                        }
                    }
                }
                // A Limit of 0 is not written and reads back as 0, so a zero and an absent limit
                // look the same on the wire. Any other value, negative included, is written
                // through WriteInt32 as a varint.
                if (this.Limit != 0)
                {
                    writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.Varint);
                    writer.WriteInt32(this.Limit);
                }
            }
            /// <summary>
            /// Uses the same tag loop. Table, Index and Limit overwrite on repeat, IndexValue
            /// entries append, a mismatched wire type throws with the field name, and unknown tags
            /// are skipped.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
            {
                int __tag;
                PlayerIOClient.Internal.MPB.WireType __fieldtype;
                while (reader.ReadHeader(out __tag, out __fieldtype))
                {
                    switch (__tag)
                    {
                        case 1:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                    this.Table = reader.ReadString();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "Table");
                                break;
                            }
                        case 2:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                    this.Index = reader.ReadString();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "Index");
                                break;
                            }
                        case 3:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                {
                                    if (this.IndexValue == null) this.IndexValue = new System.Collections.Generic.List<PlayerIOChannel.ValueObject>();
                                    this.IndexValue.Add(reader.ReadMessage<PlayerIOChannel.ValueObject>(new PlayerIOChannel.ValueObject()));
                                }
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(3, "IndexValue");
                                break;
                            }
                        case 4:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.Varint)
                                    this.Limit = reader.ReadInt32();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(4, "Limit");
                                break;
                            }
                        default:
                            reader.Skip(__tag, __fieldtype);
                            break;
                    }
                }
            }
            /// <summary>
            /// Mirrors Serialize field for field. Limit adds tag(4) plus its int size only when it
            /// is nonzero.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId) return this.cachedSize;
                int size = 0;
                if (this.Table != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.Table);
                if (this.Index != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.Index);
                if (this.IndexValue != null && this.IndexValue.Count > 0)
                {
                    foreach(PlayerIOChannel.ValueObject m in this.IndexValue)
                    {
                        if(m != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(3) + PlayerIOClient.Internal.MPB.MessageSize.GetMessageSize(m, sizeCacheId);
                    }
                }
                if (this.Limit != 0) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(4) + PlayerIOClient.Internal.MPB.MessageSize.GetInt32Size(this.Limit);
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = size;
                return size;
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// The response to method 94: a repeated list of DatabaseObject messages under tag 1.
        /// </summary>
        public class LoadMatchingObjectsOutput : PlayerIOClient.Internal.MPB.IMessage
        {
            private System.Collections.Generic.List<PlayerIOChannel.DatabaseObject> objects;
            public System.Collections.Generic.List<PlayerIOChannel.DatabaseObject> Objects
            {
                get
                {
                    return this.objects;
                }
                set
                {
                    this.objects = value;
                }
            }
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
            {
                if (this.Objects != null && this.Objects.Count > 0)
                {
                    foreach (PlayerIOChannel.DatabaseObject m in this.Objects)
                    {
                        if (m != null)
                        {
                            writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(m, sizeCacheId);
                        }
                    }
                }
            }
            /// <summary>
            /// Appends one DatabaseObject per tag-1 entry. A response with no entries leaves
            /// Objects null rather than empty, so code reading it has to handle null.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
            {
                int __tag;
                PlayerIOClient.Internal.MPB.WireType __fieldtype;
                while (reader.ReadHeader(out __tag, out __fieldtype))
                {
                    switch (__tag)
                    {
                        case 1:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                {
                                    if (this.Objects == null) this.Objects = new System.Collections.Generic.List<PlayerIOChannel.DatabaseObject>();
                                    this.Objects.Add(reader.ReadMessage<PlayerIOChannel.DatabaseObject>(new PlayerIOChannel.DatabaseObject()));
                                }
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "Objects");
                                break;
                            }
                        default:
                            reader.Skip(__tag, __fieldtype);
                            break;
                    }
                }
            }
            /// <summary>
            /// Adds tag(1) plus the nested size for each non-null object under the shared token.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId) return this.cachedSize;
                int size = 0;
                if (this.Objects != null && this.Objects.Count > 0)
                {
                    foreach(PlayerIOChannel.DatabaseObject m in this.Objects)
                    {
                        if(m != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetMessageSize(m, sizeCacheId);
                    }
                }
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = size;
                return size;
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// Sends Table, Index, IndexValue and Limit as method 94 and passes the output to the
        /// subclass's Convert. It has the same structure as SaveObjectChangesCall.
        /// </summary>
        public abstract class LoadMatchingObjectsCall<T>
        {
            public PlayerIOClient.Internal.PlayerIOChannel Channel;
            private Callback<T> onSuccess;
            public string Table;
            public string Index;
            public System.Collections.Generic.List<PlayerIOChannel.ValueObject> IndexValue;
            public int Limit;
            private bool inUse = false;
            /// <summary>
            /// This synchronous path has no inUse check, so it can run repeatedly on one instance,
            /// including after CallAsync.
            /// </summary>
            public T Call()
            {
                return this.Convert(this.Channel.Call<PlayerIOChannel.LoadMatchingObjectsArgs, PlayerIOChannel.LoadMatchingObjectsOutput, PlayerIOClient.PlayerIOError>(94, new PlayerIOChannel.LoadMatchingObjectsArgs{Table = this.Table, Index = this.Index, IndexValue = this.IndexValue, Limit = this.Limit}));
            }
            /// <summary>
            /// Single use: the first call sets inUse and registers success as the channel callback,
            /// and any later call on this instance throws "Caller already in use".
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOClient.PlayerIOError> onError)
            {
                if (!this.inUse)
                {
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    this.Channel.Call<PlayerIOChannel.LoadMatchingObjectsArgs, PlayerIOChannel.LoadMatchingObjectsOutput, PlayerIOClient.PlayerIOError>(94, new PlayerIOChannel.LoadMatchingObjectsArgs{Table = this.Table, Index = this.Index, IndexValue = this.IndexValue, Limit = this.Limit}, new Callback<PlayerIOChannel.LoadMatchingObjectsOutput>(success), onError);
                }
                else
                {
                    throw new System.Exception("Caller already in use");
                }
            }
            /// <summary>
            /// Converts the output first, then invokes onSuccess if one was given.
            /// </summary>
            private void success(PlayerIOChannel.LoadMatchingObjectsOutput output)
            {
                T s = this.Convert(output);
                if (this.onSuccess != null) this.onSuccess(s);
            }
            public abstract T Convert(PlayerIOChannel.LoadMatchingObjectsOutput output);
        }
        public partial class LoadIndexRangeArgs : PlayerIOClient.Internal.MPB.IMessage
        {
            /// <summary>
            /// LoadIndexRangeArgs holds Table, Index, a start list and a stop list of ValueObject
            /// messages, and a Limit. The start list is written under tag 3 and the stop list under
            /// tag 4.
            /// </summary>
            private string table;
            public string Table
            {
                get
                {
                    return this.table;
                }
                set
                {
                    this.table = value;
                }
            }
            private string index;
            public string Index
            {
                get
                {
                    return this.index;
                }
                set
                {
                    this.index = value;
                }
            }
            private System.Collections.Generic.List<PlayerIOChannel.ValueObject> startIndexValue;
            public System.Collections.Generic.List<PlayerIOChannel.ValueObject> StartIndexValue
            {
                get
                {
                    return this.startIndexValue;
                }
                set
                {
                    this.startIndexValue = value;
                }
            }
            private System.Collections.Generic.List<PlayerIOChannel.ValueObject> stopIndexValue;
            public System.Collections.Generic.List<PlayerIOChannel.ValueObject> StopIndexValue
            {
                get
                {
                    return this.stopIndexValue;
                }
                set
                {
                    this.stopIndexValue = value;
                }
            }
            private int limit;
            public int Limit
            {
                get
                {
                    return this.limit;
                }
                set
                {
                    this.limit = value;
                }
            }
            /// <summary>
            /// Writes tags 1 to 5 in order, leaving out null strings, null or empty lists, null
            /// list entries and a zero Limit. Start and stop values use separate tags, so the two
            /// lists stay distinct on the wire. Example: start [a] and stop [b, c] write tag 3 once
            /// and tag 4 twice.
            /// </summary>
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
            {
                if (this.Table != null)
                {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.Table);
                }
                if (this.Index != null)
                {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.Index);
                }
                if (this.StartIndexValue != null && this.StartIndexValue.Count > 0)
                {
                    foreach (PlayerIOChannel.ValueObject m in this.StartIndexValue)
                    {
                        if (m != null)
                        {
                            writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(m, sizeCacheId);
                        }
                    }
                }
                // Stop values go out only after every start value, but each one is placed by its
                // tag on read, not by its position.
                if (this.StopIndexValue != null && this.StopIndexValue.Count > 0)
                {
                    foreach (PlayerIOChannel.ValueObject m in this.StopIndexValue)
                    {
                        if (m != null)
                        {
                            writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(m, sizeCacheId);
                        }
                    }
                }
                if (this.Limit != 0)
                {
                    writer.WriteTag(5, PlayerIOClient.Internal.MPB.WireType.Varint);
                    writer.WriteInt32(this.Limit);
                }
            }
            /// <summary>
            /// Routes tag-3 entries to StartIndexValue and tag-4 entries to StopIndexValue,
            /// appending each in arrival order. Each list is created only when its first entry
            /// arrives, so a missing bound leaves that list null.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
            {
                int __tag;
                PlayerIOClient.Internal.MPB.WireType __fieldtype;
                while (reader.ReadHeader(out __tag, out __fieldtype))
                {
                    switch (__tag)
                    {
                        case 1:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                    this.Table = reader.ReadString();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "Table");
                                break;
                            }
                        case 2:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                    this.Index = reader.ReadString();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "Index");
                                break;
                            }
                        case 3:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                {
                                    if (this.StartIndexValue == null) this.StartIndexValue = new System.Collections.Generic.List<PlayerIOChannel.ValueObject>();
                                    this.StartIndexValue.Add(reader.ReadMessage<PlayerIOChannel.ValueObject>(new PlayerIOChannel.ValueObject()));
                                }
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(3, "StartIndexValue");
                                break;
                            }
                        case 4:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                {
                                    if (this.StopIndexValue == null) this.StopIndexValue = new System.Collections.Generic.List<PlayerIOChannel.ValueObject>();
                                    this.StopIndexValue.Add(reader.ReadMessage<PlayerIOChannel.ValueObject>(new PlayerIOChannel.ValueObject()));
                                }
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(4, "StopIndexValue");
                                break;
                            }
                        // Limit overwrites on repeat, and any wire type other than varint throws
                        // for tag 5.
                        case 5:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.Varint)
                                    this.Limit = reader.ReadInt32();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(5, "Limit");
                                break;
                            }
                        // Unknown tags are skipped, as in the other messages, so extra fields do
                        // not stop the read.
                        default:
                            reader.Skip(__tag, __fieldtype);
                            break;
                    }
                }
            }
        }
    }
}
