/*
 * Defines the request and reply messages for two remote calls, numbered 50 and 53, plus the nested
 * message types that describe new database objects and their typed values. The message classes
 * implement MPB.IBuildable through three cooperating members. Serialize writes each present field
 * as a tag and then its value, in ascending field order. Deserialize reads headers in a loop and
 * dispatches on the field number, and CalculateSize totals the same fields under the same presence
 * tests, memoizing the result per sizeCacheId and passing that id to every nested message. The
 * caller classes copy their public fields into a fresh args message, convert dictionary fields,
 * and hand the message to Channel.Call with the call number.
 */
namespace PlayerIOClient.Internal
{
    using ArrayProperty = PlayerIOChannel.PropertyBagItem;
    using ValueObjectType = PlayerIOChannel.ValueType;
    using Convert = DictionaryConverter;
    public abstract partial class PlayerIOChannel
    {
        public partial class LogItemArgs : MPB.IBuildable
        {
            /// <summary>
            /// Adds, for each string field that is not null, its tag size plus its string size,
            /// then one tag-plus-message size per non-null ExtraData entry under field 5. Example:
            /// with Source and Error set and the rest null, the total is
            /// GetTagSize(1)+GetStringSize(Source)+GetTagSize(2)+GetStringSize(Error).
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                // The check compares two object references, so the cached size is reused only when
                // the very same id instance is passed again; any other id object forces a full
                // recount.
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }
                int size = 0;
                if (Source != null)
                {
                    size += MPB.SizeCalculator.GetTagSize(1) + MPB.SizeCalculator.GetStringSize(Source);
                }
                if (Error != null)
                {
                    size += MPB.SizeCalculator.GetTagSize(2) + MPB.SizeCalculator.GetStringSize(Error);
                }
                if (Details != null)
                {
                    size += MPB.SizeCalculator.GetTagSize(3) + MPB.SizeCalculator.GetStringSize(Details);
                }
                if (Stacktrace != null)
                {
                    size += MPB.SizeCalculator.GetTagSize(4) + MPB.SizeCalculator.GetStringSize(Stacktrace);
                }
                if (ExtraData != null && ExtraData.Count > 0)
                {
                    // ExtraData is a repeated field, so every entry adds its own tag: three
                    // non-null pairs count GetTagSize(5) three times, and null entries add
                    // nothing.
                    foreach (KeyValuePair pair in ExtraData)
                    {
                        if (pair != null)
                        {
                            // Passing sizeCacheId down lets each KeyValuePair memoize its own size
                            // under the same id.
                            size += MPB.SizeCalculator.GetTagSize(5) + MPB.SizeCalculator.GetMessageSize(pair, sizeCacheId);
                        }
                    }
                }
                // Both values are stored together only after a complete count, so a repeat call
                // with this id returns at once.
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
            /// <summary>
            /// Id of the last completed size computation; paired with cachedSize below.
            /// </summary>
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// Reply for call 50, which has no fields: it writes nothing, reads past whatever arrives
        /// and always measures 0.
        /// </summary>
        public class LogItemResult : MPB.IBuildable
        {
            public void Serialize(MPB.Writer writer, object sizeCacheId)
            {
            }
            /// <summary>
            /// Every field found is skipped whatever its number or wire type, so any content in the
            /// reply is read past and discarded.
            /// </summary>
            public void Deserialize(MPB.Reader reader)
            {
                int fieldNumber;
                MPB.WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType))
                {
                    reader.Skip(fieldNumber, wireType);
                }
            }
            /// <summary>
            /// The id is recorded, but the returned size is 0 in every case because the message has
            /// no fields.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId != sizeCacheId)
                {
                    cachedSizeId = sizeCacheId;
                    cachedSize = 0;
                }
                return cachedSize;
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// Holds the call arguments as plain public fields; Channel must be set before calling.
        /// Each Call or CallAsync builds a fresh LogItemArgs from the fields' current values, so
        /// later changes to the fields do not alter a request already built.
        /// </summary>
        public class LogItemCaller
        {
            public Internal.PlayerIOChannel Channel;
            public string Source;
            public string Error;
            public string Details;
            public string Stacktrace;
            public System.Collections.Generic.Dictionary<string, string> ExtraData;
            /// <summary>
            /// Guard for CallAsync: it is set on the first asynchronous call, and nothing in this
            /// class clears it, so a second CallAsync on the same instance throws.
            /// </summary>
            private bool inUse = false;
            /// <summary>
            /// Sends call 50 with no callbacks; it neither checks nor sets inUse.
            /// </summary>
            public void Call()
            {
                // The string dictionary is converted into the KeyValuePair collection that
                // LogItemArgs.ExtraData holds.
                Channel.Call<LogItemArgs, LogItemResult, PlayerIOError>(50, new LogItemArgs() { Source = Source, Error = Error, Details = Details, Stacktrace = Stacktrace, ExtraData = Convert.Convert(ExtraData) });
            }
            private Callback onSuccess;
            /// <summary>
            /// onSuccess is kept on the instance because the channel invokes success with a typed
            /// result and success then needs the user's parameterless callback; onError is passed
            /// straight to the channel.
            /// </summary>
            public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError)
            {
                if (!inUse)
                {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<LogItemArgs, LogItemResult, PlayerIOError>(50, new LogItemArgs() { Source = Source, Error = Error, Details = Details, Stacktrace = Stacktrace, ExtraData = Convert.Convert(ExtraData) }, success, onError);
                }
                else
                {
                    // A plain System.Exception thrown here reaches the caller directly and not
                    // through onError.
                    throw new System.Exception("Caller already in use");
                }
            }
            /// <summary>
            /// Adapts the channel's typed success callback to the user's parameterless one: the
            /// LogItemResult carries no data and is dropped, and a null onSuccess means nothing
            /// runs.
            /// </summary>
            private void success(LogItemResult output)
            {
                {
                    if (onSuccess != null)
                    {
                        onSuccess();
                    }
                }
            }
        }
        /// <summary>
        /// Argument message for call 53, with fields 1 to 3; field 3 is repeated, one KeyValuePair
        /// per room data entry.
        /// </summary>
        public class CreateRoomArgs : MPB.IBuildable
        {
            private string extendedRoomId;
            /// <summary>
            /// Sent as an Int32 varint under field 2; 0 is never written, so an absent field 2
            /// reads back as 0.
            /// </summary>
            private int visible;
            private System.Collections.Generic.List<KeyValuePair> roomData;
            public string ExtendedRoomId
            {
                get { return extendedRoomId; }
                set { extendedRoomId = value; }
            }
            public int Visible
            {
                get { return visible; }
                set { visible = value; }
            }
            public System.Collections.Generic.List<KeyValuePair> RoomData
            {
                get { return roomData; }
                set { roomData = value; }
            }
            /// <summary>
            /// Writes fields in ascending number order, each as a tag with its wire type followed
            /// by the value. The presence tests here must stay identical to those in CalculateSize
            /// so that the computed size covers exactly the bytes emitted.
            /// </summary>
            public void Serialize(MPB.Writer writer, object sizeCacheId)
            {
                if (ExtendedRoomId != null)
                {
                    writer.WriteTag(1, MPB.WireType.LengthDelimited);
                    writer.WriteString(ExtendedRoomId);
                }
                // Example: Visible = 0 writes nothing for field 2, while Visible = 1 writes tag 2
                // as a varint and then 1; negative values are written as well, because the test is
                // only against zero.
                if (Visible != 0)
                {
                    writer.WriteTag(2, MPB.WireType.Varint);
                    writer.WriteInt32(Visible);
                }
                if (RoomData != null && RoomData.Count > 0)
                {
                    foreach (KeyValuePair pair in RoomData)
                    {
                        // Null entries are skipped, so the list [pair, null, pair] produces two
                        // field 3 entries; CalculateSize skips the same nulls.
                        if (pair != null)
                        {
                            writer.WriteTag(3, MPB.WireType.LengthDelimited);
                            writer.WriteMessage(pair, sizeCacheId);
                        }
                    }
                }
            }
            /// <summary>
            /// Reads headers until ReadHeader returns false and applies each field as it arrives.
            /// Fields may come in any order, and a scalar field seen twice keeps its last value.
            /// </summary>
            public void Deserialize(MPB.Reader reader)
            {
                int fieldNumber;
                MPB.WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType))
                {
                    switch (fieldNumber)
                    {
                        case 1:
                            // A known field number that arrives with the wrong wire type throws,
                            // naming the field number and the property, instead of being skipped.
                            if (wireType != MPB.WireType.LengthDelimited)
                            {
                                throw new MPB.ProtocolErrors.InvalidWireTypeException(1, "ExtendedRoomId");
                            }
                            ExtendedRoomId = reader.ReadString();
                            break;
                        case 2:
                            if (wireType != MPB.WireType.Varint)
                            {
                                throw new MPB.ProtocolErrors.InvalidWireTypeException(2, "Visible");
                            }
                            Visible = reader.ReadInt32();
                            break;
                        case 3:
                            if (wireType != MPB.WireType.LengthDelimited)
                            {
                                throw new MPB.ProtocolErrors.InvalidWireTypeException(3, "RoomData");
                            }
                            // The list is created only on the first field 3, so a message without
                            // room data leaves RoomData null rather than empty; entries are
                            // appended to any list already set before Deserialize.
                            if (RoomData == null)
                            {
                                RoomData = new System.Collections.Generic.List<KeyValuePair>();
                            }
                            // Each occurrence is read into a new KeyValuePair that the reader
                            // fills and returns.
                            RoomData.Add(reader.ReadMessage<KeyValuePair>(new KeyValuePair()));
                            break;
                        // Field numbers not listed above are skipped by wire type, so extra fields
                        // do not stop the read.
                        default:
                            reader.Skip(fieldNumber, wireType);
                            break;
                    }
                }
            }
            /// <summary>
            /// Mirrors Serialize field by field, with the same order, the same null, zero and empty
            /// checks and the same skip of null RoomData entries. Example: ExtendedRoomId set,
            /// Visible = 2 and two pairs give GetTagSize(1)+GetStringSize(id) +
            /// GetTagSize(2)+GetInt32Size(2) + twice GetTagSize(3), plus each pair's message size.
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
                    size += MPB.SizeCalculator.GetTagSize(1) + MPB.SizeCalculator.GetStringSize(ExtendedRoomId);
                }
                if (Visible != 0)
                {
                    size += MPB.SizeCalculator.GetTagSize(2) + MPB.SizeCalculator.GetInt32Size(Visible);
                }
                if (RoomData != null && RoomData.Count > 0)
                {
                    foreach (KeyValuePair pair in RoomData)
                    {
                        if (pair != null)
                        {
                            size += MPB.SizeCalculator.GetTagSize(3) + MPB.SizeCalculator.GetMessageSize(pair, sizeCacheId);
                        }
                    }
                }
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// Reply for call 53, shaped like LogItemResult: it writes nothing, skips every field it
        /// reads and always measures 0.
        /// </summary>
        public class CreateRoomResult : MPB.IBuildable
        {
            public void Serialize(MPB.Writer writer, object sizeCacheId)
            {
            }
            public void Deserialize(MPB.Reader reader)
            {
                int fieldNumber;
                MPB.WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType))
                {
                    reader.Skip(fieldNumber, wireType);
                }
            }
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId != sizeCacheId)
                {
                    cachedSizeId = sizeCacheId;
                    cachedSize = 0;
                }
                return cachedSize;
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// Works like LogItemCaller but for call 53: the public fields hold the room id, the
        /// visibility and a string dictionary of room data, copied into a new CreateRoomArgs on
        /// each call.
        /// </summary>
        public class CreateRoomCaller
        {
            public Internal.PlayerIOChannel Channel;
            public string ExtendedRoomId;
            public int Visible;
            public System.Collections.Generic.Dictionary<string, string> RoomData;
            /// <summary>
            /// One-shot guard for CallAsync; nothing in this class clears it, so each asynchronous
            /// request needs its own caller instance.
            /// </summary>
            private bool inUse = false;
            public void Call()
            {
                // RoomData is converted into the KeyValuePair list type that
                // CreateRoomArgs.RoomData declares.
                Channel.Call<CreateRoomArgs, CreateRoomResult, PlayerIOError>(53, new CreateRoomArgs() { ExtendedRoomId = ExtendedRoomId, Visible = Visible, RoomData = Convert.Convert(RoomData) });
            }
            private Callback onSuccess;
            public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError)
            {
                if (!inUse)
                {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    // The success adapter and onError go to the channel; CreateRoomResult only
                    // fixes how the reply is parsed, since it carries no data.
                    Channel.Call<CreateRoomArgs, CreateRoomResult, PlayerIOError>(53, new CreateRoomArgs() { ExtendedRoomId = ExtendedRoomId, Visible = Visible, RoomData = Convert.Convert(RoomData) }, success, onError);
                }
                else
                {
                    throw new System.Exception("Caller already in use");
                }
            }
            /// <summary>
            /// Drops the empty result and calls the stored onSuccess when one was given.
            /// </summary>
            private void success(CreateRoomResult output)
            {
                {
                    if (onSuccess != null)
                    {
                        onSuccess();
                    }
                }
            }
        }
        /// <summary>
        /// Request message holding a batch of new objects as repeated field 1 and a flag as field
        /// 2.
        /// </summary>
        public class CreateObjectsInput : MPB.IBuildable
        {
            private System.Collections.Generic.List<NewDatabaseObject> objects;
            private bool loadExisting;
            public System.Collections.Generic.List<NewDatabaseObject> Objects
            {
                get { return objects; }
                set { objects = value; }
            }
            public bool LoadExisting
            {
                get { return loadExisting; }
                set { loadExisting = value; }
            }
            /// <summary>
            /// Each non-null object becomes one field 1 entry in list order, so the reader rebuilds
            /// the same order without the nulls.
            /// </summary>
            public void Serialize(MPB.Writer writer, object sizeCacheId)
            {
                if (Objects != null && Objects.Count > 0)
                {
                    foreach (NewDatabaseObject item in Objects)
                    {
                        if (item != null)
                        {
                            writer.WriteTag(1, MPB.WireType.LengthDelimited);
                            writer.WriteMessage(item, sizeCacheId);
                        }
                    }
                }
                // A false flag is omitted, so a reader that never sees field 2 keeps LoadExisting
                // at false.
                if (LoadExisting)
                {
                    writer.WriteTag(2, MPB.WireType.Varint);
                    writer.WriteBool(LoadExisting);
                }
            }
            /// <summary>
            /// Repeated field 1 appends to Objects, creating the list on first use; a reader that
            /// finds field 2 more than once keeps the last value.
            /// </summary>
            public void Deserialize(MPB.Reader reader)
            {
                int fieldNumber;
                MPB.WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType))
                {
                    switch (fieldNumber)
                    {
                        case 1:
                            if (wireType != MPB.WireType.LengthDelimited)
                            {
                                throw new MPB.ProtocolErrors.InvalidWireTypeException(1, "Objects");
                            }
                            if (Objects == null)
                            {
                                Objects = new System.Collections.Generic.List<NewDatabaseObject>();
                            }
                            Objects.Add(reader.ReadMessage<NewDatabaseObject>(new NewDatabaseObject()));
                            break;
                        case 2:
                            if (wireType != MPB.WireType.Varint)
                            {
                                throw new MPB.ProtocolErrors.InvalidWireTypeException(2, "LoadExisting");
                            }
                            LoadExisting = reader.ReadBool();
                            break;
                        default:
                            reader.Skip(fieldNumber, wireType);
                            break;
                    }
                }
            }
            /// <summary>
            /// Totals one tag plus message size per non-null object and, only when LoadExisting is
            /// true, the tag and bool size for field 2, matching the tests in Serialize.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }
                int size = 0;
                if (Objects != null && Objects.Count > 0)
                {
                    foreach (NewDatabaseObject item in Objects)
                    {
                        if (item != null)
                        {
                            size += MPB.SizeCalculator.GetTagSize(1) + MPB.SizeCalculator.GetMessageSize(item, sizeCacheId);
                        }
                    }
                }
                if (LoadExisting)
                {
                    size += MPB.SizeCalculator.GetTagSize(2) + MPB.SizeCalculator.GetBoolSize(LoadExisting);
                }
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// Describes one object to create: a table name, a key and a repeated list of named
        /// properties, as fields 1 to 3.
        /// </summary>
        public class NewDatabaseObject : MPB.IBuildable
        {
            private string table;
            private string key;
            private System.Collections.Generic.List<ObjectProperty> properties;
            public string Table
            {
                get { return table; }
                set { table = value; }
            }
            public string Key
            {
                get { return key; }
                set { key = value; }
            }
            public System.Collections.Generic.List<ObjectProperty> Properties
            {
                get { return properties; }
                set { properties = value; }
            }
            /// <summary>
            /// Table and Key are written only when not null, then each non-null property as its own
            /// length-delimited field 3 entry, in list order.
            /// </summary>
            public void Serialize(MPB.Writer writer, object sizeCacheId)
            {
                if (Table != null)
                {
                    writer.WriteTag(1, MPB.WireType.LengthDelimited);
                    writer.WriteString(Table);
                }
                if (Key != null)
                {
                    writer.WriteTag(2, MPB.WireType.LengthDelimited);
                    writer.WriteString(Key);
                }
                if (Properties != null && Properties.Count > 0)
                {
                    foreach (ObjectProperty property in Properties)
                    {
                        if (property != null)
                        {
                            writer.WriteTag(3, MPB.WireType.LengthDelimited);
                            writer.WriteMessage(property, sizeCacheId);
                        }
                    }
                }
            }
            /// <summary>
            /// The strings in fields 1 and 2 are overwritten if repeated; each field 3 appends a
            /// new ObjectProperty to a list created on demand.
            /// </summary>
            public void Deserialize(MPB.Reader reader)
            {
                int fieldNumber;
                MPB.WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType))
                {
                    switch (fieldNumber)
                    {
                        case 1:
                            if (wireType != MPB.WireType.LengthDelimited)
                            {
                                throw new MPB.ProtocolErrors.InvalidWireTypeException(1, "Table");
                            }
                            Table = reader.ReadString();
                            break;
                        case 2:
                            if (wireType != MPB.WireType.LengthDelimited)
                            {
                                throw new MPB.ProtocolErrors.InvalidWireTypeException(2, "Key");
                            }
                            Key = reader.ReadString();
                            break;
                        case 3:
                            if (wireType != MPB.WireType.LengthDelimited)
                            {
                                throw new MPB.ProtocolErrors.InvalidWireTypeException(3, "Properties");
                            }
                            if (Properties == null)
                            {
                                Properties = new System.Collections.Generic.List<ObjectProperty>();
                            }
                            Properties.Add(reader.ReadMessage<ObjectProperty>(new ObjectProperty()));
                            break;
                        default:
                            reader.Skip(fieldNumber, wireType);
                            break;
                    }
                }
            }
            /// <summary>
            /// Uses the same checks as Serialize; nested sizes are fetched with the shared id, so
            /// each ObjectProperty, and through it each ValueObject, can reuse a size cached under
            /// that id.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }
                int size = 0;
                if (Table != null)
                {
                    size += MPB.SizeCalculator.GetTagSize(1) + MPB.SizeCalculator.GetStringSize(Table);
                }
                if (Key != null)
                {
                    size += MPB.SizeCalculator.GetTagSize(2) + MPB.SizeCalculator.GetStringSize(Key);
                }
                if (Properties != null && Properties.Count > 0)
                {
                    foreach (ObjectProperty property in Properties)
                    {
                        if (property != null)
                        {
                            size += MPB.SizeCalculator.GetTagSize(3) + MPB.SizeCalculator.GetMessageSize(property, sizeCacheId);
                        }
                    }
                }
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        /// <summary>
        /// A named value: field 1 is the name and field 2 a nested ValueObject, whose own property
        /// lists let objects and arrays nest to any depth.
        /// </summary>
        public class ObjectProperty : MPB.IBuildable
        {
            private string name;
            private ValueObject value;
            public string Name
            {
                get { return name; }
                set { name = value; }
            }
            /// <summary>
            /// The accessors use this.value because inside the setter value names the incoming
            /// argument.
            /// </summary>
            public ValueObject Value
            {
                get { return this.value; }
                set { this.value = value; }
            }
            /// <summary>
            /// Either field may be absent: a null Name or a null Value writes nothing for that
            /// field.
            /// </summary>
            public void Serialize(MPB.Writer writer, object sizeCacheId)
            {
                if (Name != null)
                {
                    writer.WriteTag(1, MPB.WireType.LengthDelimited);
                    writer.WriteString(Name);
                }
                if (Value != null)
                {
                    writer.WriteTag(2, MPB.WireType.LengthDelimited);
                    writer.WriteMessage(Value, sizeCacheId);
                }
            }
            public void Deserialize(MPB.Reader reader)
            {
                int fieldNumber;
                MPB.WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType))
                {
                    switch (fieldNumber)
                    {
                        case 1:
                            if (wireType != MPB.WireType.LengthDelimited)
                            {
                                throw new MPB.ProtocolErrors.InvalidWireTypeException(1, "Name");
                            }
                            Name = reader.ReadString();
                            break;
                        case 2:
                            if (wireType != MPB.WireType.LengthDelimited)
                            {
                                throw new MPB.ProtocolErrors.InvalidWireTypeException(2, "Value");
                            }
                            // A fresh ValueObject is filled from the nested bytes, so a second
                            // field 2 replaces the first rather than merging with it.
                            Value = reader.ReadMessage<ValueObject>(new ValueObject());
                            break;
                        default:
                            reader.Skip(fieldNumber, wireType);
                            break;
                    }
                }
            }
            /// <summary>
            /// The name's tag and string size plus the tag and nested size of Value, each counted
            /// only when not null.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }
                int size = 0;
                if (Name != null)
                {
                    size += MPB.SizeCalculator.GetTagSize(1) + MPB.SizeCalculator.GetStringSize(Name);
                }
                if (Value != null)
                {
                    size += MPB.SizeCalculator.GetTagSize(2) + MPB.SizeCalculator.GetMessageSize(Value, sizeCacheId);
                }
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        public partial class ValueObject : MPB.IBuildable
        {
            /// <summary>
            /// Tag that says which typed field below holds the value; the other fields are stored
            /// independently, and Serialize writes every non-default one whatever the tag says.
            /// </summary>
            private ValueObjectType valueType;
            private string stringValue;
            private int intValue;
            private uint uintValue;
            private long longValue;
            private bool boolValue;
            private float floatValue;
            private double doubleValue;
            private byte[] byteArrayValue;
            /// <summary>
            /// Kept as a long number, not a DateTime, and written as an Int64 varint under field
            /// 10.
            /// </summary>
            private long dateTimeValue;
            /// <summary>
            /// Child lists for nested arrays (field 11) and nested objects (field 12); each entry
            /// is written as its own repeated field.
            /// </summary>
            private System.Collections.Generic.List<ArrayProperty> arrayProperties;
            private System.Collections.Generic.List<ObjectProperty> objectProperties;
            public ValueObjectType ValueType
            {
                get { return valueType; }
                set { valueType = value; }
            }
            public string String
            {
                get { return stringValue; }
                set { stringValue = value; }
            }
            public int Int
            {
                get { return intValue; }
                set { intValue = value; }
            }
            public uint UInt
            {
                get { return uintValue; }
                set { uintValue = value; }
            }
            public long Long
            {
                get { return longValue; }
                set { longValue = value; }
            }
            public bool Bool
            {
                get { return boolValue; }
                set { boolValue = value; }
            }
            public float Float
            {
                get { return floatValue; }
                set { floatValue = value; }
            }
            public double Double
            {
                get { return doubleValue; }
                set { doubleValue = value; }
            }
            public byte[] ByteArray
            {
                get { return byteArrayValue; }
                set { byteArrayValue = value; }
            }
            public long DateTime
            {
                get { return dateTimeValue; }
                set { dateTimeValue = value; }
            }
            public System.Collections.Generic.List<ArrayProperty> ArrayProperties
            {
                get { return arrayProperties; }
                set { arrayProperties = value; }
            }
            public System.Collections.Generic.List<ObjectProperty> ObjectProperties
            {
                get { return objectProperties; }
                set { objectProperties = value; }
            }
            /// <summary>
            /// Writes fields 1 to 12 in order, each only when it differs from its default, so a
            /// reader cannot tell a 0, false or null value from an absent field.
            /// </summary>
            public void Serialize(MPB.Writer writer, object sizeCacheId)
            {
                // String is the one type never written, so an absent field 1 stands for String;
                // every other type is sent as its integer value.
                if (ValueType != ValueObjectType.String)
                {
                    writer.WriteTag(1, MPB.WireType.Varint);
                    writer.WriteInt32((int)ValueType);
                }
                if (String != null)
                {
                    writer.WriteTag(2, MPB.WireType.LengthDelimited);
                    writer.WriteString(String);
                }
                // Int, UInt and Long use varints under fields 3, 4 and 5, each skipped only when
                // exactly zero.
                if (Int != 0)
                {
                    writer.WriteTag(3, MPB.WireType.Varint);
                    writer.WriteInt32(Int);
                }
                if (UInt != 0u)
                {
                    writer.WriteTag(4, MPB.WireType.Varint);
                    writer.WriteUInt32(UInt);
                }
                if (Long != 0L)
                {
                    writer.WriteTag(5, MPB.WireType.Varint);
                    writer.WriteInt64(Long);
                }
                // Only true is written, so Bool = false leaves no field 6.
                if (Bool)
                {
                    writer.WriteTag(6, MPB.WireType.Varint);
                    writer.WriteBool(Bool);
                }
                // The negated comparison lets NaN, which is unequal to every value, be written;
                // -0f equals 0f and is skipped, so a negative zero comes back as the default 0.
                if (!(Float == 0f))
                {
                    writer.WriteTag(7, MPB.WireType.Fixed32);
                    writer.WriteFloat(Float);
                }
                // The same rule applies to Double under Fixed64: NaN is written, while 0d and -0d
                // are not.
                if (!(Double == 0d))
                {
                    writer.WriteTag(8, MPB.WireType.Fixed64);
                    writer.WriteDouble(Double);
                }
                // A null array is omitted, but a zero-length array is not null and is written as
                // an empty length-delimited field.
                if (ByteArray != null)
                {
                    writer.WriteTag(9, MPB.WireType.LengthDelimited);
                    writer.WriteBytes(ByteArray);
                }
                // DateTime uses the same zero test as Long, so a stored 0 is not sent.
                if (DateTime != 0L)
                {
                    writer.WriteTag(10, MPB.WireType.Varint);
                    writer.WriteInt64(DateTime);
                }
                // Every non-null array entry becomes its own field 11, in list order; an empty or
                // null list writes nothing.
                if (ArrayProperties != null && ArrayProperties.Count > 0)
                {
                    foreach (ArrayProperty property in ArrayProperties)
                    {
                        if (property != null)
                        {
                            writer.WriteTag(11, MPB.WireType.LengthDelimited);
                            writer.WriteMessage(property, sizeCacheId);
                        }
                    }
                }
                // Object properties go under field 12 the same way; each nested ObjectProperty can
                // hold another ValueObject, so serialization recurses through the whole tree with
                // the same sizeCacheId.
                if (ObjectProperties != null && ObjectProperties.Count > 0)
                {
                    foreach (ObjectProperty property in ObjectProperties)
                    {
                        if (property != null)
                        {
                            writer.WriteTag(12, MPB.WireType.LengthDelimited);
                            writer.WriteMessage(property, sizeCacheId);
                        }
                    }
                }
            }
        }
    }
}
