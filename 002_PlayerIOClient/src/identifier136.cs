namespace PlayerIOClient.Internal 
{
    #region Messages
    public abstract partial class PlayerIOChannel {
        public partial class identifier614 : PlayerIOClient.Internal.MPB.IMessage
        {
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
                if (this.identifier615 != null)
                {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier615);
                }
                if (this.identifier616 != null)
                {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier616);
                }
                if (this.identifier617 != null)
                {
                    writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier617);
                }
                if ((this.identifier618 != null) && (this.identifier618.Count > 0)) {
                    foreach (global::System.String element in this.identifier618) {
                        if (element != null)
                        {
                            writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteString(element);
                        }
                    }
                }
                if (this.identifier619 != null)
                {
                    writer.WriteTag(5, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier619);
                }
                if ((this.identifier620 != null) && (this.identifier620.Count > 0)) {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair element in this.identifier620) {
                        if (element != null)
                        {
                            writer.WriteTag(6, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(element, sizeCacheId);
                        }
                    }
                }
            }

            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int tag;
                PlayerIOClient.Internal.MPB.WireType type;
                while (reader.ReadHeader(out tag, out type)) {
                    switch (tag) {
                        case 1:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.identifier615 = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "GameId");
                            }
                            break;
                        case 2:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.identifier616 = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "UserId");
                            }
                            break;
                        case 3:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.identifier617 = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(3, "GameAuthToken");
                            }
                            break;
                        case 4:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                if (this.identifier618 == null) {
                                    this.identifier618 = new global::System.Collections.Generic.List<global::System.String>();
                                }
                                this.identifier618.Add(reader.ReadString());
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(4, "PlayerInsightSegments");
                            }
                            break;
                        case 5:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.identifier619 = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(5, "ClientAPI");
                            }
                            break;
                        case 6:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                if (this.identifier620 == null) {
                                    this.identifier620 = new global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair>();
                                }
                                this.identifier620.Add(reader.ReadMessage<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair>(new global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair()));
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(6, "ClientInfo");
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
            public int CalculateSize(object sizeCacheId) {
                if (this.cachedSizeId == sizeCacheId) {
                    return this.cachedSize;
                }
                int totalSize = 0;
                if (this.identifier615 != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier615);
                }
                if (this.identifier616 != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier616);
                }
                if (this.identifier617 != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(3) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier617);
                }
                if ((this.identifier618 != null) && (this.identifier618.Count > 0)) {
                    foreach (global::System.String element in this.identifier618) {
                        if (element != null) {
                            totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(4) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(element);
                        }
                    }
                }
                if (this.identifier619 != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(5) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier619);
                }
                if ((this.identifier620 != null) && (this.identifier620.Count > 0)) {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair element in this.identifier620) {
                        if (element != null) {
                            totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(6) + PlayerIOClient.Internal.MPB.MessageSize.GetMessageSize(element, sizeCacheId);
                        }
                    }
                }
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = totalSize;
                return totalSize;
            }
        }
        public class identifier621 : PlayerIOClient.Internal.MPB.IMessage
        {
            private global::System.String qq;
            public global::System.String identifier622 { get { return this.qq; } set { this.qq = value; } }
            private global::System.String qr;
            public global::System.String identifier623 { get { return this.qr; } set { this.qr = value; } }
            private global::System.Boolean qs = default(global::System.Boolean);
            public global::System.Boolean identifier624 { get { return this.qs; } set { this.qs = value; } }
            private global::System.String qt;
            public global::System.String identifier625 { get { return this.qt; } set { this.qt = value; } }
            private PlayerIOChannel.PlayerInsightState qu;
            public PlayerIOChannel.PlayerInsightState identifier626 { get { return this.qu; } set { this.qu = value; } }

            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
                if (this.identifier622 != null)
                {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier622);
                }
                if (this.identifier623 != null)
                {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier623);
                }
                if (this.identifier624 != default(global::System.Boolean))
                {
                    writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.Varint);
                    writer.WriteBool(this.identifier624);
                }
                if (this.identifier625 != null)
                {
                    writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier625);
                }
                if (this.identifier626 != null)
                {
                    writer.WriteTag(5, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteMessage(this.identifier626, sizeCacheId);
                }
            }

            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int tag;
                PlayerIOClient.Internal.MPB.WireType type;
                while (reader.ReadHeader(out tag, out type)) {
                    switch (tag) {
                        case 1:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.identifier622 = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "Token");
                            }
                            break;
                        case 2:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.identifier623 = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "UserId");
                            }
                            break;
                        case 3:
                            if (type == PlayerIOClient.Internal.MPB.WireType.Varint) {
                                this.identifier624 = reader.ReadBool();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(3, "ShowBranding");
                            }
                            break;
                        case 4:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.identifier625 = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(4, "GameFSRedirectMap");
                            }
                            break;
                        case 5:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.identifier626 = reader.ReadMessage<global::PlayerIOClient.Internal.PlayerIOChannel.PlayerInsightState>(new global::PlayerIOClient.Internal.PlayerIOChannel.PlayerInsightState());
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(5, "PlayerInsightState");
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
            public int CalculateSize(object sizeCacheId) {
                if (this.cachedSizeId == sizeCacheId) {
                    return this.cachedSize;
                }
                int totalSize = 0;
                if (this.identifier622 != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier622);
                }
                if (this.identifier623 != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier623);
                }
                if (this.identifier624 != default(global::System.Boolean))
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(3) + PlayerIOClient.Internal.MPB.MessageSize.GetBoolSize(this.identifier624);
                }
                if (this.identifier625 != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(4) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier625);
                }
                if (this.identifier626 != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(5) + PlayerIOClient.Internal.MPB.MessageSize.GetMessageSize(this.identifier626, sizeCacheId);
                }
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = totalSize;
                return totalSize;
            }
        }
        public abstract class identifier627<T> {
            public PlayerIOChannel Channel;
            public string GameId;
            public string UserId;
            public string GameAuthToken;
            public global::System.Collections.Generic.List<string> PlayerInsightSegments;
            public string ClientAPI;
            public global::System.Collections.Generic.Dictionary<string, string> ClientInfo;
            
            Callback<T> onSuccess;
            bool inUse = false; 
            public abstract T Convert(identifier621 output);
            public T Call() {
                identifier614 request = new identifier614();
                request.identifier615 = GameId;
                request.identifier616 = UserId;
                request.identifier617 = GameAuthToken;
                request.identifier618 = PlayerInsightSegments;
                request.identifier619 = ClientAPI;
                request.identifier620 = DictionaryConverter.Convert(ClientInfo);
                return Convert(Channel.Call<identifier614, identifier621, PlayerIOError>(412, request));
            }
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if (!inUse) {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    identifier614 request = new identifier614();
                    request.identifier615 = GameId;
                    request.identifier616 = UserId;
                    request.identifier617 = GameAuthToken;
                    request.identifier618 = PlayerInsightSegments;
                    request.identifier619 = ClientAPI;
                    request.identifier620 = DictionaryConverter.Convert(ClientInfo);
                    Channel.Call<identifier614, identifier621, PlayerIOError>(412, request, success, onError);
                }
                else throw new global::System.Exception("Caller already in use");
            }
            void success(identifier621 output) {
                T converted = Convert(output);
                if (onSuccess != null) onSuccess(converted);
            }
        }
        public class identifier628 : PlayerIOClient.Internal.MPB.IMessage
        {
            private global::System.String qv;
            public global::System.String identifier629 { get { return this.qv; } set { this.qv = value; } }
            private global::System.Int32 qw = default(global::System.Int32);
            public global::System.Int32 identifier630 { get { return this.qw; } set { this.qw = value; } }
            private global::System.Int32 qx = default(global::System.Int32);
            public global::System.Int32 identifier631 { get { return this.qx; } set { this.qx = value; } }

            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
                if (this.identifier629 != null)
                {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier629);
                }
                if (this.identifier630 != default(global::System.Int32))
                {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.Varint);
                    writer.WriteInt32(this.identifier630);
                }
                if (this.identifier631 != default(global::System.Int32))
                {
                    writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.Varint);
                    writer.WriteInt32(this.identifier631);
                }
            }

            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int tag;
                PlayerIOClient.Internal.MPB.WireType type;
                while (reader.ReadHeader(out tag, out type)) {
                    switch (tag) {
                        case 1:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.identifier629 = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "GameId");
                            }
                            break;
                        case 2:
                            if (type == PlayerIOClient.Internal.MPB.WireType.Varint) {
                                this.identifier630 = reader.ReadInt32();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "Width");
                            }
                            break;
                        case 3:
                            if (type == PlayerIOClient.Internal.MPB.WireType.Varint) {
                                this.identifier631 = reader.ReadInt32();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(3, "Height");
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
            public int CalculateSize(object sizeCacheId) {
                if (this.cachedSizeId == sizeCacheId) {
                    return this.cachedSize;
                }
                int totalSize = 0;
                if (this.identifier629 != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier629);
                }
                if (this.identifier630 != default(global::System.Int32))
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageSize.GetInt32Size(this.identifier630);
                }
                if (this.identifier631 != default(global::System.Int32))
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(3) + PlayerIOClient.Internal.MPB.MessageSize.GetInt32Size(this.identifier631);
                }
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = totalSize;
                return totalSize;
            }
        }
        public class identifier632 : PlayerIOClient.Internal.MPB.IMessage
        {
            private global::System.String qy;
            public global::System.String identifier633 { get { return this.qy; } set { this.qy = value; } }
            private global::System.String qz;
            public global::System.String identifier634 { get { return this.qz; } set { this.qz = value; } }

            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
                if (this.identifier633 != null)
                {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier633);
                }
                if (this.identifier634 != null)
                {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier634);
                }
            }

            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int tag;
                PlayerIOClient.Internal.MPB.WireType type;
                while (reader.ReadHeader(out tag, out type)) {
                    switch (tag) {
                        case 1:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.identifier633 = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "CaptchaKey");
                            }
                            break;
                        case 2:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.identifier634 = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "CaptchaImageUrl");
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
            public int CalculateSize(object sizeCacheId) {
                if (this.cachedSizeId == sizeCacheId) {
                    return this.cachedSize;
                }
                int totalSize = 0;
                if (this.identifier633 != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier633);
                }
                if (this.identifier634 != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier634);
                }
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = totalSize;
                return totalSize;
            }
        }
        public abstract class identifier635<T> {
            public PlayerIOChannel Channel;
            public string GameId;
            public int Width;
            public int Height;
            
            Callback<T> onSuccess;
            bool inUse = false; 
            public abstract T Convert(identifier632 output);
            public T Call() {
                identifier628 request = new identifier628();
                request.identifier629 = GameId;
                request.identifier630 = Width;
                request.identifier631 = Height;
                return Convert(Channel.Call<identifier628, identifier632, PlayerIOError>(415, request));
            }
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if (!inUse) {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    identifier628 request = new identifier628();
                    request.identifier629 = GameId;
                    request.identifier630 = Width;
                    request.identifier631 = Height;
                    Channel.Call<identifier628, identifier632, PlayerIOError>(415, request, success, onError);
                }
                else throw new global::System.Exception("Caller already in use");
            }
            void success(identifier632 output) {
                T converted = Convert(output);
                if (onSuccess != null) onSuccess(converted);
            }
        }
        public partial class FacebookOAuthConnectRequest : PlayerIOClient.Internal.MPB.IMessage
        {
            private global::System.String ra;
            public global::System.String identifier637 { get { return this.ra; } set { this.ra = value; } }
            private global::System.String rb;
            public global::System.String identifier638 { get { return this.rb; } set { this.rb = value; } }
            private global::System.String rc;
            public global::System.String identifier639 { get { return this.rc; } set { this.rc = value; } }
            private global::System.Collections.Generic.List<global::System.String> rd;
            public global::System.Collections.Generic.List<global::System.String> identifier640 { get { return this.rd; } set { this.rd = value; } }
            private global::System.String re;
            public global::System.String identifier641 { get { return this.re; } set { this.re = value; } }
            private global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair> rf;
            public global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair> identifier642 { get { return this.rf; } set { this.rf = value; } }

            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
                if (this.identifier637 != null)
                {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier637);
                }
                if (this.identifier638 != null)
                {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier638);
                }
                if (this.identifier639 != null)
                {
                    writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier639);
                }
                if ((this.identifier640 != null) && (this.identifier640.Count > 0)) {
                    foreach (global::System.String element in this.identifier640) {
                        if (element != null)
                        {
                            writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteString(element);
                        }
                    }
                }
                if (this.identifier641 != null)
                {
                    writer.WriteTag(5, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.identifier641);
                }
                if ((this.identifier642 != null) && (this.identifier642.Count > 0)) {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair element in this.identifier642) {
                        if (element != null)
                        {
                            writer.WriteTag(6, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(element, sizeCacheId);
                        }
                    }
                }
            }

            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int tag;
                PlayerIOClient.Internal.MPB.WireType type;
                while (reader.ReadHeader(out tag, out type)) {
                    switch (tag) {
                        case 1:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.identifier637 = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "GameId");
                            }
                            break;
                        case 2:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.identifier638 = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "AccessToken");
                            }
                            break;
                        case 3:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.identifier639 = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(3, "PartnerId");
                            }
                            break;
                        case 4:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                if (this.identifier640 == null) {
                                    this.identifier640 = new global::System.Collections.Generic.List<global::System.String>();
                                }
                                this.identifier640.Add(reader.ReadString());
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(4, "PlayerInsightSegments");
                            }
                            break;
                        case 5:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.identifier641 = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(5, "ClientAPI");
                            }
                            break;
                        case 6:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                if (this.identifier642 == null) {
                                    this.identifier642 = new global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair>();
                                }
                                this.identifier642.Add(reader.ReadMessage<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair>(new global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair()));
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(6, "ClientInfo");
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
            public int CalculateSize(object sizeCacheId) {
                if (this.cachedSizeId == sizeCacheId) {
                    return this.cachedSize;
                }
                int totalSize = 0;
                if (this.identifier637 != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier637);
                }
                if (this.identifier638 != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier638);
                }
                if (this.identifier639 != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(3) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier639);
                }
                if ((this.identifier640 != null) && (this.identifier640.Count > 0)) {
                    foreach (global::System.String element in this.identifier640) {
                        if (element != null) {
                            totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(4) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(element);
                        }
                    }
                }
                if (this.identifier641 != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(5) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.identifier641);
                }
                if ((this.identifier642 != null) && (this.identifier642.Count > 0)) {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair element in this.identifier642) {
                        if (element != null) {
                            totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(6) + PlayerIOClient.Internal.MPB.MessageSize.GetMessageSize(element, sizeCacheId);
                        }
                    }
                }
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = totalSize;
                return totalSize;
            }
        }
         public partial class FacebookOAuthConnectResponse : PlayerIOClient.Internal.MPB.IMessage
        {
            private global::System.String rg;
            public global::System.String identifier644 { get { return this.rg; } set { this.rg = value; } }
            private global::System.String rh;
            public global::System.String identifier645 { get { return this.rh; } set { this.rh = value; } }
            private global::System.Boolean ri = default(global::System.Boolean);
            public global::System.Boolean identifier646 { get { return this.ri; } set { this.ri = value; } }
            private global::System.String rj;
            public global::System.String identifier647 { get { return this.rj; } set { this.rj = value; } }
            private global::System.String rk;
            public global::System.String identifier648 { get { return this.rk; } set { this.rk = value; } }
            private global::System.String rl;
            public global::System.String identifier649 { get { return this.rl; } set { this.rl = value; } }
            private PlayerIOChannel.PlayerInsightState rm;
        }
    }
    #endregion
}
