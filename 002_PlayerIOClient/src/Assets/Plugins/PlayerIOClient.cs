/*
 * Defines the wire messages and request helpers for several channel operations. Each message class
 * encodes its properties as numbered fields with Serialize, rebuilds them with Deserialize, and
 * reports its encoded length with CalculateSize. Fields that are null, zero, false or empty are
 * left out, and the other two methods skip exactly the same cases. The call classes copy their
 * public fields into an input message, send it through Channel.Call with a fixed method number,
 * and return the decoded output directly or through a callback. A caller-supplied sizeCacheId
 * object keys the size cache and is passed down to nested TransactionEndpoint and KeyValuePair
 * messages. Generic call classes leave Convert abstract, so subclasses decide what an output
 * message becomes.
 */
using pb = PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal
{
    using P2PGameNetwork = PlayerIOChannel;
    using Converter = DictionaryConverter;
    public abstract partial class PlayerIOChannel {
        public partial class CommerceGetProvidersOutput : pb::IExtensible {
            /// <summary>
            /// Writes field 1 once for each non-null entry of ProviderResults, so a list [a, null,
            /// b] produces two field-1 records and silently drops the null. A null or empty list
            /// writes nothing. VaultContents follows as field 2 only when set. The same sizeCacheId
            /// is handed to each nested message, matching the id CalculateSize uses for those
            /// entries.
            /// </summary>
            public void Serialize(pb::Writer writer, object sizeCacheId) {
                if (ProviderResults != null && ProviderResults.Count > 0)
                {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair i in ProviderResults)
                    {
                        if (i != null)
                        {
                            writer.WriteTag(1, pb::WireType.LengthDelimited);
                            writer.WriteMessage(i, sizeCacheId);
                        }
                    }
                }
                if (VaultContents != null)
                {
                    writer.WriteTag(2, pb::WireType.LengthDelimited);
                    writer.WriteMessage(VaultContents, sizeCacheId);
                }
            }

            /// <summary>
            /// Reads headers until ReadHeader reports no more input. Field numbers match the ones
            /// Serialize writes. A known field arriving with any wire type other than
            /// length-delimited throws BadProtobuf naming that field. Unknown numbers are skipped,
            /// so a message carrying extra fields still decodes.
            /// </summary>
            public void Deserialize(pb::Reader reader) {
                int field;
                pb::WireType wire;
                while (reader.ReadHeader(out field, out wire))
                {
                    switch (field)
                    {
                        case 1:
                            if (wire == pb::WireType.LengthDelimited)
                            {
                                // The list is created only on the first field-1 record. If this
                                // instance already held entries, decoded ones are appended after
                                // them rather than replacing them, so decode into a fresh
                                // instance.
                                if (ProviderResults == null) ProviderResults = new System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair>();
                                // Each record is decoded into a newly constructed KeyValuePair, so
                                // no two entries share an object.
                                ProviderResults.Add(reader.ReadMessage<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair>(new global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair()));
                            }
                            else throw new pb::ProtobufErrors.BadProtobuf(1, "ProviderResults");
                            break;
                        case 2:
                            if (wire == pb::WireType.LengthDelimited)
                            {
                                // If field 2 appears more than once, each record replaces the
                                // previous VaultContents and only the last one read is kept.
                                VaultContents = reader.ReadMessage<global::PlayerIOClient.Internal.PlayerIOChannel.VaultContents>(new global::PlayerIOClient.Internal.PlayerIOChannel.VaultContents());
                            }
                            else throw new pb::ProtobufErrors.BadProtobuf(2, "VaultContents");
                            break;
                        default:
                            reader.Skip(field, wire); // Unknown field - ignore it
                            break;
                    }
                }
            }

            /// <summary>
            /// Reference identity of the id object that cachedSize was computed for.
            /// </summary>
            private object cachedSizeId = null;
            /// <summary>
            /// Size computed for cachedSizeId; it describes the fields as they were at that moment.
            /// </summary>
            private int cachedSize = 0;
            /// <summary>
            /// Returns the stored size when called again with the same id object, compared by
            /// reference. A caller that changes fields must therefore pass a new id to get a fresh
            /// total. Otherwise it sums tag plus nested size for each non-null ProviderResults
            /// entry and for VaultContents, skipping the same cases Serialize skips, since the size
            /// describes those bytes.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                if (ProviderResults != null && ProviderResults.Count > 0)
                {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair i in ProviderResults)
                    {
                        // Null entries are skipped here just as in Serialize, so [a, null, b]
                        // counts two tags and two message sizes.
                        if (i != null) size += pb::WriterBase.GetTagSize(1) + pb::WriterBase.GetMessageSize(i, sizeCacheId);
                    }
                }
                if (VaultContents != null) size += pb::WriterBase.GetTagSize(2) + pb::WriterBase.GetMessageSize(VaultContents, sizeCacheId);
                // The id is recorded only after the full sum, so an exception partway through
                // leaves the previous cache in place.
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Request helper for method 184. A subclass supplies Convert, and the caller fills
        /// Channel, Provider and ProviderArguments before calling.
        /// </summary>
        public abstract class CommerceGetProvidersCall<T> {
            /// <summary>
            /// Channel that carries the request; both Call and CallAsync dereference it, so it must
            /// be set first.
            /// </summary>
            public P2PGameNetwork Channel;
            private Callback<T> onSuccess;
            /// <summary>
            /// Set by the first CallAsync and never cleared in this class, so each instance serves
            /// one asynchronous request. A second CallAsync throws, while the synchronous Call
            /// ignores the flag.
            /// </summary>
            private bool inUse;
            public string Provider;
            public System.Collections.Generic.Dictionary<string, string> ProviderArguments;

            /// <summary>
            /// Maps the decoded output to the caller-facing result; both Call and the async success
            /// path run it.
            /// </summary>
            public abstract T Convert(CommerceGetProvidersOutput output);

            /// <summary>
            /// Uses the Channel.Call overload without callbacks and passes its return value
            /// straight into Convert. ProviderArguments goes through DictionaryConverter before
            /// being placed in the input message. Nothing here catches errors from the channel.
            /// </summary>
            public T Call() {
                return Convert(Channel.Call<CommerceGetProvidersInput, CommerceGetProvidersOutput, PlayerIOError>(184, new CommerceGetProvidersInput() {
                    Provider = Provider,
                    ProviderArguments = Converter.Convert(ProviderArguments)
                }));
            }

            /// <summary>
            /// The guard and flag come before the message is built, so a repeated call fails
            /// without sending anything. onError goes to the channel unchanged, while the success
            /// path is wrapped so Convert runs first.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if(inUse) throw new System.Exception("Caller already in use");
                inUse = true;
                // Kept in a field because success is handed to the channel as a method reference
                // and reads the user's callback from here later.
                this.onSuccess = onSuccess;
                Channel.Call<CommerceGetProvidersInput, CommerceGetProvidersOutput, PlayerIOError>(184,
                    new CommerceGetProvidersInput() {
                        Provider = Provider,
                        ProviderArguments = Converter.Convert(ProviderArguments)
                    }, success, onError);
            }

            /// <summary>
            /// Converts even when onSuccess is null, so any exception or side effect of Convert
            /// still happens. The callback receives the converted value, never the raw output.
            /// </summary>
            private void success(CommerceGetProvidersOutput output) {
                T result = Convert(output);
                if(onSuccess != null) onSuccess(result);
            }
        }

        /// <summary>
        /// Request message for method 200: a key string as field 1 and an unsigned count as field
        /// 2.
        /// </summary>
        public class CommerceVaultConsumeInput : pb::IExtensible {
            private string _Key;
            public string Key
            {
                get { return _Key; }
                set { _Key = value; }
            }

            private uint _Count;
            public uint Count
            {
                get { return _Count; }
                set { _Count = value; }
            }

            /// <summary>
            /// A null Key and a Count of 0 are left out entirely, and Deserialize then leaves the
            /// defaults null and 0. For example, Key "x" with Count 0 writes only field 1.
            /// </summary>
            public void Serialize(pb::Writer writer, object sizeCacheId) {
                if (Key != null)
                {
                    writer.WriteTag(1, pb::WireType.LengthDelimited);
                    writer.WriteString(Key);
                }
                // Because zero is omitted, the encoded bytes cannot distinguish an explicit count
                // of 0 from no count at all.
                if (Count != 0)
                {
                    writer.WriteTag(2, pb::WireType.Varint);
                    writer.WriteUInt32(Count);
                }
            }

            public void Deserialize(pb::Reader reader) {
                int field;
                pb::WireType wire;
                while (reader.ReadHeader(out field, out wire))
                {
                    switch (field)
                    {
                        case 1:
                            if (wire == pb::WireType.LengthDelimited)
                            {
                                // Fields absent from the input keep whatever value the instance
                                // already had, so a reused instance can carry an earlier Key
                                // forward.
                                Key = reader.ReadString();
                            }
                            else throw new pb::ProtobufErrors.BadProtobuf(1, "Key");
                            break;
                        case 2:
                            // Count must arrive as a varint; any other wire type on field 2
                            // throws.
                            if (wire == pb::WireType.Varint)
                            {
                                Count = reader.ReadUInt32();
                            }
                            else throw new pb::ProtobufErrors.BadProtobuf(2, "Count");
                            break;
                        default:
                            reader.Skip(field, wire); // Unknown field - ignore it
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// For Key "ab" and Count 0, only the field-1 tag and string size are added; the Count
            /// term contributes nothing, matching Serialize.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                if (Key != null) size += pb::WriterBase.GetTagSize(1) + pb::WriterBase.GetStringSize(Key);
                if (Count != 0) size += pb::WriterBase.GetTagSize(2) + pb::WriterBase.GetUInt32Size(Count);
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Empty response for method 200: nothing is written, every incoming field is skipped, and
        /// the size is always 0.
        /// </summary>
        public class CommerceVaultConsumeOutput : pb::IExtensible {
            public void Serialize(pb::Writer writer, object sizeCacheId) {
            }

            /// <summary>
            /// Drains the reader by skipping every field, so a response that does carry data is
            /// still consumed without error.
            /// </summary>
            public void Deserialize(pb::Reader reader) {
                int field;
                pb::WireType wire;
                while (reader.ReadHeader(out field, out wire)) reader.Skip(field, wire);
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// The id is still recorded, though the cached value can only ever be 0.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Request helper for method 200 with no result value; success only signals completion.
        /// </summary>
        public class CommerceVaultConsumeCall {
            public P2PGameNetwork Channel;
            private Callback onSuccess;
            private bool inUse;
            public string Key;
            public uint Count;

            /// <summary>
            /// Sends Key and Count with the synchronous overload and discards the empty output.
            /// </summary>
            public void Call() {
                Channel.Call<CommerceVaultConsumeInput, CommerceVaultConsumeOutput, PlayerIOError>(200, new CommerceVaultConsumeInput() {
                    Key = Key,
                    Count = Count
                });
            }

            /// <summary>
            /// Same single-use rule as the other helpers: inUse is set before sending and never
            /// cleared here, so this instance cannot issue a second CallAsync.
            /// </summary>
            public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
                if(inUse) throw new System.Exception("Caller already in use");
                inUse = true;
                this.onSuccess = onSuccess;
                Channel.Call<CommerceVaultConsumeInput, CommerceVaultConsumeOutput, PlayerIOError>(200,
                    new CommerceVaultConsumeInput() {
                        Key = Key,
                        Count = Count
                    }, success, onError);
            }

            /// <summary>
            /// The output has no fields and is ignored. Only the parameterless callback runs, and
            /// only if one was given.
            /// </summary>
            private void success(CommerceVaultConsumeOutput output) {
                if(onSuccess != null) onSuccess();
            }
        }

        /// <summary>
        /// Request message for method 203, carrying one string as field 1.
        /// </summary>
        public class SetPartnerInput : pb::IExtensible {
            private string _PartnerId;
            public string PartnerId
            {
                get { return _PartnerId; }
                set { _PartnerId = value; }
            }

            /// <summary>
            /// A null PartnerId writes nothing, leaving an empty message. An empty string is still
            /// written, because only null is checked.
            /// </summary>
            public void Serialize(pb::Writer writer, object sizeCacheId) {
                if (PartnerId != null)
                {
                    writer.WriteTag(1, pb::WireType.LengthDelimited);
                    writer.WriteString(PartnerId);
                }
            }

            public void Deserialize(pb::Reader reader) {
                int field;
                pb::WireType wire;
                while (reader.ReadHeader(out field, out wire))
                {
                    switch (field)
                    {
                        case 1:
                            if (wire == pb::WireType.LengthDelimited)
                            {
                                // If field 1 appears more than once, each value overwrites the
                                // last, so the final one read wins.
                                PartnerId = reader.ReadString();
                            }
                            else throw new pb::ProtobufErrors.BadProtobuf(1, "PartnerId");
                            break;
                        default:
                            reader.Skip(field, wire); // Unknown field - ignore it
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Adds tag plus string size only when PartnerId is non-null, the same condition
            /// Serialize uses.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                if (PartnerId != null) size += pb::WriterBase.GetTagSize(1) + pb::WriterBase.GetStringSize(PartnerId);
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Empty response for method 203; like CommerceVaultConsumeOutput, it writes nothing and
        /// skips all input.
        /// </summary>
        public class SetPartnerOutput : pb::IExtensible {
            public void Serialize(pb::Writer writer, object sizeCacheId) {
            }

            /// <summary>
            /// Consumes and discards every field.
            /// </summary>
            public void Deserialize(pb::Reader reader) {
                int field;
                pb::WireType wire;
                while (reader.ReadHeader(out field, out wire)) reader.Skip(field, wire);
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Helper for method 203; fill Channel and PartnerId before calling.
        /// </summary>
        public class SetPartnerCall {
            public P2PGameNetwork Channel;
            private Callback onSuccess;
            private bool inUse;
            public string PartnerId;

            /// <summary>
            /// Synchronous form; the empty output is dropped.
            /// </summary>
            public void Call() {
                Channel.Call<SetPartnerInput, SetPartnerOutput, PlayerIOError>(203, new SetPartnerInput() {
                    PartnerId = PartnerId
                });
            }

            /// <summary>
            /// Throws if this instance has already started an asynchronous request, since inUse is
            /// never reset.
            /// </summary>
            public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
                if(inUse) throw new System.Exception("Caller already in use");
                inUse = true;
                this.onSuccess = onSuccess;
                Channel.Call<SetPartnerInput, SetPartnerOutput, PlayerIOError>(203,
                    new SetPartnerInput() {
                        PartnerId = PartnerId
                    }, success, onError);
            }

            /// <summary>
            /// Signals completion only; nothing from the output reaches the caller.
            /// </summary>
            private void success(SetPartnerOutput output) {
                if(onSuccess != null) onSuccess();
            }
        }

        /// <summary>
        /// Request message for method 213, holding a single optional string as field 1.
        /// </summary>
        public class CommerceStartTransactionRequest : pb::IExtensible {
            private string _LastVersion;
            public string LastVersion
            {
                get { return _LastVersion; }
                set { _LastVersion = value; }
            }

            /// <summary>
            /// LastVersion is written only when non-null, so a null value yields a zero-length
            /// message.
            /// </summary>
            public void Serialize(pb::Writer writer, object sizeCacheId) {
                if (LastVersion != null)
                {
                    writer.WriteTag(1, pb::WireType.LengthDelimited);
                    writer.WriteString(LastVersion);
                }
            }

            /// <summary>
            /// A wrong wire type on field 1 throws; every other field number is skipped.
            /// </summary>
            public void Deserialize(pb::Reader reader) {
                int field;
                pb::WireType wire;
                while (reader.ReadHeader(out field, out wire))
                {
                    switch (field)
                    {
                        case 1:
                            if (wire == pb::WireType.LengthDelimited)
                            {
                                LastVersion = reader.ReadString();
                            }
                            else throw new pb::ProtobufErrors.BadProtobuf(1, "LastVersion");
                            break;
                        default:
                            reader.Skip(field, wire); // Unknown field - ignore it
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// The sum is either 0 or the tag plus string size of LastVersion.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                if (LastVersion != null) size += pb::WriterBase.GetTagSize(1) + pb::WriterBase.GetStringSize(LastVersion);
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Response for method 213: a version string as field 1, then zero or more
        /// TransactionEndpoint records, each as its own field-2 entry.
        /// </summary>
        public class CommerceStartTransactionOutput : pb::IExtensible {
            private string _Version;
            public string Version
            {
                get { return _Version; }
                set { _Version = value; }
            }

            private global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint> _Endpoints;
            public global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint> Endpoints
            {
                get { return _Endpoints; }
                set { _Endpoints = value; }
            }

            /// <summary>
            /// Version goes first, then one length-delimited record per non-null endpoint, in list
            /// order.
            /// </summary>
            public void Serialize(pb::Writer writer, object sizeCacheId) {
                if (Version != null)
                {
                    writer.WriteTag(1, pb::WireType.LengthDelimited);
                    writer.WriteString(Version);
                }
                if (Endpoints != null && Endpoints.Count > 0)
                {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint i in Endpoints)
                    {
                        if (i != null)
                        {
                            writer.WriteTag(2, pb::WireType.LengthDelimited);
                            writer.WriteMessage(i, sizeCacheId);
                        }
                    }
                }
            }

            /// <summary>
            /// Field 1 overwrites Version. Each field-2 record appends one decoded endpoint, so
            /// list order follows the order records arrive.
            /// </summary>
            public void Deserialize(pb::Reader reader) {
                int field;
                pb::WireType wire;
                while (reader.ReadHeader(out field, out wire))
                {
                    switch (field)
                    {
                        case 1:
                            if (wire == pb::WireType.LengthDelimited)
                            {
                                Version = reader.ReadString();
                            }
                            else throw new pb::ProtobufErrors.BadProtobuf(1, "Version");
                            break;
                        case 2:
                            if (wire == pb::WireType.LengthDelimited)
                            {
                                // Created lazily, so a response with no endpoints leaves Endpoints
                                // null rather than an empty list; callers reading it must handle
                                // null.
                                if (Endpoints == null) Endpoints = new global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint>();
                                Endpoints.Add(reader.ReadMessage<global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint>(new global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint()));
                            }
                            else throw new pb::ProtobufErrors.BadProtobuf(2, "Endpoints");
                            break;
                        default:
                            reader.Skip(field, wire); // Unknown field - ignore it
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// With Version set and Endpoints [e1, null], the total is tag 1 plus the string size
            /// plus tag 2 plus e1's nested size. The null entry adds nothing.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                if (Version != null) size += pb::WriterBase.GetTagSize(1) + pb::WriterBase.GetStringSize(Version);
                if (Endpoints != null && Endpoints.Count > 0)
                {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint i in Endpoints)
                    {
                        // The same id is passed along with each endpoint, so nested sizes are
                        // keyed to this pass as well.
                        if (i != null) size += pb::WriterBase.GetTagSize(2) + pb::WriterBase.GetMessageSize(i, sizeCacheId);
                    }
                }
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Nested record used in both transaction outputs and the refresh input. It holds two
        /// strings, a repeated list of KeyValuePair configuration entries, and a flag.
        /// </summary>
        public class TransactionEndpoint : pb::IExtensible {
            private string _Type;
            public string Type
            {
                get { return _Type; }
                set { _Type = value; }
            }

            private string _Identifier;
            public string Identifier
            {
                get { return _Identifier; }
                set { _Identifier = value; }
            }

            private global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair> _Configuration;
            public global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair> Configuration
            {
                get { return _Configuration; }
                set { _Configuration = value; }
            }

            private bool _Enabled;
            public bool Enabled
            {
                get { return _Enabled; }
                set { _Enabled = value; }
            }

            /// <summary>
            /// Fields go out in number order 1 to 4. Each string appears only when non-null, and
            /// each configuration entry only when non-null.
            /// </summary>
            public void Serialize(pb::Writer writer, object sizeCacheId) {
                if (Type != null)
                {
                    writer.WriteTag(1, pb::WireType.LengthDelimited);
                    writer.WriteString(Type);
                }
                if (Identifier != null)
                {
                    writer.WriteTag(2, pb::WireType.LengthDelimited);
                    writer.WriteString(Identifier);
                }
                if (Configuration != null && Configuration.Count > 0)
                {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair i in Configuration)
                    {
                        if (i != null)
                        {
                            writer.WriteTag(3, pb::WireType.LengthDelimited);
                            writer.WriteMessage(i, sizeCacheId);
                        }
                    }
                }
                // A false Enabled produces no bytes, and Deserialize keeps the default false when
                // field 4 is absent, so both values survive a round trip.
                if (Enabled)
                {
                    writer.WriteTag(4, pb::WireType.Varint);
                    writer.WriteBool(Enabled);
                }
            }

            /// <summary>
            /// Each case checks the wire type Serialize uses for that field. A mismatch on any of
            /// fields 1 to 4 throws BadProtobuf with that field's number and name.
            /// </summary>
            public void Deserialize(pb::Reader reader) {
                int field;
                pb::WireType wire;
                while (reader.ReadHeader(out field, out wire))
                {
                    switch (field)
                    {
                        case 1:
                            if (wire == pb::WireType.LengthDelimited)
                            {
                                Type = reader.ReadString();
                            }
                            else throw new pb::ProtobufErrors.BadProtobuf(1, "Type");
                            break;
                        case 2:
                            if (wire == pb::WireType.LengthDelimited)
                            {
                                Identifier = reader.ReadString();
                            }
                            else throw new pb::ProtobufErrors.BadProtobuf(2, "Identifier");
                            break;
                        case 3:
                            if (wire == pb::WireType.LengthDelimited)
                            {
                                // Configuration entries accumulate across field-3 records; on a
                                // reused instance they are appended to the existing ones.
                                if (Configuration == null) Configuration = new global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair>();
                                Configuration.Add(reader.ReadMessage<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair>(new global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair()));
                            }
                            else throw new pb::ProtobufErrors.BadProtobuf(3, "Configuration");
                            break;
                        case 4:
                            if (wire == pb::WireType.Varint)
                            {
                                // Field 4 must arrive as a varint, which ReadBool turns into the
                                // flag.
                                Enabled = reader.ReadBool();
                            }
                            else throw new pb::ProtobufErrors.BadProtobuf(4, "Enabled");
                            break;
                        default:
                            reader.Skip(field, wire); // Unknown field - ignore it
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Mirrors Serialize's four conditions: null strings, a null or empty Configuration,
            /// null entries and a false Enabled all add 0. An endpoint with only Enabled true
            /// therefore costs tag 4 plus one bool.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                if (Type != null) size += pb::WriterBase.GetTagSize(1) + pb::WriterBase.GetStringSize(Type);
                if (Identifier != null) size += pb::WriterBase.GetTagSize(2) + pb::WriterBase.GetStringSize(Identifier);
                if (Configuration != null && Configuration.Count > 0)
                {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair i in Configuration)
                    {
                        if (i != null) size += pb::WriterBase.GetTagSize(3) + pb::WriterBase.GetMessageSize(i, sizeCacheId);
                    }
                }
                if (Enabled) size += pb::WriterBase.GetTagSize(4) + pb::WriterBase.GetBoolSize(Enabled);
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Helper for method 213, generic over the result type Convert produces from the
        /// start-transaction output.
        /// </summary>
        public abstract class CommerceStartTransactionCall<T> {
            public P2PGameNetwork Channel;
            private Callback<T> onSuccess;
            private bool inUse;
            /// <summary>
            /// Copied into the request's LastVersion; leaving it null sends an empty request.
            /// </summary>
            public string LastVersion;

            public abstract T Convert(CommerceStartTransactionOutput output);

            /// <summary>
            /// Synchronous form: the decoded output goes straight through Convert to the caller.
            /// </summary>
            public T Call() {
                return Convert(Channel.Call<CommerceStartTransactionRequest, CommerceStartTransactionOutput, PlayerIOError>(213, new CommerceStartTransactionRequest() {
                    LastVersion = LastVersion
                }));
            }

            /// <summary>
            /// The single-use guard runs before any request is built.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if(inUse) throw new System.Exception("Caller already in use");
                inUse = true;
                this.onSuccess = onSuccess;
                Channel.Call<CommerceStartTransactionRequest, CommerceStartTransactionOutput, PlayerIOError>(213,
                    new CommerceStartTransactionRequest() {
                        LastVersion = LastVersion
                    }, success, onError);
            }

            /// <summary>
            /// Convert runs before the callback check, as in the other generic helpers.
            /// </summary>
            private void success(CommerceStartTransactionOutput output) {
                T result = Convert(output);
                if(onSuccess != null) onSuccess(result);
            }
        }

        /// <summary>
        /// Refresh request message: LastVersion as field 1 plus endpoints as repeated field 2, the
        /// same layout the start and refresh outputs use.
        /// </summary>
        public class CommerceRefreshTransactionInput : pb::IExtensible {
            private string _LastVersion;
            public string LastVersion
            {
                get { return _LastVersion; }
                set { _LastVersion = value; }
            }

            private global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint> _Endpoints;
            public global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint> Endpoints
            {
                get { return _Endpoints; }
                set { _Endpoints = value; }
            }

            /// <summary>
            /// A null LastVersion and null or empty Endpoints produce zero bytes, and null entries
            /// within the list are dropped.
            /// </summary>
            public void Serialize(pb::Writer writer, object sizeCacheId) {
                if (LastVersion != null)
                {
                    writer.WriteTag(1, pb::WireType.LengthDelimited);
                    writer.WriteString(LastVersion);
                }
                if (Endpoints != null && Endpoints.Count > 0)
                {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint i in Endpoints)
                    {
                        if (i != null)
                        {
                            writer.WriteTag(2, pb::WireType.LengthDelimited);
                            writer.WriteMessage(i, sizeCacheId);
                        }
                    }
                }
            }

            /// <summary>
            /// Field 1 overwrites, repeated field 2 appends, and unknown fields are skipped.
            /// </summary>
            public void Deserialize(pb::Reader reader) {
                int field;
                pb::WireType wire;
                while (reader.ReadHeader(out field, out wire))
                {
                    switch (field)
                    {
                        case 1:
                            if (wire == pb::WireType.LengthDelimited)
                            {
                                LastVersion = reader.ReadString();
                            }
                            else throw new pb::ProtobufErrors.BadProtobuf(1, "LastVersion");
                            break;
                        case 2:
                            if (wire == pb::WireType.LengthDelimited)
                            {
                                if (Endpoints == null) Endpoints = new global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint>();
                                Endpoints.Add(reader.ReadMessage<global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint>(new global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint()));
                            }
                            else throw new pb::ProtobufErrors.BadProtobuf(2, "Endpoints");
                            break;
                        default:
                            reader.Skip(field, wire); // Unknown field - ignore it
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Each non-null endpoint adds one field-2 tag plus its nested size, computed under the
            /// same id as this message.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                if (LastVersion != null) size += pb::WriterBase.GetTagSize(1) + pb::WriterBase.GetStringSize(LastVersion);
                if (Endpoints != null && Endpoints.Count > 0)
                {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint i in Endpoints)
                    {
                        if (i != null) size += pb::WriterBase.GetTagSize(2) + pb::WriterBase.GetMessageSize(i, sizeCacheId);
                    }
                }
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Refresh response with the same field layout as CommerceStartTransactionOutput: a version
        /// string, then repeated endpoints.
        /// </summary>
        public class CommerceRefreshTransactionOutput : pb::IExtensible {
            private string _Version;
            public string Version
            {
                get { return _Version; }
                set { _Version = value; }
            }

            private global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint> _Endpoints;
            public global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint> Endpoints
            {
                get { return _Endpoints; }
                set { _Endpoints = value; }
            }

            /// <summary>
            /// Writes Version, then each non-null endpoint in list order.
            /// </summary>
            public void Serialize(pb::Writer writer, object sizeCacheId) {
                if (Version != null)
                {
                    writer.WriteTag(1, pb::WireType.LengthDelimited);
                    writer.WriteString(Version);
                }
                if (Endpoints != null && Endpoints.Count > 0)
                {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint i in Endpoints)
                    {
                        if (i != null)
                        {
                            writer.WriteTag(2, pb::WireType.LengthDelimited);
                            writer.WriteMessage(i, sizeCacheId);
                        }
                    }
                }
            }

            /// <summary>
            /// Endpoints stays null when no field-2 record arrives.
            /// </summary>
            public void Deserialize(pb::Reader reader) {
                int field;
                pb::WireType wire;
                while (reader.ReadHeader(out field, out wire))
                {
                    switch (field)
                    {
                        case 1:
                            if (wire == pb::WireType.LengthDelimited)
                            {
                                Version = reader.ReadString();
                            }
                            else throw new pb::ProtobufErrors.BadProtobuf(1, "Version");
                            break;
                        case 2:
                            if (wire == pb::WireType.LengthDelimited)
                            {
                                if (Endpoints == null) Endpoints = new global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint>();
                                Endpoints.Add(reader.ReadMessage<global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint>(new global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint()));
                            }
                            else throw new pb::ProtobufErrors.BadProtobuf(2, "Endpoints");
                            break;
                        default:
                            reader.Skip(field, wire); // Unknown field - ignore it
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Same sum as the start-transaction output: the Version term plus one tag and nested
            /// size per non-null endpoint.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) return cachedSize;
                int size = 0;
                if (Version != null) size += pb::WriterBase.GetTagSize(1) + pb::WriterBase.GetStringSize(Version);
                if (Endpoints != null && Endpoints.Count > 0)
                {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.TransactionEndpoint i in Endpoints)
                    {
                        if (i != null) size += pb::WriterBase.GetTagSize(2) + pb::WriterBase.GetMessageSize(i, sizeCacheId);
                    }
                }
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        public abstract partial class CommerceRefreshTransactionCall<T> {
            /// <summary>
            /// Channel that will carry the refresh request.
            /// </summary>
            public P2PGameNetwork Channel;
            private Callback<T> onSuccess;
            /// <summary>
            /// Version value for the refresh request, matching the LastVersion field of
            /// CommerceRefreshTransactionInput.
            /// </summary>
            public string LastVersion;
            /// <summary>
            /// Endpoint records of the same type the refresh input message carries in its field 2.
            /// </summary>
            public System.Collections.Generic.List<TransactionEndpoint> Endpoints;

            /// <summary>
            /// Turns a decoded refresh output into the caller's result type.
            /// </summary>
            public abstract T Convert(CommerceRefreshTransactionOutput output);
        }
    }
}
