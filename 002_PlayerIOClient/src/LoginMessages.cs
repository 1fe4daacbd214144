/*
 * Defines the request and response messages and the call helpers for a token connect, a captcha
 * request and a Facebook OAuth connect sent over a PlayerIOChannel. The message classes implement
 * MPB.IMessage through three cooperating methods: CalculateSize adds up tag and payload sizes and
 * caches the total per sizeCacheId, Serialize writes each set field as a numbered tag and its
 * value, and Deserialize reads headers in a loop and assigns fields by tag number. The caller
 * classes copy their public fields into a fresh request, send it through Channel.Call with a fixed
 * numeric identifier, and pass the decoded response to an abstract Convert so a subclass picks the
 * result type. Null references, zero integers and false booleans are left off the wire, and
 * decoding leaves absent fields at those defaults.
 */
namespace PlayerIOClient.Internal 
{
    #region Messages
    public abstract partial class PlayerIOChannel {
        public partial class TokenConnectArgs : PlayerIOClient.Internal.MPB.IMessage
        {
            /// <summary>
            /// Writes the fields in tag order 1 to 6, each as a header (field number plus wire
            /// type) followed by the value. A null string is skipped entirely, so the receiver sees
            /// the field as absent rather than empty. Repeated fields emit one header per element.
            /// The sizeCacheId is handed on to WriteMessage, so nested KeyValuePair entries are
            /// sized under the same token that CalculateSize used.
            /// </summary>
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
                if (this.GameId != null)
                {
                    // Strings use the length-delimited wire type, which is also the type
                    // Deserialize checks for on tags 1, 2, 3 and 5.
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.GameId);
                }
                if (this.UserId != null)
                {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.UserId);
                }
                if (this.GameAuthToken != null)
                {
                    writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.GameAuthToken);
                }
                // Each non-null segment becomes its own tag-4 entry and null elements are dropped.
                // A list of "a", null, "b" is written as two entries and reads back as a
                // two-element list.
                if ((this.PlayerInsightSegments != null) && (this.PlayerInsightSegments.Count > 0)) {
                    foreach (global::System.String element in this.PlayerInsightSegments) {
                        if (element != null)
                        {
                            writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteString(element);
                        }
                    }
                }
                if (this.ClientAPI != null)
                {
                    writer.WriteTag(5, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.ClientAPI);
                }
                // ClientInfo entries are written under tag 6 as length-delimited nested messages,
                // one per non-null pair, in list order.
                if ((this.ClientInfo != null) && (this.ClientInfo.Count > 0)) {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair element in this.ClientInfo) {
                        if (element != null)
                        {
                            writer.WriteTag(6, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(element, sizeCacheId);
                        }
                    }
                }
            }

            /// <summary>
            /// Reads headers until the reader reports that none are left, then dispatches on the
            /// field number. A known field whose wire type differs from the one Serialize writes
            /// throws InvalidPacketException naming the tag and the field. That aborts the decode
            /// and leaves the object partly filled. A scalar field that appears twice keeps the
            /// later value.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int tag;
                PlayerIOClient.Internal.MPB.WireType type;
                // The ReadHeader loop condition is the only way out apart from an exception.
                // Fields may arrive in any order, because each case assigns its own member
                // independently.
                while (reader.ReadHeader(out tag, out type)) {
                    switch (tag) {
                        case 1:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.GameId = reader.ReadString();
                            }
                            else {
                                // The exception carries both the tag number and the field name, so
                                // the failing field can be identified without the raw bytes.
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "GameId");
                            }
                            break;
                        case 2:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.UserId = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "UserId");
                            }
                            break;
                        case 3:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.GameAuthToken = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(3, "GameAuthToken");
                            }
                            break;
                        case 4:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                // The list is created on the first tag-4 entry, so a message
                                // without segments leaves PlayerInsightSegments null. If the
                                // object already holds a list, new entries are appended to it
                                // rather than replacing it.
                                if (this.PlayerInsightSegments == null) {
                                    this.PlayerInsightSegments = new global::System.Collections.Generic.List<global::System.String>();
                                }
                                this.PlayerInsightSegments.Add(reader.ReadString());
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(4, "PlayerInsightSegments");
                            }
                            break;
                        case 5:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.ClientAPI = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(5, "ClientAPI");
                            }
                            break;
                        case 6:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                if (this.ClientInfo == null) {
                                    this.ClientInfo = new global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair>();
                                }
                                // Each entry is decoded into a fresh KeyValuePair instance, so
                                // decoded pairs never share an object.
                                this.ClientInfo.Add(reader.ReadMessage<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair>(new global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair()));
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(6, "ClientInfo");
                            }
                            break;
                        // Unknown tags are skipped rather than rejected, so a message that carries
                        // fields this class does not handle still decodes.
                        default:
                            reader.Skip(tag, type);
                            break;
                    }
                }
            }
            
            /// <summary>
            /// Token from the last CalculateSize call, paired with the size that call produced.
            /// </summary>
            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Returns the encoded byte length as the sum of tag size plus payload size for every
            /// field Serialize would write. It uses the same null and empty checks as Serialize, so
            /// the two stay in step. The result is cached under the sizeCacheId object and compared
            /// by reference. A writer that sizes a message tree once and then serializes it with
            /// the same token therefore does not recompute nested sizes. Fields changed after
            /// sizing under a token are not reflected until a different token is used.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (this.cachedSizeId == sizeCacheId) {
                    return this.cachedSize;
                }
                // The sum starts from zero, so a message with every field null or empty has size
                // 0.
                int totalSize = 0;
                if (this.GameId != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.GameId);
                }
                if (this.UserId != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.UserId);
                }
                if (this.GameAuthToken != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(3) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.GameAuthToken);
                }
                // Mirrors the repeated-field loop in Serialize: one tag plus string size per
                // non-null element, and nothing for null elements or an empty list.
                if ((this.PlayerInsightSegments != null) && (this.PlayerInsightSegments.Count > 0)) {
                    foreach (global::System.String element in this.PlayerInsightSegments) {
                        if (element != null) {
                            totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(4) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(element);
                        }
                    }
                }
                if (this.ClientAPI != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(5) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.ClientAPI);
                }
                // Nested pairs are sized with the same token, so each KeyValuePair fills its own
                // cache before the WriteMessage call that follows.
                if ((this.ClientInfo != null) && (this.ClientInfo.Count > 0)) {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair element in this.ClientInfo) {
                        if (element != null) {
                            totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(6) + PlayerIOClient.Internal.MPB.MessageSize.GetMessageSize(element, sizeCacheId);
                        }
                    }
                }
                // The cache is updated only after the full sum is known, so an exception partway
                // through leaves the previous entry in place.
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = totalSize;
                return totalSize;
            }
        }
        /// <summary>
        /// Response message for the token connect call. Its strings and the nested
        /// PlayerInsightState are length-delimited, and the ShowBranding flag is a varint.
        /// </summary>
        public class TokenConnectOutput : PlayerIOClient.Internal.MPB.IMessage
        {
            private global::System.String token;
            public global::System.String Token { get { return this.token; } set { this.token = value; } }
            private global::System.String userId;
            public global::System.String UserId { get { return this.userId; } set { this.userId = value; } }
            /// <summary>
            /// Starts as false, which is also its value when tag 3 is absent from the decoded
            /// message.
            /// </summary>
            private global::System.Boolean showBranding = default(global::System.Boolean);
            public global::System.Boolean ShowBranding { get { return this.showBranding; } set { this.showBranding = value; } }
            private global::System.String gameFSRedirectMap;
            public global::System.String GameFSRedirectMap { get { return this.gameFSRedirectMap; } set { this.gameFSRedirectMap = value; } }
            private PlayerIOChannel.PlayerInsightState playerInsightState;
            public PlayerIOChannel.PlayerInsightState PlayerInsightState { get { return this.playerInsightState; } set { this.playerInsightState = value; } }

            /// <summary>
            /// Writes tags 1 to 5 in order and omits null strings, a null PlayerInsightState and a
            /// false ShowBranding.
            /// </summary>
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
                if (this.Token != null)
                {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.Token);
                }
                if (this.UserId != null)
                {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.UserId);
                }
                // Only true is written. A false flag costs no bytes and still decodes back to
                // false, because the field keeps its default.
                if (this.ShowBranding != default(global::System.Boolean))
                {
                    writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.Varint);
                    writer.WriteBool(this.ShowBranding);
                }
                if (this.GameFSRedirectMap != null)
                {
                    writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.GameFSRedirectMap);
                }
                // The nested state is written as a length-delimited message, using the size cached
                // under the same sizeCacheId.
                if (this.PlayerInsightState != null)
                {
                    writer.WriteTag(5, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteMessage(this.PlayerInsightState, sizeCacheId);
                }
            }

            /// <summary>
            /// Reads tag and type headers until none remain. A wrong wire type on tags 1 to 5
            /// throws InvalidPacketException, and unknown tags are skipped.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int tag;
                PlayerIOClient.Internal.MPB.WireType type;
                while (reader.ReadHeader(out tag, out type)) {
                    switch (tag) {
                        case 1:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.Token = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "Token");
                            }
                            break;
                        case 2:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.UserId = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "UserId");
                            }
                            break;
                        case 3:
                            // Tag 3 must arrive as a varint; any other wire type throws.
                            if (type == PlayerIOClient.Internal.MPB.WireType.Varint) {
                                this.ShowBranding = reader.ReadBool();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(3, "ShowBranding");
                            }
                            break;
                        case 4:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.GameFSRedirectMap = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(4, "GameFSRedirectMap");
                            }
                            break;
                        case 5:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                // Each occurrence of tag 5 decodes into a new PlayerInsightState
                                // and replaces the previous one; the two are not merged.
                                this.PlayerInsightState = reader.ReadMessage<global::PlayerIOClient.Internal.PlayerIOChannel.PlayerInsightState>(new global::PlayerIOClient.Internal.PlayerIOChannel.PlayerInsightState());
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
            /// <summary>
            /// Uses the same cached sizing as the request messages. The sum follows the conditions
            /// in Serialize field by field, and a call with the previously used token returns the
            /// stored total.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (this.cachedSizeId == sizeCacheId) {
                    return this.cachedSize;
                }
                int totalSize = 0;
                if (this.Token != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.Token);
                }
                if (this.UserId != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.UserId);
                }
                // The bool size is added only when the flag is true, matching Serialize skipping
                // false.
                if (this.ShowBranding != default(global::System.Boolean))
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(3) + PlayerIOClient.Internal.MPB.MessageSize.GetBoolSize(this.ShowBranding);
                }
                if (this.GameFSRedirectMap != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(4) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.GameFSRedirectMap);
                }
                if (this.PlayerInsightState != null)
                {
                    // The nested state is sized with the same token, so its own cache is filled
                    // for the WriteMessage call in Serialize.
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(5) + PlayerIOClient.Internal.MPB.MessageSize.GetMessageSize(this.PlayerInsightState, sizeCacheId);
                }
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = totalSize;
                return totalSize;
            }
        }
        /// <summary>
        /// Base class for a token connect call. The code sets the public fields, then calls Call or
        /// CallAsync, and a subclass supplies Convert to turn the decoded TokenConnectOutput into
        /// T.
        /// </summary>
        public abstract class TokenConnectCaller<T> {
            public PlayerIOChannel Channel;
            public string GameId;
            public string UserId;
            public string GameAuthToken;
            public global::System.Collections.Generic.List<string> PlayerInsightSegments;
            public string ClientAPI;
            /// <summary>
            /// A plain dictionary, converted into a KeyValuePair list through
            /// DictionaryConverter.Convert each time a request is built.
            /// </summary>
            public global::System.Collections.Generic.Dictionary<string, string> ClientInfo;
            
            /// <summary>
            /// Success handler stored by CallAsync and read by success when the channel answers.
            /// </summary>
            Callback<T> onSuccess;
            /// <summary>
            /// Set by CallAsync before the request is sent. While it is set, another CallAsync on
            /// this instance throws.
            /// </summary>
            bool inUse = false; 
            /// <summary>
            /// Maps the decoded response to the caller's result type. Both the synchronous return
            /// and the async success path go through it.
            /// </summary>
            public abstract T Convert(TokenConnectOutput output);
            /// <summary>
            /// Builds a fresh request from the current field values, sends it with identifier 412
            /// and returns the converted response. Because List is a reference type,
            /// PlayerInsightSegments is shared with the request rather than copied.
            /// </summary>
            public T Call() {
                TokenConnectArgs request = new TokenConnectArgs();
                // The caller's fields are read at call time, so changing them between calls
                // changes the next request.
                request.GameId = GameId;
                request.UserId = UserId;
                request.GameAuthToken = GameAuthToken;
                request.PlayerInsightSegments = PlayerInsightSegments;
                request.ClientAPI = ClientAPI;
                request.ClientInfo = DictionaryConverter.Convert(ClientInfo);
                // Channel.Call gets the request together with the input, output and error type
                // arguments, and its return value goes straight to Convert.
                return Convert(Channel.Call<TokenConnectArgs, TokenConnectOutput, PlayerIOError>(412, request));
            }
            /// <summary>
            /// Async form of Call. It records onSuccess, builds the same request as Call, and
            /// passes success and onError to the channel. Errors reach onError directly, while
            /// successes pass through Convert first.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                // The check and the set come before the request is built, so a repeated call
                // throws instead of overwriting the stored onSuccess.
                if (!inUse) {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    TokenConnectArgs request = new TokenConnectArgs();
                    request.GameId = GameId;
                    request.UserId = UserId;
                    request.GameAuthToken = GameAuthToken;
                    request.PlayerInsightSegments = PlayerInsightSegments;
                    request.ClientAPI = ClientAPI;
                    request.ClientInfo = DictionaryConverter.Convert(ClientInfo);
                    // The private success method is passed in place of onSuccess so that the
                    // conversion to T happens before the user handler runs.
                    Channel.Call<TokenConnectArgs, TokenConnectOutput, PlayerIOError>(412, request, success, onError);
                }
                else throw new global::System.Exception("Caller already in use");
            }
            /// <summary>
            /// Channel callback that converts the output and forwards it only if a success handler
            /// was given. With a null onSuccess the result is converted and then discarded.
            /// </summary>
            void success(TokenConnectOutput output) {
                T converted = Convert(output);
                if (onSuccess != null) onSuccess(converted);
            }
        }
        /// <summary>
        /// Captcha request message: GameId is a length-delimited string under tag 1, and Width and
        /// Height are varint integers under tags 2 and 3.
        /// </summary>
        public class GetCaptchaRequest : PlayerIOClient.Internal.MPB.IMessage
        {
            private global::System.String gameId;
            public global::System.String GameId { get { return this.gameId; } set { this.gameId = value; } }
            /// <summary>
            /// The default is zero, and zero is never written, so a width of 0 and an absent width
            /// decode the same way.
            /// </summary>
            private global::System.Int32 width = default(global::System.Int32);
            public global::System.Int32 Width { get { return this.width; } set { this.width = value; } }
            private global::System.Int32 height = default(global::System.Int32);
            public global::System.Int32 Height { get { return this.height; } set { this.height = value; } }

            /// <summary>
            /// Writes GameId if it is non-null, and Width and Height only when they are non-zero.
            /// For example, GameId "g", Width 120 and Height 0 produce tags 1 and 2 only.
            /// </summary>
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
                if (this.GameId != null)
                {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.GameId);
                }
                // The comparison is against the default, so negative values are written just like
                // positive ones.
                if (this.Width != default(global::System.Int32))
                {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.Varint);
                    writer.WriteInt32(this.Width);
                }
                if (this.Height != default(global::System.Int32))
                {
                    writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.Varint);
                    writer.WriteInt32(this.Height);
                }
            }

            /// <summary>
            /// Tags 2 and 3 must be varints, and a length-delimited value there throws
            /// InvalidPacketException. Absent tags leave Width and Height at 0.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int tag;
                PlayerIOClient.Internal.MPB.WireType type;
                while (reader.ReadHeader(out tag, out type)) {
                    switch (tag) {
                        case 1:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.GameId = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "GameId");
                            }
                            break;
                        case 2:
                            if (type == PlayerIOClient.Internal.MPB.WireType.Varint) {
                                this.Width = reader.ReadInt32();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "Width");
                            }
                            break;
                        case 3:
                            if (type == PlayerIOClient.Internal.MPB.WireType.Varint) {
                                this.Height = reader.ReadInt32();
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
            /// <summary>
            /// Sizes GameId, Width and Height under the same conditions Serialize uses, and caches
            /// the total per token.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (this.cachedSizeId == sizeCacheId) {
                    return this.cachedSize;
                }
                int totalSize = 0;
                if (this.GameId != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.GameId);
                }
                if (this.Width != default(global::System.Int32))
                {
                    // The int size is computed from the actual value, so the varint length depends
                    // on the magnitude of Width.
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageSize.GetInt32Size(this.Width);
                }
                if (this.Height != default(global::System.Int32))
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(3) + PlayerIOClient.Internal.MPB.MessageSize.GetInt32Size(this.Height);
                }
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = totalSize;
                return totalSize;
            }
        }
        /// <summary>
        /// Captcha response holding the key and the image URL, both length-delimited strings under
        /// tags 1 and 2.
        /// </summary>
        public class GetCaptchaResponse : PlayerIOClient.Internal.MPB.IMessage
        {
            private global::System.String captchaKey;
            public global::System.String CaptchaKey { get { return this.captchaKey; } set { this.captchaKey = value; } }
            private global::System.String captchaImageUrl;
            public global::System.String CaptchaImageUrl { get { return this.captchaImageUrl; } set { this.captchaImageUrl = value; } }

            /// <summary>
            /// Writes each string only when it is non-null. An empty string passes the null check
            /// and is still written under its tag.
            /// </summary>
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
                if (this.CaptchaKey != null)
                {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.CaptchaKey);
                }
                if (this.CaptchaImageUrl != null)
                {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.CaptchaImageUrl);
                }
            }

            /// <summary>
            /// Either field may be missing, in which case it stays null. Wrong wire types throw and
            /// unknown tags are skipped.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int tag;
                PlayerIOClient.Internal.MPB.WireType type;
                while (reader.ReadHeader(out tag, out type)) {
                    switch (tag) {
                        case 1:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.CaptchaKey = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "CaptchaKey");
                            }
                            break;
                        case 2:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.CaptchaImageUrl = reader.ReadString();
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
            /// <summary>
            /// Caches the size of the two strings, keyed by token identity like the other messages.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (this.cachedSizeId == sizeCacheId) {
                    return this.cachedSize;
                }
                int totalSize = 0;
                if (this.CaptchaKey != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.CaptchaKey);
                }
                if (this.CaptchaImageUrl != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.CaptchaImageUrl);
                }
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = totalSize;
                return totalSize;
            }
        }
        /// <summary>
        /// Follows the same pattern as TokenConnectCaller for the captcha request. The fields are
        /// copied into a new GetCaptchaRequest, sent with identifier 415, and the response is
        /// mapped by Convert.
        /// </summary>
        public abstract class GetCaptchaRequestCaller<T> {
            public PlayerIOChannel Channel;
            public string GameId;
            /// <summary>
            /// Width and Height are plain ints. A value of 0 is effectively sent as absent, because
            /// GetCaptchaRequest skips zero values.
            /// </summary>
            public int Width;
            public int Height;
            
            Callback<T> onSuccess;
            bool inUse = false; 
            public abstract T Convert(GetCaptchaResponse output);
            /// <summary>
            /// Synchronous form: the request is built from the current fields, sent and converted
            /// in one step.
            /// </summary>
            public T Call() {
                GetCaptchaRequest request = new GetCaptchaRequest();
                request.GameId = GameId;
                request.Width = Width;
                request.Height = Height;
                return Convert(Channel.Call<GetCaptchaRequest, GetCaptchaResponse, PlayerIOError>(415, request));
            }
            /// <summary>
            /// Async form, guarded by inUse like the token caller; onError is handed to the channel
            /// unchanged.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if (!inUse) {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    GetCaptchaRequest request = new GetCaptchaRequest();
                    request.GameId = GameId;
                    request.Width = Width;
                    request.Height = Height;
                    // The same identifier 415 is used here as in Call, so both forms reach the
                    // same remote operation.
                    Channel.Call<GetCaptchaRequest, GetCaptchaResponse, PlayerIOError>(415, request, success, onError);
                }
                else throw new global::System.Exception("Caller already in use");
            }
            /// <summary>
            /// Converts the response and calls onSuccess if one was supplied.
            /// </summary>
            void success(GetCaptchaResponse output) {
                T converted = Convert(output);
                if (onSuccess != null) onSuccess(converted);
            }
        }
        public partial class FacebookOAuthConnectRequest : PlayerIOClient.Internal.MPB.IMessage
        {
            /// <summary>
            /// Tags 1, 4, 5 and 6 of this request match TokenConnectArgs, while tags 2 and 3 carry
            /// AccessToken and PartnerId.
            /// </summary>
            private global::System.String gameId;
            public global::System.String GameId { get { return this.gameId; } set { this.gameId = value; } }
            private global::System.String accessToken;
            public global::System.String AccessToken { get { return this.accessToken; } set { this.accessToken = value; } }
            private global::System.String partnerId;
            public global::System.String PartnerId { get { return this.partnerId; } set { this.partnerId = value; } }
            /// <summary>
            /// Repeated field behind tag 4. It stays null until Deserialize sees a segment or a
            /// caller assigns a list.
            /// </summary>
            private global::System.Collections.Generic.List<global::System.String> playerInsightSegments;
            public global::System.Collections.Generic.List<global::System.String> PlayerInsightSegments { get { return this.playerInsightSegments; } set { this.playerInsightSegments = value; } }
            private global::System.String clientAPI;
            public global::System.String ClientAPI { get { return this.clientAPI; } set { this.clientAPI = value; } }
            /// <summary>
            /// Repeated nested KeyValuePair entries under tag 6, written in list order.
            /// </summary>
            private global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair> clientInfo;
            public global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair> ClientInfo { get { return this.clientInfo; } set { this.clientInfo = value; } }

            /// <summary>
            /// Writes tags 1 to 6 in order, skipping null strings, null or empty lists and null
            /// list elements.
            /// </summary>
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
                if (this.GameId != null)
                {
                    writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.GameId);
                }
                if (this.AccessToken != null)
                {
                    writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.AccessToken);
                }
                if (this.PartnerId != null)
                {
                    writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.PartnerId);
                }
                // An empty list and a null list produce identical output: no tag 4 at all.
                if ((this.PlayerInsightSegments != null) && (this.PlayerInsightSegments.Count > 0)) {
                    foreach (global::System.String element in this.PlayerInsightSegments) {
                        if (element != null)
                        {
                            writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteString(element);
                        }
                    }
                }
                if (this.ClientAPI != null)
                {
                    writer.WriteTag(5, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                    writer.WriteString(this.ClientAPI);
                }
                // Each pair goes through WriteMessage with the shared token, so its length prefix
                // uses the size cached during CalculateSize.
                if ((this.ClientInfo != null) && (this.ClientInfo.Count > 0)) {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair element in this.ClientInfo) {
                        if (element != null)
                        {
                            writer.WriteTag(6, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
                            writer.WriteMessage(element, sizeCacheId);
                        }
                    }
                }
            }

            /// <summary>
            /// Decoding collects repeated tags 4 and 6 into lists created on first use. Scalar tags
            /// overwrite earlier values, a wrong wire type throws, and unknown tags are skipped.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
                int tag;
                PlayerIOClient.Internal.MPB.WireType type;
                while (reader.ReadHeader(out tag, out type)) {
                    switch (tag) {
                        case 1:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.GameId = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "GameId");
                            }
                            break;
                        case 2:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.AccessToken = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "AccessToken");
                            }
                            break;
                        case 3:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.PartnerId = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(3, "PartnerId");
                            }
                            break;
                        case 4:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                // Creating the list only on first use keeps it null when no
                                // segment was sent, which is also what Serialize produces for an
                                // empty list.
                                if (this.PlayerInsightSegments == null) {
                                    this.PlayerInsightSegments = new global::System.Collections.Generic.List<global::System.String>();
                                }
                                this.PlayerInsightSegments.Add(reader.ReadString());
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(4, "PlayerInsightSegments");
                            }
                            break;
                        case 5:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                this.ClientAPI = reader.ReadString();
                            }
                            else {
                                throw new PlayerIOClient.Internal.MPB.InvalidPacketException(5, "ClientAPI");
                            }
                            break;
                        case 6:
                            if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited) {
                                // Each pair is read into a new KeyValuePair and appended, which
                                // preserves the wire order.
                                if (this.ClientInfo == null) {
                                    this.ClientInfo = new global::System.Collections.Generic.List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair>();
                                }
                                this.ClientInfo.Add(reader.ReadMessage<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair>(new global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair()));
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
            /// <summary>
            /// Computes the size field by field under the same conditions as Serialize and caches
            /// it per token, so one sizing pass also covers the nested pairs.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (this.cachedSizeId == sizeCacheId) {
                    return this.cachedSize;
                }
                int totalSize = 0;
                if (this.GameId != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.GameId);
                }
                if (this.AccessToken != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.AccessToken);
                }
                if (this.PartnerId != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(3) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.PartnerId);
                }
                if ((this.PlayerInsightSegments != null) && (this.PlayerInsightSegments.Count > 0)) {
                    foreach (global::System.String element in this.PlayerInsightSegments) {
                        if (element != null) {
                            totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(4) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(element);
                        }
                    }
                }
                if (this.ClientAPI != null)
                {
                    totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(5) + PlayerIOClient.Internal.MPB.MessageSize.GetStringSize(this.ClientAPI);
                }
                // Nested pair sizes are taken with the same token, which fills each pair's cache
                // before Serialize writes it.
                if ((this.ClientInfo != null) && (this.ClientInfo.Count > 0)) {
                    foreach (global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair element in this.ClientInfo) {
                        if (element != null) {
                            totalSize += PlayerIOClient.Internal.MPB.MessageSize.GetTagSize(6) + PlayerIOClient.Internal.MPB.MessageSize.GetMessageSize(element, sizeCacheId);
                        }
                    }
                }
                // Stores the total together with the token it belongs to.
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = totalSize;
                return totalSize;
            }
        }
         public partial class FacebookOAuthConnectResponse : PlayerIOClient.Internal.MPB.IMessage
        {
            /// <summary>
            /// Response fields for the Facebook OAuth connect. They follow TokenConnectOutput, with
            /// AuthToken in place of Token and with added FacebookUserId and PartnerId strings.
            /// </summary>
            private global::System.String authToken;
            public global::System.String AuthToken { get { return this.authToken; } set { this.authToken = value; } }
            private global::System.String userId;
            public global::System.String UserId { get { return this.userId; } set { this.userId = value; } }
            /// <summary>
            /// Starts as false, like the other boolean message fields.
            /// </summary>
            private global::System.Boolean showBranding = default(global::System.Boolean);
            public global::System.Boolean ShowBranding { get { return this.showBranding; } set { this.showBranding = value; } }
            private global::System.String gameFSRedirectMap;
            public global::System.String GameFSRedirectMap { get { return this.gameFSRedirectMap; } set { this.gameFSRedirectMap = value; } }
            private global::System.String facebookUserId;
            public global::System.String FacebookUserId { get { return this.facebookUserId; } set { this.facebookUserId = value; } }
            private global::System.String partnerId;
            public global::System.String PartnerId { get { return this.partnerId; } set { this.partnerId = value; } }
            /// <summary>
            /// Nested insight state, typed as the same PlayerInsightState message that
            /// TokenConnectOutput decodes under tag 5.
            /// </summary>
            private PlayerIOChannel.PlayerInsightState playerInsightState;
        }
    }
    #endregion
}
