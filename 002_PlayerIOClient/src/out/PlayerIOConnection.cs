using System;
using System.Net.Sockets;
using System.Text;

namespace PlayerIOClient.Internal
{
    public abstract partial class PlayerIOChannel
    {
        public partial class identifier297 : PlayerIOClient.Internal.MPB.IMessage
        {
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
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.Varint)
                                    this.identifier298 = (PlayerIOChannel.LoadLockType)reader.ReadInt32();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "LockType");
                                break;
                            }
                        case 2:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                {
                                    if (this.identifier299 == null) this.identifier299 = new System.Collections.Generic.List<PlayerIOChannel.identifier301>();
                                    this.identifier299.Add(reader.ReadMessage<PlayerIOChannel.identifier301>(new PlayerIOChannel.identifier301()));
                                }
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "Changesets");
                                break;
                            }
                        case 3:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.Varint)
                                    this.identifier300 = reader.ReadBool();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(3, "CreateIfMissing");
                                break;
                            }
                        default:
                            reader.Skip(__tag, __fieldtype);
                            break;
                    }
                }
            }
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId) return this.cachedSize;
                int size = 0;
                if (this.identifier298 != PlayerIOChannel.LoadLockType.NoLocks) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetInt32Size((int)this.identifier298);
                if (this.identifier299 != null && this.identifier299.Count > 0)
                {
                    foreach(PlayerIOChannel.identifier301 m in this.identifier299)
                    {
                        if(m != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageSize.GetMessageSize(m, sizeCacheId);
                    }
                }
                if (this.identifier300 != false) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(3) + PlayerIOClient.Internal.MPB.MessageSize.GetBoolSize(this.identifier300);
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = size;
                return size;
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        public class identifier301 : PlayerIOClient.Internal.MPB.IMessage
        {
            private string table;
            public string identifier302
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
            public string identifier303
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
            public string identifier304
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
            public System.Collections.Generic.List<PlayerIOChannel.ObjectProperty> identifier305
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
            public bool identifier306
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
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
            {
                if (this.identifier302 != null)
                {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier302);
                }
                if (this.identifier303 != null)
                {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier303);
                }
                if (this.identifier304 != null)
                {
                    writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier304);
                }
                if (this.identifier305 != null && this.identifier305.Count > 0)
                {
                    foreach (PlayerIOChannel.ObjectProperty m in this.identifier305)
                    {
                        if (m != null)
                        {
                            writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(m, sizeCacheId);
                        }
                    }
                }
                if (this.identifier306 != false)
                {
                    writer.WriteTag(5, PlayerIOClient.Internal.MPB.WireType.Varint);
                    writer.WriteBool(this.identifier306);
                }
            }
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
                                    this.identifier302 = reader.ReadString();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "Table");
                                break;
                            }
                        case 2:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                    this.identifier303 = reader.ReadString();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "Key");
                                break;
                            }
                        case 3:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                    this.identifier304 = reader.ReadString();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(3, "OnlyIfVersion");
                                break;
                            }
                        case 4:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                {
                                    if (this.identifier305 == null) this.identifier305 = new System.Collections.Generic.List<PlayerIOChannel.ObjectProperty>();
                                    this.identifier305.Add(reader.ReadMessage<PlayerIOChannel.ObjectProperty>(new PlayerIOChannel.ObjectProperty()));
                                }
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(4, "Changes");
                                break;
                            }
                        case 5:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.Varint)
                                    this.identifier306 = reader.ReadBool();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(5, "FullOverwrite");
                                break;
                            }
                        default:
                            reader.Skip(__tag, __fieldtype);
                            break;
                    }
                }
            }
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId) return this.cachedSize;
                int size = 0;
                if (this.identifier302 != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier302);
                if (this.identifier303 != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier303);
                if (this.identifier304 != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(3) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier304);
                if (this.identifier305 != null && this.identifier305.Count > 0)
                {
                    foreach(PlayerIOChannel.ObjectProperty m in this.identifier305)
                    {
                        if(m != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(4) + PlayerIOClient.Internal.MPB.MessageSize.GetMessageSize(m, sizeCacheId);
                    }
                }
                if (this.identifier306 != false) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(5) + PlayerIOClient.Internal.MPB.MessageSize.GetBoolSize(this.identifier306);
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = size;
                return size;
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        public class identifier307 : PlayerIOClient.Internal.MPB.IMessage
        {
            private System.Collections.Generic.List<string> versions;
            public System.Collections.Generic.List<string> identifier308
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
                if (this.identifier308 != null && this.identifier308.Count > 0)
                {
                    foreach (string m in this.identifier308)
                    {
                        if (m != null)
                        {
                            writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteString(m);
                        }
                    }
                }
            }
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
                                    if (this.identifier308 == null) this.identifier308 = new System.Collections.Generic.List<string>();
                                    this.identifier308.Add(reader.ReadString());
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
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId) return this.cachedSize;
                int size = 0;
                if (this.identifier308 != null && this.identifier308.Count > 0)
                {
                    foreach(string m in this.identifier308)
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
        public abstract class identifier310<T>
        {
            public PlayerIOClient.Internal.PlayerIOChannel Channel;
            private Callback<T> onSuccess;
            public PlayerIOChannel.LoadLockType LockType;
            public System.Collections.Generic.List<PlayerIOChannel.identifier301> Changesets;
            public bool CreateIfMissing;
            private bool inUse = false;
            public T Call()
            {
                return this.Convert(this.Channel.Call<PlayerIOChannel.identifier297, PlayerIOChannel.identifier307, PlayerIOClient.PlayerIOError>(88, new PlayerIOChannel.identifier297{identifier298 = this.LockType, identifier299 = this.Changesets, identifier300 = this.CreateIfMissing}));
            }
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOClient.PlayerIOError> onError)
            {
                if (!this.inUse)
                {
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    this.Channel.Call<PlayerIOChannel.identifier297, PlayerIOChannel.identifier307, PlayerIOClient.PlayerIOError>(88, new PlayerIOChannel.identifier297{identifier298 = this.LockType, identifier299 = this.Changesets, identifier300 = this.CreateIfMissing}, new Callback<PlayerIOChannel.identifier307>(success), onError);
                }
                else
                {
                    throw new System.Exception("Caller already in use");
                }
            }
            private void success(PlayerIOChannel.identifier307 output)
            {
                T s = this.Convert(output);
                if (this.onSuccess != null) this.onSuccess(s);
            }
            public abstract T Convert(PlayerIOChannel.identifier307 output);
        }
        public class identifier311 : PlayerIOClient.Internal.MPB.IMessage
        {
            private System.Collections.Generic.List<PlayerIOChannel.ObjectID> objectIds;
            public System.Collections.Generic.List<PlayerIOChannel.ObjectID> identifier312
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
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
            {
                if (this.identifier312 != null && this.identifier312.Count > 0)
                {
                    foreach (PlayerIOChannel.ObjectID m in this.identifier312)
                    {
                        if (m != null)
                        {
                            writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(m, sizeCacheId);
                        }
                    }
                }
            }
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
                                    if (this.identifier312 == null) this.identifier312 = new System.Collections.Generic.List<PlayerIOChannel.ObjectID>();
                                    this.identifier312.Add(reader.ReadMessage<PlayerIOChannel.ObjectID>(new PlayerIOChannel.ObjectID()));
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
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId) return this.cachedSize;
                int size = 0;
                if (this.identifier312 != null && this.identifier312.Count > 0)
                {
                    foreach(PlayerIOChannel.ObjectID m in this.identifier312)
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
        public class identifier313 : PlayerIOClient.Internal.MPB.IMessage
        {
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
            {
            }
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
            {
                int __tag;
                PlayerIOClient.Internal.MPB.WireType __fieldtype;
                while (reader.ReadHeader(out __tag, out __fieldtype))
                {
                    reader.Skip(__tag, __fieldtype);
                }
            }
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
        public class identifier314
        {
            public PlayerIOClient.Internal.PlayerIOChannel Channel;
            private Callback onSuccess;
            public System.Collections.Generic.List<PlayerIOChannel.ObjectID> ObjectIds;
            private bool inUse = false;
            public void Call()
            {
                this.Channel.Call<PlayerIOChannel.identifier311, PlayerIOChannel.identifier313, PlayerIOClient.PlayerIOError>(91, new PlayerIOChannel.identifier311{identifier312 = this.ObjectIds});
            }
            public void CallAsync(Callback onSuccess, Callback<PlayerIOClient.PlayerIOError> onError)
            {
                if (!this.inUse)
                {
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    this.Channel.Call<PlayerIOChannel.identifier311, PlayerIOChannel.identifier313, PlayerIOClient.PlayerIOError>(91, new PlayerIOChannel.identifier311{identifier312 = this.ObjectIds}, new Callback<PlayerIOChannel.identifier313>(success), onError);
                }
                else
                {
                    throw new System.Exception("Caller already in use");
                }
            }
            private void success(PlayerIOChannel.identifier313 output)
            {
                if (this.onSuccess != null) this.onSuccess();
            }
        }
        public class identifier315 : PlayerIOClient.Internal.MPB.IMessage
        {
            private string table;
            public string identifier316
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
            public string identifier317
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
            public System.Collections.Generic.List<PlayerIOChannel.ValueObject> identifier318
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
            public int identifier319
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
                if (this.identifier316 != null)
                {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier316);
                }
                if (this.identifier317 != null)
                {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier317);
                }
                if (this.identifier318 != null && this.identifier318.Count > 0)
                {
                    foreach (PlayerIOChannel.ValueObject m in this.identifier318)
                    {
                        if (m != null)
                        {
                            writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(m, sizeCacheId);
                        }
                    }
                }
                if (this.identifier319 != 0)
                {
                    writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.Varint);
                    writer.WriteInt32(this.identifier319);
                }
            }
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
                                    this.identifier316 = reader.ReadString();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "Table");
                                break;
                            }
                        case 2:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                    this.identifier317 = reader.ReadString();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "Index");
                                break;
                            }
                        case 3:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                {
                                    if (this.identifier318 == null) this.identifier318 = new System.Collections.Generic.List<PlayerIOChannel.ValueObject>();
                                    this.identifier318.Add(reader.ReadMessage<PlayerIOChannel.ValueObject>(new PlayerIOChannel.ValueObject()));
                                }
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(3, "IndexValue");
                                break;
                            }
                        case 4:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.Varint)
                                    this.identifier319 = reader.ReadInt32();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(4, "Limit");
                                break;
                            }
                        default:
                            reader.Skip(__tag, __fieldtype);
                            break;
                    }
                }
            }
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId) return this.cachedSize;
                int size = 0;
                if (this.identifier316 != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier316);
                if (this.identifier317 != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier317);
                if (this.identifier318 != null && this.identifier318.Count > 0)
                {
                    foreach(PlayerIOChannel.ValueObject m in this.identifier318)
                    {
                        if(m != null) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(3) + PlayerIOClient.Internal.MPB.MessageSize.GetMessageSize(m, sizeCacheId);
                    }
                }
                if (this.identifier319 != 0) size += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(4) + PlayerIOClient.Internal.MPB.MessageSize.GetInt32Size(this.identifier319);
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = size;
                return size;
            }
            private object cachedSizeId = null;
            private int cachedSize = 0;
        }
        public class identifier320 : PlayerIOClient.Internal.MPB.IMessage
        {
            private System.Collections.Generic.List<PlayerIOChannel.DatabaseObject> objects;
            public System.Collections.Generic.List<PlayerIOChannel.DatabaseObject> identifier321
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
                if (this.identifier321 != null && this.identifier321.Count > 0)
                {
                    foreach (PlayerIOChannel.DatabaseObject m in this.identifier321)
                    {
                        if (m != null)
                        {
                            writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(m, sizeCacheId);
                        }
                    }
                }
            }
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
                                    if (this.identifier321 == null) this.identifier321 = new System.Collections.Generic.List<PlayerIOChannel.DatabaseObject>();
                                    this.identifier321.Add(reader.ReadMessage<PlayerIOChannel.DatabaseObject>(new PlayerIOChannel.DatabaseObject()));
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
            public int CalculateSize(object sizeCacheId)
            {
                if (this.cachedSizeId == sizeCacheId) return this.cachedSize;
                int size = 0;
                if (this.identifier321 != null && this.identifier321.Count > 0)
                {
                    foreach(PlayerIOChannel.DatabaseObject m in this.identifier321)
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
        public abstract class identifier322<T>
        {
            public PlayerIOClient.Internal.PlayerIOChannel Channel;
            private Callback<T> onSuccess;
            public string Table;
            public string Index;
            public System.Collections.Generic.List<PlayerIOChannel.ValueObject> IndexValue;
            public int Limit;
            private bool inUse = false;
            public T Call()
            {
                return this.Convert(this.Channel.Call<PlayerIOChannel.identifier315, PlayerIOChannel.identifier320, PlayerIOClient.PlayerIOError>(94, new PlayerIOChannel.identifier315{identifier316 = this.Table, identifier317 = this.Index, identifier318 = this.IndexValue, identifier319 = this.Limit}));
            }
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOClient.PlayerIOError> onError)
            {
                if (!this.inUse)
                {
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    this.Channel.Call<PlayerIOChannel.identifier315, PlayerIOChannel.identifier320, PlayerIOClient.PlayerIOError>(94, new PlayerIOChannel.identifier315{identifier316 = this.Table, identifier317 = this.Index, identifier318 = this.IndexValue, identifier319 = this.Limit}, new Callback<PlayerIOChannel.identifier320>(success), onError);
                }
                else
                {
                    throw new System.Exception("Caller already in use");
                }
            }
            private void success(PlayerIOChannel.identifier320 output)
            {
                T s = this.Convert(output);
                if (this.onSuccess != null) this.onSuccess(s);
            }
            public abstract T Convert(PlayerIOChannel.identifier320 output);
        }
        public partial class LoadIndexRangeArgs : PlayerIOClient.Internal.MPB.IMessage
        {
            private string table;
            public string identifier324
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
            public string identifier325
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
            public System.Collections.Generic.List<PlayerIOChannel.ValueObject> identifier326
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
            public System.Collections.Generic.List<PlayerIOChannel.ValueObject> identifier327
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
            public int identifier328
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
                if (this.identifier324 != null)
                {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier324);
                }
                if (this.identifier325 != null)
                {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier325);
                }
                if (this.identifier326 != null && this.identifier326.Count > 0)
                {
                    foreach (PlayerIOChannel.ValueObject m in this.identifier326)
                    {
                        if (m != null)
                        {
                            writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(m, sizeCacheId);
                        }
                    }
                }
                if (this.identifier327 != null && this.identifier327.Count > 0)
                {
                    foreach (PlayerIOChannel.ValueObject m in this.identifier327)
                    {
                        if (m != null)
                        {
                            writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(m, sizeCacheId);
                        }
                    }
                }
                if (this.identifier328 != 0)
                {
                    writer.WriteTag(5, PlayerIOClient.Internal.MPB.WireType.Varint);
                    writer.WriteInt32(this.identifier328);
                }
            }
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
                                    this.identifier324 = reader.ReadString();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "Table");
                                break;
                            }
                        case 2:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                    this.identifier325 = reader.ReadString();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "Index");
                                break;
                            }
                        case 3:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                {
                                    if (this.identifier326 == null) this.identifier326 = new System.Collections.Generic.List<PlayerIOChannel.ValueObject>();
                                    this.identifier326.Add(reader.ReadMessage<PlayerIOChannel.ValueObject>(new PlayerIOChannel.ValueObject()));
                                }
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(3, "StartIndexValue");
                                break;
                            }
                        case 4:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
                                {
                                    if (this.identifier327 == null) this.identifier327 = new System.Collections.Generic.List<PlayerIOChannel.ValueObject>();
                                    this.identifier327.Add(reader.ReadMessage<PlayerIOChannel.ValueObject>(new PlayerIOChannel.ValueObject()));
                                }
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(4, "StopIndexValue");
                                break;
                            }
                        case 5:
                            {
                                if (__fieldtype == PlayerIOClient.Internal.MPB.WireType.Varint)
                                    this.identifier328 = reader.ReadInt32();
                                else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(5, "Limit");
                                break;
                            }
                        default:
                            reader.Skip(__tag, __fieldtype);
                            break;
                    }
                }
            }
        }
    }
}
