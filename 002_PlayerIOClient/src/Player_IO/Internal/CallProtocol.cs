/*
 * Defines the wire messages and call wrappers for two sign-in requests, plus the data shape of a
 * player insight request. Each message type writes only the fields that hold a value, in ascending
 * field-number order. It reads fields back in a loop that skips unknown numbers and throws on a
 * known number with an unexpected wire type. It also computes its encoded size and caches the
 * result per size id. Each generic caller copies its public fields into a fresh request and sends
 * it over Channel under a fixed call number. It then hands the typed response to an abstract
 * Convert that a subclass supplies: Call blocks and returns the converted value, while CallAsync
 * sends the response through a private success method to the user's callback.
 */
using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal {
    using CallProtocol = PlayerIOChannel;
    public abstract partial class PlayerIOChannel {
        public partial class FacebookOAuthConnectResponse : PlayerIOClient.Internal.MPB.IMessage {
            /// <summary>
            /// State for Player Insight
            /// </summary>
            public global::PlayerIOClient.Internal.PlayerIOChannel.PlayerInsightState PlayerInsightState { get => playerInsightState; set => playerInsightState = value; }

            /// <summary>
            /// Writes a field only when it carries a value, so null strings and a null
            /// PlayerInsightState are left out entirely. ShowBranding is written only when true, so
            /// a reader that finds no field 3 keeps false. Fields go out as numbers 1 through 7 in
            /// order. The wire type each tag uses here must match the one Deserialize checks for
            /// that number, or reading the bytes back throws IncompatibleMessagesException.
            /// </summary>
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
            {
                if (AuthToken != null) {
                    writer.WriteTag( 1, PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited );
                    writer.WriteString( AuthToken );
                }
                if (UserId != null) {
                    writer.WriteTag( 2, PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited );
                    writer.WriteString( UserId );
                }
                // A false ShowBranding produces no bytes at all; CalculateSize applies the same
                // condition so the two stay in step.
                if (ShowBranding) {
                    writer.WriteTag( 3, PlayerIOClient.Internal.MPB.SerializationWireType.Varint );
                    writer.WriteBool( ShowBranding );
                }
                if (GameFSRedirectMap != null) {
                    writer.WriteTag( 4, PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited );
                    writer.WriteString( GameFSRedirectMap );
                }
                if (FacebookUserId != null) {
                    writer.WriteTag( 5, PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited );
                    writer.WriteString( FacebookUserId );
                }
                if (PartnerId != null) {
                    writer.WriteTag( 6, PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited );
                    writer.WriteString( PartnerId );
                }
                if (PlayerInsightState != null) {
                    writer.WriteTag( 7, PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited );
                    // The nested message receives the same sizeCacheId this message was sized
                    // under, so its length is taken from the sizing pass tied to that id.
                    writer.WriteMessage( PlayerInsightState, sizeCacheId );
                }
            }

            /// <summary>
            /// Reads headers until ReadHeader returns false and assigns each known field number to
            /// its property. A field that appears twice keeps the last value read. A field absent
            /// from the input leaves its property as it was, so reading into a reused instance
            /// keeps old values for missing fields. Unknown numbers go to reader.Skip and are
            /// dropped. A known number arriving with a different wire type throws at once, leaving
            /// fields read so far already assigned.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
            {
                int num; PlayerIOClient.Internal.MPB.SerializationWireType type;
                while (reader.ReadHeader(out num, out type)) {
                    switch (num) {
                        case 1: {
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited) {
                                AuthToken = reader.ReadString();
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 1, "Token" ); }
                            break;
                        }
                        case 2: {
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited) {
                                UserId = reader.ReadString();
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 2, "UserId" ); }
                            break;
                        }
                        case 3: {
                            // ShowBranding is the only field of this message expected as Varint;
                            // every other number must arrive LengthDelimited.
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.Varint) {
                                ShowBranding = reader.ReadBool();
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 3, "ShowBranding" ); }
                            break;
                        }
                        case 4: {
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited) {
                                GameFSRedirectMap = reader.ReadString();
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 4, "GameFSRedirectMap" ); }
                            break;
                        }
                        case 5: {
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited) {
                                FacebookUserId = reader.ReadString();
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 5, "FacebookUserId" ); }
                            break;
                        }
                        case 6: {
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited) {
                                PartnerId = reader.ReadString();
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 6, "PartnerId" ); }
                            break;
                        }
                        case 7: {
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited) {
                                // A fresh PlayerInsightState is read for each occurrence, so a
                                // second field 7 replaces the first instead of merging into it.
                                PlayerInsightState = reader.ReadMessage<global::PlayerIOClient.Internal.PlayerIOChannel.PlayerInsightState>( new global::PlayerIOClient.Internal.PlayerIOChannel.PlayerInsightState() );
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 7, "PlayerInsightState" ); }
                            break;
                        }
                        // Unrecognised field numbers are consumed and discarded instead of being
                        // rejected, letting the loop continue with the next header.
                        default: { reader.Skip( num, type ); break; }
                    }
                }
            }

            /// <summary>
            /// cachedSizeId and cachedSize remember the most recent CalculateSize result together
            /// with the id it was computed for.
            /// </summary>
            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Returns the byte count Serialize would produce, adding tag size plus value size for
            /// each field under the same null and ShowBranding conditions. For example, a first
            /// call with id A computes n and stores (A, n). A second call with A returns n without
            /// looking at the properties. A call with id B recomputes and replaces the entry.
            /// Properties must therefore stay unchanged between sizing and writing under one id, or
            /// the cached n no longer equals what Serialize writes.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                // Ids are compared by reference as objects, so only the identical id object counts
                // as a hit, not an equal one.
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                }
                int num = 0;
                if (AuthToken != null) {
                    num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 1 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetStringSize( AuthToken );
                }
                if (UserId != null) {
                    num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 2 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetStringSize( UserId );
                }
                // Mirrors the ShowBranding test in Serialize; a false value adds nothing because
                // nothing is written for it.
                if (ShowBranding) {
                    num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 3 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetBoolSize( ShowBranding );
                }
                if (GameFSRedirectMap != null) {
                    num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 4 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetStringSize( GameFSRedirectMap );
                }
                if (FacebookUserId != null) {
                    num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 5 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetStringSize( FacebookUserId );
                }
                if (PartnerId != null) {
                    num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 6 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetStringSize( PartnerId );
                }
                if (PlayerInsightState != null) {
                    // The nested message is sized under the same id, so it can answer from its own
                    // cache during this pass.
                    num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 7 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetMessageSize( PlayerInsightState, sizeCacheId );
                }
                // The cache is updated only after the whole sum succeeds, so an exception from a
                // size helper leaves the previous entry in place.
                cachedSizeId = sizeCacheId;
                cachedSize = num;
                return num;
            }

            public FacebookOAuthConnectResponse() { }
        }
        /// <summary>
        /// Base for the OAuth connect call: a subclass implements Convert to turn the raw response
        /// into T. The caller fills the public fields and then uses Call or CallAsync. Channel must
        /// be assigned first, because both methods dereference it.
        /// </summary>
        public abstract class FacebookOAuthConnectRequestCaller<T> {
            public CallProtocol Channel;
            private Callback<T> onSuccess;
            /// <summary>
            /// The game id
            /// </summary>
            public string GameId;
            public string AccessToken;
            public string PartnerId;
            public List<string> PlayerInsightSegments;
            public string ClientAPI;
            /// <summary>
            /// Kept as a string dictionary on the caller side and converted by DictionaryConverter
            /// each time a request is built.
            /// </summary>
            public Dictionary<string, string> ClientInfo;

            /// <summary>
            /// Runs once per successful response, directly in Call and from the private success
            /// method in CallAsync.
            /// </summary>
            public abstract T Convert(FacebookOAuthConnectResponse output);
            /// <summary>
            /// Executes this method in a synchronized, blocking way.
            /// </summary>
            public T Call()
            {
                // Builds a new request from the field values at the moment of the call. Call
                // neither reads nor sets inUse, so it may be invoked repeatedly on one object,
                // even after CallAsync. It sends 418, the same number CallAsync uses, and the two
                // must stay in agreement. Only the converted success value is returned; failures
                // are left to Channel.Call.
                return Convert(Channel.Call<FacebookOAuthConnectRequest, FacebookOAuthConnectResponse, PlayerIOError>( 418, new FacebookOAuthConnectRequest {
                    GameId = GameId,
                    AccessToken = AccessToken,
                    PartnerId = PartnerId,
                    PlayerInsightSegments = PlayerInsightSegments,
                    ClientAPI = ClientAPI,
                    ClientInfo = PlayerIOClient.Internal.DictionaryConverter.Convert( ClientInfo )
                } ));
            }

            /// <summary>
            /// Executes this method in an async way.
            /// The delegate passed in will be called when the results arrives
            /// and all of the outputs will be available in the result object or as an exception if it fails.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                // inUse is set by the first CallAsync, and nothing in this class clears it. Each
                // caller object therefore accepts a single asynchronous call, and a second call
                // throws even after the first has finished.
                if (!inUse) {
                    inUse = true;
                    // Stored in a field because the channel receives the private success method
                    // rather than the user's callback; success reads this field later.
                    this.onSuccess = onSuccess;
                    // The request takes the PlayerInsightSegments list by reference through the
                    // property setter, so it holds the same list object as this field, not a copy.
                    Channel.Call<FacebookOAuthConnectRequest, FacebookOAuthConnectResponse, PlayerIOError>( 418, new FacebookOAuthConnectRequest {
                        GameId = GameId,
                        AccessToken = AccessToken,
                        PartnerId = PartnerId,
                        PlayerInsightSegments = PlayerInsightSegments,
                        ClientAPI = ClientAPI,
                        ClientInfo = PlayerIOClient.Internal.DictionaryConverter.Convert( ClientInfo )
                    }, new Callback<FacebookOAuthConnectResponse>( success ), onError );
                } else {
                    // Thrown directly to the caller of CallAsync before any request is built;
                    // onError is not invoked for this case.
                    throw new Exception( "Caller already in use" );
                }
            }

            /// <summary>
            /// Sits between the channel's typed response and the user's callback. Convert runs
            /// first and always, even when onSuccess is null. Any exception it throws happens
            /// before the callback is reached.
            /// </summary>
            private void success(FacebookOAuthConnectResponse output)
            {
                T result = Convert( output );
                // A null onSuccess is accepted; the response is then converted and the result
                // discarded.
                if (onSuccess != null) {
                    onSuccess( result );
                }
            }

            /// <summary>
            /// Guards CallAsync against reuse; it starts false and is only ever set to true.
            /// </summary>
            private bool inUse = false;
            /// <summary>
            /// Protected, so only a subclass that implements Convert can be created.
            /// </summary>
            protected FacebookOAuthConnectRequestCaller() { }
        }
        /// <summary>
        /// Request for the single sign-on call, numbered fields 1 to 6. PlayerInsightSegments and
        /// ClientInfo are repeated fields, and each element is written as its own occurrence of
        /// field 4 or 6.
        /// </summary>
        public class SingleSignOnRequest : PlayerIOClient.Internal.MPB.IMessage {
            private string gameId;
            private string steamAppId;
            private string steamSessionTicket;
            private List<string> playerInsightSegments;
            private string clientAPI;
            /// <summary>
            /// A list of key/value messages rather than a dictionary, so the given order and any
            /// repeated keys are kept as they are.
            /// </summary>
            private List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair> clientInfo;
            public string GameId { get => gameId; set => gameId = value; }
            public string SteamAppId { get => steamAppId; set => steamAppId = value; }
            public string SteamSessionTicket { get => steamSessionTicket; set => steamSessionTicket = value; }
            public List<string> PlayerInsightSegments { get => playerInsightSegments; set => playerInsightSegments = value; }

            public string ClientAPI { get => clientAPI; set => clientAPI = value; }

            public List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair> ClientInfo { get => clientInfo; set => clientInfo = value; }

            /// <summary>
            /// Single fields follow the same rule as the responses: a null value is not written.
            /// For the two lists, a null or empty list writes nothing and null elements are
            /// skipped. For example, a segment list ["a", null, "b"] goes out as two field-4
            /// entries, "a" then "b", and reads back as a two-element list.
            /// </summary>
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
            {
                if (GameId != null) {
                    writer.WriteTag( 1, PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited );
                    writer.WriteString( GameId );
                }
                if (SteamAppId != null) {
                    writer.WriteTag( 2, PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited );
                    writer.WriteString( SteamAppId );
                }
                if (SteamSessionTicket != null) {
                    writer.WriteTag( 3, PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited );
                    writer.WriteString( SteamSessionTicket );
                }
                // The Count test only short-cuts the loop, which would write nothing for an empty
                // list anyway.
                if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0) {
                    foreach (var segment in PlayerInsightSegments) {
                        if (segment != null) {
                            writer.WriteTag( 4, PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited );
                            writer.WriteString( segment );
                        }
                    }
                }
                if (ClientAPI != null) {
                    writer.WriteTag( 5, PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited );
                    writer.WriteString( ClientAPI );
                }
                if (ClientInfo != null && ClientInfo.Count > 0) {
                    foreach (var info in ClientInfo) {
                        if (info != null) {
                            writer.WriteTag( 6, PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited );
                            // Each KeyValuePair becomes a nested length-delimited message sized
                            // under the same sizeCacheId as this request.
                            writer.WriteMessage( info, sizeCacheId );
                        }
                    }
                }
            }

            /// <summary>
            /// Single string fields take the last value read. Unknown numbers are skipped, and a
            /// wrong wire type on a known number throws. The repeated fields accumulate instead of
            /// being replaced.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
            {
                int num; PlayerIOClient.Internal.MPB.SerializationWireType type;
                while (reader.ReadHeader(out num, out type)) {
                    switch (num) {
                        case 1: {
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited) {
                                GameId = reader.ReadString();
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 1, "GameId" ); }
                            break;
                        }
                        case 2: {
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited) {
                                SteamAppId = reader.ReadString();
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 2, "SteamAppId" ); }
                            break;
                        }
                        case 3: {
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited) {
                                SteamSessionTicket = reader.ReadString();
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 3, "SteamSessionTicket" ); }
                            break;
                        }
                        case 4: {
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited) {
                                // The list is created on the first field-4 entry and appended to
                                // afterwards. Input without field 4 leaves PlayerInsightSegments
                                // null rather than empty. Reading into an instance whose list
                                // already has items appends after them.
                                if (PlayerInsightSegments == null) {
                                    PlayerInsightSegments = new List<string>();
                                }
                                PlayerInsightSegments.Add( reader.ReadString() );
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 4, "PlayerInsightSegments" ); }
                            break;
                        }
                        case 5: {
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited) {
                                ClientAPI = reader.ReadString();
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 5, "ClientAPI" ); }
                            break;
                        }
                        case 6: {
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited) {
                                // Same lazy creation as the segment list; each field-6 occurrence
                                // adds one KeyValuePair read into a fresh instance.
                                if (ClientInfo == null) {
                                    ClientInfo = new List<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair>();
                                }
                                ClientInfo.Add( reader.ReadMessage<global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair>( new global::PlayerIOClient.Internal.PlayerIOChannel.KeyValuePair() ) );
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 6, "ClientInfo" ); }
                            break;
                        }
                        default: { reader.Skip( num, type ); break; }
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Adds the same parts Serialize writes, one field at a time, including skipping null
            /// list elements. If the filter in one method changes, the other must change with it,
            /// or the computed size will differ from the bytes written. A repeated id returns the
            /// cached sum as in the response types.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                }
                int num = 0;
                if (GameId != null) {
                    num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 1 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetStringSize( GameId );
                }
                if (SteamAppId != null) {
                    num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 2 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetStringSize( SteamAppId );
                }
                if (SteamSessionTicket != null) {
                    num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 3 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetStringSize( SteamSessionTicket );
                }
                // Each non-null segment adds its own tag plus string size; for example, two
                // segments add two tag sizes, one per occurrence.
                if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0) {
                    foreach (var segment in PlayerInsightSegments) {
                        if (segment != null) {
                            num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 4 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetStringSize( segment );
                        }
                    }
                }
                if (ClientAPI != null) {
                    num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 5 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetStringSize( ClientAPI );
                }
                if (ClientInfo != null && ClientInfo.Count > 0) {
                    foreach (var info in ClientInfo) {
                        if (info != null) {
                            // Each element is sized under the same id, so the elements can serve
                            // their own cached sizes during this pass.
                            num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 6 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetMessageSize( info, sizeCacheId );
                        }
                    }
                }
                cachedSizeId = sizeCacheId;
                cachedSize = num;
                return num;
            }
        }
        /// <summary>
        /// Same pattern as the OAuth caller, carrying the sign-on fields; Channel must be set
        /// before either call, and Convert turns a SingleSignOnResponse into T.
        /// </summary>
        public abstract class SingleSignOnRequestCaller<T> {
            public CallProtocol Channel;
            private Callback<T> onSuccess;
            /// <summary>
            /// The game id
            /// </summary>
            public string GameId;
            /// <summary>
            /// Steam App Id.
            /// </summary>
            public string SteamAppId;
            /// <summary>
            /// User steam ticket.
            /// </summary>
            public string SteamSessionTicket;
            public List<string> PlayerInsightSegments;
            public string ClientAPI;
            /// <summary>
            /// Converted by DictionaryConverter into the request's list of KeyValuePair messages
            /// each time a request is built.
            /// </summary>
            public Dictionary<string, string> ClientInfo;

            public abstract T Convert(SingleSignOnResponse output);
            /// <summary>
            /// Executes this method in a synchronized, blocking way.
            /// </summary>
            public T Call()
            {
                // Sends 421, the same number as CallAsync below. Like the OAuth caller, this path
                // ignores inUse and can be repeated.
                return Convert(Channel.Call<SingleSignOnRequest, SingleSignOnResponse, PlayerIOError>( 421, new SingleSignOnRequest {
                    GameId = GameId,
                    SteamAppId = SteamAppId,
                    SteamSessionTicket = SteamSessionTicket,
                    PlayerInsightSegments = PlayerInsightSegments,
                    ClientAPI = ClientAPI,
                    ClientInfo = PlayerIOClient.Internal.DictionaryConverter.Convert( ClientInfo )
                } ));
            }

            /// <summary>
            /// Executes this method in an async way.
            /// The delegate passed in will be called when the results arrives
            /// and all of the outputs will be available in the result object or as an exception if it fails.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                // As with the OAuth caller, the first CallAsync sets inUse permanently, so a
                // second CallAsync on the same object throws.
                if (!inUse) {
                    inUse = true;
                    // Kept so that success, which the channel calls, can reach the user's
                    // callback.
                    this.onSuccess = onSuccess;
                    Channel.Call<SingleSignOnRequest, SingleSignOnResponse, PlayerIOError>( 421, new SingleSignOnRequest {
                        GameId = GameId,
                        SteamAppId = SteamAppId,
                        SteamSessionTicket = SteamSessionTicket,
                        PlayerInsightSegments = PlayerInsightSegments,
                        ClientAPI = ClientAPI,
                        ClientInfo = PlayerIOClient.Internal.DictionaryConverter.Convert( ClientInfo )
                    }, new Callback<SingleSignOnResponse>( success ), onError );
                } else {
                    // Raised synchronously before a request is built; onError is not called.
                    throw new Exception( "Caller already in use" );
                }
            }

            /// <summary>
            /// Converts first, then calls onSuccess only if one was supplied; an exception from
            /// Convert stops the callback from running.
            /// </summary>
            private void success(SingleSignOnResponse output)
            {
                T result = Convert( output );
                if (onSuccess != null) {
                    onSuccess( result );
                }
            }

            private bool inUse = false;
            /// <summary>
            /// Protected so instances come only from subclasses that implement Convert.
            /// </summary>
            protected SingleSignOnRequestCaller() { }
        }
        /// <summary>
        /// Response from Connect
        /// </summary>
        public class SingleSignOnResponse : PlayerIOClient.Internal.MPB.IMessage {
            /// <summary>
            /// Backing fields for the sign-on response. It has the same fields as the OAuth
            /// response minus FacebookUserId, and ShowBranding defaults to false while the others
            /// default to null.
            /// </summary>
            private string authToken;
            private string userId;
            private bool showBranding;
            private string gameFSRedirectMap;
            private string partnerId;
            private global::PlayerIOClient.Internal.PlayerIOChannel.PlayerInsightState playerInsightState;
            public string AuthToken { get => authToken; set => authToken = value; }
            public string UserId { get => userId; set => userId = value; }
            public bool ShowBranding { get => showBranding; set => showBranding = value; }
            public string GameFSRedirectMap { get => gameFSRedirectMap; set => gameFSRedirectMap = value; }
            public string PartnerId { get => partnerId; set => partnerId = value; }
            /// <summary>
            /// State for Player Insight
            /// </summary>
            public global::PlayerIOClient.Internal.PlayerIOChannel.PlayerInsightState PlayerInsightState { get => playerInsightState; set => playerInsightState = value; }

            /// <summary>
            /// From field 5 onward the numbering differs from FacebookOAuthConnectResponse:
            /// PartnerId is 5 and PlayerInsightState 6 here, versus 6 and 7 there. The two response
            /// types therefore cannot read each other's bytes. Null values and a false ShowBranding
            /// are not written.
            /// </summary>
            public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
            {
                if (AuthToken != null) {
                    writer.WriteTag( 1, PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited );
                    writer.WriteString( AuthToken );
                }
                if (UserId != null) {
                    writer.WriteTag( 2, PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited );
                    writer.WriteString( UserId );
                }
                if (ShowBranding) {
                    writer.WriteTag( 3, PlayerIOClient.Internal.MPB.SerializationWireType.Varint );
                    writer.WriteBool( ShowBranding );
                }
                if (GameFSRedirectMap != null) {
                    writer.WriteTag( 4, PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited );
                    writer.WriteString( GameFSRedirectMap );
                }
                if (PartnerId != null) {
                    writer.WriteTag( 5, PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited );
                    writer.WriteString( PartnerId );
                }
                if (PlayerInsightState != null) {
                    writer.WriteTag( 6, PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited );
                    writer.WriteMessage( PlayerInsightState, sizeCacheId );
                }
            }

            /// <summary>
            /// Same loop as the other response: last value wins, unknown numbers are skipped, and a
            /// mismatched wire type on a known number throws.
            /// </summary>
            public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
            {
                int num; PlayerIOClient.Internal.MPB.SerializationWireType type;
                while (reader.ReadHeader(out num, out type)) {
                    switch (num) {
                        case 1: {
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited) {
                                AuthToken = reader.ReadString();
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 1, "Token" ); }
                            break;
                        }
                        case 2: {
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited) {
                                UserId = reader.ReadString();
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 2, "UserId" ); }
                            break;
                        }
                        case 3: {
                            // Only field 3 is read as Varint; a LengthDelimited header with number
                            // 3 throws here.
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.Varint) {
                                ShowBranding = reader.ReadBool();
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 3, "ShowBranding" ); }
                            break;
                        }
                        case 4: {
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited) {
                                GameFSRedirectMap = reader.ReadString();
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 4, "GameFSRedirectMap" ); }
                            break;
                        }
                        case 5: {
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited) {
                                PartnerId = reader.ReadString();
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 5, "PartnerId" ); }
                            break;
                        }
                        case 6: {
                            if (type == PlayerIOClient.Internal.MPB.SerializationWireType.LengthDelimited) {
                                // Each occurrence is read into a new PlayerInsightState, replacing
                                // any earlier one.
                                PlayerInsightState = reader.ReadMessage<global::PlayerIOClient.Internal.PlayerIOChannel.PlayerInsightState>( new global::PlayerIOClient.Internal.PlayerIOChannel.PlayerInsightState() );
                            } else {
                                throw new PlayerIOClient.Internal.MPB.ProtocolSerializer.IncompatibleMessagesException( 6, "PlayerInsightState" ); }
                            break;
                        }
                        default: { reader.Skip( num, type ); break; }
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Works like the other messages' sizing, with the same per-id cache. For example, with
            /// only UserId set and ShowBranding false, the result is GetTagSize(2) +
            /// GetStringSize(UserId) and nothing more.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                }
                int num = 0;
                if (AuthToken != null) {
                    num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 1 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetStringSize( AuthToken );
                }
                if (UserId != null) {
                    num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 2 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetStringSize( UserId );
                }
                // A false ShowBranding contributes nothing, matching Serialize, which skips it.
                if (ShowBranding) {
                    num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 3 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetBoolSize( ShowBranding );
                }
                if (GameFSRedirectMap != null) {
                    num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 4 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetStringSize( GameFSRedirectMap );
                }
                if (PartnerId != null) {
                    num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 5 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetStringSize( PartnerId );
                }
                if (PlayerInsightState != null) {
                    num += PlayerIOClient.Internal.MPB.SerializationContext.GetTagSize( 6 ) + PlayerIOClient.Internal.MPB.SerializationContext.GetMessageSize( PlayerInsightState, sizeCacheId );
                }
                // Recorded only after the sum completes, so a failure in a size helper leaves the
                // earlier cache entry untouched.
                cachedSizeId = sizeCacheId;
                cachedSize = num;
                return num;
            }
        }
        public partial class PlayerInsightRequest : PlayerIOClient.Internal.MPB.IMessage {
            /// <summary>
            /// Plain backing fields: the uint values start at 0, the bool at false, and the strings
            /// and Sequences list at null until set.
            /// </summary>
            private string gameId;
            private bool forced;
            private List<int> sequences;
            private string stateBrowser;
            private string stateDesktop;
            private string stateIos;
            private string stateAndroid;
            private string stateMobileWeb;
            /// <summary>
            /// These counters are uint, so they cannot hold negative values; they range from 0 up
            /// to uint.MaxValue.
            /// </summary>
            private uint timePlayed;
            private uint playDuration;
            private uint spentDuration;
            private uint lastMinuteUpdated;
            private uint firstMinutePlayed;
            private uint lastMinutePlayed;
            public string GameId { get => gameId; set => gameId = value; }

            public bool Forced { get => forced; set => forced = value; }

            /// <summary>
            /// The setter stores the given list object itself, so later changes to that list are
            /// seen through this property.
            /// </summary>
            public List<int> Sequences { get => sequences; set => sequences = value; }

            public string StateBrowser { get => stateBrowser; set => stateBrowser = value; }

            public string StateDesktop { get => stateDesktop; set => stateDesktop = value; }

            public string StateIos { get => stateIos; set => stateIos = value; }

            public string StateAndroid { get => stateAndroid; set => stateAndroid = value; }

            public string StateMobileWeb { get => stateMobileWeb; set => stateMobileWeb = value; }

            public uint TimePlayed { get => timePlayed; set => timePlayed = value; }

            public uint PlayDuration { get => playDuration; set => playDuration = value; }

            public uint SpentDuration { get => spentDuration; set => spentDuration = value; }

            public uint LastMinuteUpdated { get => lastMinuteUpdated; set => lastMinuteUpdated = value; }

            public uint FirstMinutePlayed { get => firstMinutePlayed; set => firstMinutePlayed = value; }

            public uint LastMinutePlayed { get => lastMinutePlayed; set => lastMinutePlayed = value; }
        }
    }
}
