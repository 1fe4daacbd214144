/*
 * Defines the request and response messages for connecting and authenticating, and generic callers
 * that send them over a channel. Each message class writes its properties as numbered, typed
 * fields through the MPB writer and reads them back with the reader. Each also computes its
 * encoded size and caches it against a cache-id object. A caller copies its public fields into an
 * args message and issues a channel call with a fixed method number: 10 for connect, 13 for
 * authenticate. The decoded output goes to an abstract Convert that subclasses implement, and
 * dictionary inputs are turned into key/value message lists by DictionaryConverter before sending.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal {
	using KeyValue = PlayerIOChannel.KeyValuePair;
	using PlayerIO = PlayerIOChannel;
	using MessageWrapper = MPB.IMessage;
	using MessageStream = MPB.Writer;
	using MessageHandler = MPB.Reader;
	using MessageErrors = MPB.ProtocolErrors;
	using Serializer = DictionaryConverter;

	public abstract partial class PlayerIOChannel {

		public partial class PlayerInsightState : MessageWrapper {

			/// <summary>
			/// Size cache for CalculateSize. cachedSizeId holds the cache-id object of the last
			/// computation, compared by reference, and cachedSize holds its result. A later call
			/// with the same id returns cachedSize without walking the fields again, so the message
			/// must not change between calls that share an id.
			/// </summary>
			private object cachedSizeId = null;
			private int cachedSize = 0;

			/// <summary>
			/// Writes only fields that differ from their defaults: SchemaVersion is skipped when 0,
			/// and the attribute list when null or empty, so a reader leaves those at their
			/// defaults. The sizeCacheId is handed to WriteMessage for each nested attribute, tying
			/// nested writes to the id used by CalculateSize.
			/// </summary>
			public void Serialize(MessageStream writer, object sizeCacheId) {
				if (SchemaVersion != 0) {
					writer.WriteTag(1, WireType.Varint);
					writer.WriteInt32(SchemaVersion);
				}
				// Each non-null attribute becomes its own field-2 entry and null entries are
				// dropped, so a list [a, null, b] writes two entries and reads back as [a, b].
				if (Attributes != null && Attributes.Count > 0) {
					foreach (KeyValue value in Attributes) {
						if (value != null) {
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(value, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// Reads field headers until the reader reports none left. A known field number with
			/// the wrong wire type throws InvalidWireTypeException, while unknown field numbers are
			/// skipped without error.
			/// </summary>
			public void Deserialize(MessageHandler reader) {
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType)) {
					switch (fieldNumber) {
						case 1:
							if (wireType == WireType.Varint) {
								SchemaVersion = reader.ReadInt32();
							} else throw new MessageErrors.InvalidWireTypeException(1, "PlayersOnline");
							break;
						case 2:
							if (wireType == WireType.LengthDelimited) {
								// The list is created on the first field-2 entry, so a message
								// without attributes leaves Attributes null. Entries are appended,
								// so reading into an instance that already has attributes adds to
								// them rather than replacing them.
								if (Attributes == null) Attributes = new List<KeyValue>();
								Attributes.Add(reader.ReadMessage(new KeyValue()));
							} else throw new MessageErrors.InvalidWireTypeException(2, "Segments");
							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}
			}

			/// <summary>
			/// Sums tag size plus value size for exactly the fields Serialize writes, under the
			/// same conditions, so the result matches the bytes written. For example, SchemaVersion
			/// 0 with a null list gives 0.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				// Reference comparison: the same id object returns the stored size, while any
				// other object recomputes and replaces the cache.
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (SchemaVersion != 0) {
					size += MessageSize.GetTagSize(1) + MessageSize.GetInt32Size(SchemaVersion);
				}
				if (Attributes != null && Attributes.Count > 0) {
					foreach (KeyValue value in Attributes) {
						if (value != null) {
							// Nested sizes receive the same id, so each attribute's own cache is
							// reused within one pass.
							size += MessageSize.GetTagSize(2) + MessageSize.GetMessageSize(value, sizeCacheId);
						}
					}
				}
				// The cache is stored only after the full sum, so an exception from a nested size
				// leaves the previous id and size in place.
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}


		/// <summary>
		/// Error reply carrying a numeric code and text. An ErrorCode of 0 and a null Message are
		/// both omitted on the wire, so such an instance encodes to zero bytes and decodes back to
		/// 0 and null.
		/// </summary>
		public class ConnectError : MessageWrapper {

			private object cachedSizeId = null;
			private int cachedSize = 0;

			private int errorCode;
			public int ErrorCode {
				get { return errorCode; }
				set { errorCode = value; }
			}
			private string message;
			public string Message {
				get { return message; }
				set { message = value; }
			}

			public void Serialize(MessageStream writer, object sizeCacheId) {
				if (ErrorCode != 0) {
					writer.WriteTag(1, WireType.Varint);
					writer.WriteInt32(ErrorCode);
				}
				if (Message != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(Message);
				}
			}

			/// <summary>
			/// Decodes as the other messages do. A repeated ErrorCode or Message field overwrites
			/// the earlier value, so the last one read wins.
			/// </summary>
			public void Deserialize(MessageHandler reader) {
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber) {
						case 1:
							if (wireType == WireType.Varint) {
								ErrorCode = reader.ReadInt32();
							} else throw new MessageErrors.InvalidWireTypeException(1, "ErrorCode");
							break;
						case 2:
							if (wireType == WireType.LengthDelimited) {
								Message = reader.ReadString();
							} else throw new MessageErrors.InvalidWireTypeException(2, "Message");
							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (ErrorCode != 0) {
					size += MessageSize.GetTagSize(1) + MessageSize.GetInt32Size(ErrorCode);
				}
				if (Message != null) {
					size += MessageSize.GetTagSize(2) + MessageSize.GetStringSize(Message);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}


		/// <summary>
		/// Base for issuing the connect call: set Channel and the public fields, then use Call or
		/// CallAsync. The subclass's Convert turns the ConnectOutput into the result type.
		/// </summary>
		public abstract class ConnectCaller<type> {
			public PlayerIO Channel;

			public type Call() {
				// Builds ConnectArgs from the caller's fields at call time and sends it as method
				// 10. ClientInfo is the only field reshaped, from a dictionary to a key/value
				// list; the rest are assigned directly.
				var output = Channel.Call<ConnectArgs, ConnectOutput, PlayerIOError>(10, new ConnectArgs() {
                    GameId = GameId,
                    ConnectionId = ConnectionId,
                    UserId = UserId,
                    Auth = Auth,
                    PartnerId = PartnerId,
                    PlayerInsightSegments = PlayerInsightSegments,
                    ClientAPI = ClientAPI,
                    ClientInfo = Serializer.Convert(ClientInfo)
				});
				return Convert(output);
			}

			/// <summary>
			/// inUse is set by CallAsync and not cleared anywhere in this class, so each instance
			/// can start one asynchronous call. onSuccess keeps the callback until the reply
			/// arrives.
			/// </summary>
			private bool inUse = false;
			private Callback<type> onSuccess;
			public void CallAsync(Callback<type> onSuccess, Callback<PlayerIOError> onError) {
				// A second CallAsync on the same instance throws here even after the first has
				// completed. Call does not check this flag.
				if (inUse) throw new Exception("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;
				// Errors go straight to onError, while successful replies go through success so
				// that Convert runs before the user's callback.
				Channel.Call<ConnectArgs, ConnectOutput, PlayerIOError>(10, new ConnectArgs() {
					GameId = GameId,
					ConnectionId = ConnectionId,
					UserId = UserId,
					Auth = Auth,
					PartnerId = PartnerId,
					PlayerInsightSegments = PlayerInsightSegments,
					ClientAPI = ClientAPI,
					ClientInfo = Serializer.Convert(ClientInfo)
				}, success, onError);
			}

			/// <summary>
			/// Converts the reply first, then invokes onSuccess if one was given. With a null
			/// onSuccess the conversion still runs and its result is discarded.
			/// </summary>
			void success(ConnectOutput output) {
				type ret = Convert(output);
				if (onSuccess != null) onSuccess(ret);
			}

			public string GameId;
			public string ConnectionId;
			public string UserId;
			public string Auth;
			public string PartnerId;
			public List<string> PlayerInsightSegments;
			public string ClientAPI;
			public Dictionary<string, string> ClientInfo;
			/// <summary>
			/// Implemented by subclasses to map the raw ConnectOutput to the value returned by Call
			/// and passed to the success callback.
			/// </summary>
			public abstract type Convert(ConnectOutput output);
		}


		/// <summary>
		/// Request for the authenticate call, built by AuthenticateCaller. Fields 1 to 6 carry
		/// GameId, ConnectionId, AuthenticationArguments, PlayerInsightSegments, ClientAPI and
		/// ClientInfo; the three list fields are repeated, with one tag per element.
		/// </summary>
		public class AuthenticateArgs : MessageWrapper {

			private object cachedSizeId = null;
			private int cachedSize = 0;

			private string gameId;
			public string GameId {
				get { return gameId; }
				set { gameId = value; }
			}
			private string connectionId;
			public string ConnectionId {
				get { return connectionId; }
				set { connectionId = value; }
			}
			private List<KeyValue> authenticationArguments;
			public List<KeyValue> AuthenticationArguments {
				get { return authenticationArguments; }
				set { authenticationArguments = value; }
			}
			private List<string> playerInsightSegments;
			public List<string> PlayerInsightSegments {
				get { return playerInsightSegments; }
				set { playerInsightSegments = value; }
			}
			private string clientAPI;
			public string ClientAPI {
				get { return clientAPI; }
				set { clientAPI = value; }
			}
			private List<KeyValue> clientInfo;
			public List<KeyValue> ClientInfo {
				get { return clientInfo; }
				set { clientInfo = value; }
			}

			/// <summary>
			/// Null strings and null or empty lists are left out. Within lists, null elements are
			/// skipped, so the number of elements sent can be lower than the list's Count.
			/// </summary>
			public void Serialize(MessageStream writer, object sizeCacheId) {
				if (GameId != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(GameId);
				}
				if (ConnectionId != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(ConnectionId);
				}
				// value is shared by the two key/value loops and only holds the current element.
				KeyValue value;
				if (AuthenticationArguments != null && AuthenticationArguments.Count > 0) {
					foreach (KeyValue _loopValue in AuthenticationArguments) {
						value = _loopValue;
						if (value != null) {
							writer.WriteTag(3, WireType.LengthDelimited);
							writer.WriteMessage(value, sizeCacheId);
						}
					}
				}
				if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0) {
					foreach (string _loopValue in PlayerInsightSegments) {
						string _pval = _loopValue;
						if (_pval != null) {
							writer.WriteTag(4, WireType.LengthDelimited);
							writer.WriteString(_pval);
						}
					}
				}
				if (ClientAPI != null) {
					writer.WriteTag(5, WireType.LengthDelimited);
					writer.WriteString(ClientAPI);
				}
				if (ClientInfo != null && ClientInfo.Count > 0) {
					foreach (KeyValue _loopValue in ClientInfo) {
						value = _loopValue;
						if (value != null) {
							writer.WriteTag(6, WireType.LengthDelimited);
							writer.WriteMessage(value, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// Wrong wire type on a known field throws, and unknown fields are skipped. The segment
			/// list and both key/value lists are created on their first entry, so a message with
			/// none of them leaves those properties null, not empty.
			/// </summary>
			public void Deserialize(MessageHandler reader) {
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber) {
						case 1:
							if (wireType == WireType.LengthDelimited) {
								GameId = reader.ReadString();
							} else throw new MessageErrors.InvalidWireTypeException(1, "GameId");
							break;
						case 2:
							if (wireType == WireType.LengthDelimited) {
								ConnectionId = reader.ReadString();
							} else throw new MessageErrors.InvalidWireTypeException(2, "ConnectionId");
							break;
						case 3:
							if (wireType == WireType.LengthDelimited) {
								if (AuthenticationArguments == null) AuthenticationArguments = new List<KeyValue>();
								AuthenticationArguments.Add(reader.ReadMessage(new KeyValue()));
							} else throw new MessageErrors.InvalidWireTypeException(3, "AuthenticationArguments");
							break;
						case 4:
							if (wireType == WireType.LengthDelimited) {
								if (PlayerInsightSegments == null) PlayerInsightSegments = new List<string>();
								PlayerInsightSegments.Add(reader.ReadString());
							} else throw new MessageErrors.InvalidWireTypeException(4, "PlayerInsightSegments");
							break;
						case 5:
							if (wireType == WireType.LengthDelimited) {
								ClientAPI = reader.ReadString();
							} else throw new MessageErrors.InvalidWireTypeException(5, "ClientAPI");
							break;
						case 6:
							if (wireType == WireType.LengthDelimited) {
								if (ClientInfo == null) ClientInfo = new List<KeyValue>();
								ClientInfo.Add(reader.ReadMessage(new KeyValue()));
							} else throw new MessageErrors.InvalidWireTypeException(6, "ClientInfo");
							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}
			}

			/// <summary>
			/// Mirrors Serialize condition for condition. A field added to one must be added to the
			/// other, or the size will disagree with the bytes written.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (GameId != null) {
					size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(GameId);
				}
				if (ConnectionId != null) {
					size += MessageSize.GetTagSize(2) + MessageSize.GetStringSize(ConnectionId);
				}
				KeyValue value;
				if (AuthenticationArguments != null && AuthenticationArguments.Count > 0) {
					foreach (KeyValue _loopValue in AuthenticationArguments) {
						value = _loopValue;
						if (value != null) {
							size += MessageSize.GetTagSize(3) + MessageSize.GetMessageSize(value, sizeCacheId);
						}
					}
				}
				if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0) {
					foreach (string _loopValue in PlayerInsightSegments) {
						string _pval = _loopValue;
						if (_pval != null) {
							size += MessageSize.GetTagSize(4) + MessageSize.GetStringSize(_pval);
						}
					}
				}
				if (ClientAPI != null) {
					size += MessageSize.GetTagSize(5) + MessageSize.GetStringSize(ClientAPI);
				}
				if (ClientInfo != null && ClientInfo.Count > 0) {
					foreach (KeyValue _loopValue in ClientInfo) {
						value = _loopValue;
						if (value != null) {
							size += MessageSize.GetTagSize(6) + MessageSize.GetMessageSize(value, sizeCacheId);
						}
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}


		/// <summary>
		/// Authenticate reply. Besides strings and nested messages it carries two booleans that are
		/// written only when true, so false and absent look the same on the wire and a decoded
		/// instance defaults them to false.
		/// </summary>
		public class AuthenticateOutput : MessageWrapper {

			private object cachedSizeId = null;
			private int cachedSize = 0;

			private string token;
			public string Token {
				get { return token; }
				set { token = value; }
			}
			private string userId;
			public string UserId {
				get { return userId; }
				set { userId = value; }
			}
			private bool showBranding;
			public bool ShowBranding {
				get { return showBranding; }
				set { showBranding = value; }
			}
			private string gameFSRedirectMap;
			public string GameFSRedirectMap {
				get { return gameFSRedirectMap; }
				set { gameFSRedirectMap = value; }
			}
			private PlayerInsightState playerInsightState;
			public PlayerInsightState PlayerInsightState {
				get { return playerInsightState; }
				set { playerInsightState = value; }
			}
			private List<StartDialog> startDialogs;
			public List<StartDialog> StartDialogs {
				get { return startDialogs; }
				set { startDialogs = value; }
			}
			private bool isSocialNetworkUser;
			public bool IsSocialNetworkUser {
				get { return isSocialNetworkUser; }
				set { isSocialNetworkUser = value; }
			}

			public void Serialize(MessageStream writer, object sizeCacheId) {
				if (Token != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Token);
				}
				if (UserId != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(UserId);
				}
				if (ShowBranding) {
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(ShowBranding);
				}
				if (GameFSRedirectMap != null) {
					writer.WriteTag(4, WireType.LengthDelimited);
					writer.WriteString(GameFSRedirectMap);
				}
				// The nested insight state is written as one length-delimited message using the
				// same cache id.
				if (PlayerInsightState != null) {
					writer.WriteTag(5, WireType.LengthDelimited);
					writer.WriteMessage(PlayerInsightState, sizeCacheId);
				}
				// Start dialogs are repeated field 6; Deserialize appends each one in the order
				// received.
				if (StartDialogs != null && StartDialogs.Count > 0) {
					foreach (StartDialog value in StartDialogs) {
						if (value != null) {
							writer.WriteTag(6, WireType.LengthDelimited);
							writer.WriteMessage(value, sizeCacheId);
						}
					}
				}
				if (IsSocialNetworkUser) {
					writer.WriteTag(7, WireType.Varint);
					writer.WriteBool(IsSocialNetworkUser);
				}
			}

			public void Deserialize(MessageHandler reader) {
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber) {
						case 1:
							if (wireType == WireType.LengthDelimited) {
								Token = reader.ReadString();
							} else throw new MessageErrors.InvalidWireTypeException(1, "Token");
							break;
						case 2:
							if (wireType == WireType.LengthDelimited) {
								UserId = reader.ReadString();
							} else throw new MessageErrors.InvalidWireTypeException(2, "UserId");
							break;
						case 3:
							if (wireType == WireType.Varint) {
								ShowBranding = reader.ReadBool();
							} else throw new MessageErrors.InvalidWireTypeException(3, "ShowBranding");
							break;
						case 4:
							if (wireType == WireType.LengthDelimited) {
								GameFSRedirectMap = reader.ReadString();
							} else throw new MessageErrors.InvalidWireTypeException(4, "GameFSRedirectMap");
							break;
						case 5:
							if (wireType == WireType.LengthDelimited) {
								// A second field-5 entry replaces the earlier state rather than
								// merging with it.
								PlayerInsightState = reader.ReadMessage(new PlayerInsightState());
							} else throw new MessageErrors.InvalidWireTypeException(5, "PlayerInsightState");
							break;
						case 6:
							if (wireType == WireType.LengthDelimited) {
								if (StartDialogs == null) StartDialogs = new List<StartDialog>();
								StartDialogs.Add(reader.ReadMessage(new StartDialog()));
							} else throw new MessageErrors.InvalidWireTypeException(6, "StartDialogs");
							break;
						case 7:
							if (wireType == WireType.Varint) {
								IsSocialNetworkUser = reader.ReadBool();
							} else throw new MessageErrors.InvalidWireTypeException(7, "IsSocialNetworkUser");
							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}
			}

			/// <summary>
			/// Same conditions as Serialize: booleans count only when true, and null strings or
			/// nested messages add nothing.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (Token != null) {
					size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(Token);
				}
				if (UserId != null) {
					size += MessageSize.GetTagSize(2) + MessageSize.GetStringSize(UserId);
				}
				if (ShowBranding) {
					size += MessageSize.GetTagSize(3) + MessageSize.GetBoolSize(ShowBranding);
				}
				if (GameFSRedirectMap != null) {
					size += MessageSize.GetTagSize(4) + MessageSize.GetStringSize(GameFSRedirectMap);
				}
				if (PlayerInsightState != null) {
					size += MessageSize.GetTagSize(5) + MessageSize.GetMessageSize(PlayerInsightState, sizeCacheId);
				}
				if (StartDialogs != null && StartDialogs.Count > 0) {
					foreach (StartDialog value in StartDialogs) {
						if (value != null) {
							size += MessageSize.GetTagSize(6) + MessageSize.GetMessageSize(value, sizeCacheId);
						}
					}
				}
				if (IsSocialNetworkUser) {
					size += MessageSize.GetTagSize(7) + MessageSize.GetBoolSize(IsSocialNetworkUser);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}


		/// <summary>
		/// Named entry in AuthenticateOutput.StartDialogs with a list of key/value arguments. Name
		/// is field 1 and each non-null argument is a separate field-2 entry.
		/// </summary>
		public class StartDialog : MessageWrapper {

			private object cachedSizeId = null;
			private int cachedSize = 0;

			private string name;
			public string Name {
				get { return name; }
				set { name = value; }
			}
			private List<KeyValue> arguments;
			public List<KeyValue> Arguments {
				get { return arguments; }
				set { arguments = value; }
			}

			public void Serialize(MessageStream writer, object sizeCacheId) {
				if (Name != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Name);
				}
				if (Arguments != null && Arguments.Count > 0) {
					foreach (KeyValue value in Arguments) {
						if (value != null) {
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(value, sizeCacheId);
						}
					}
				}
			}

			public void Deserialize(MessageHandler reader) {
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber) {
						case 1:
							if (wireType == WireType.LengthDelimited) {
								Name = reader.ReadString();
							} else throw new MessageErrors.InvalidWireTypeException(1, "Name");
							break;
						case 2:
							if (wireType == WireType.LengthDelimited) {
								if (Arguments == null) Arguments = new List<KeyValue>();
								Arguments.Add(reader.ReadMessage(new KeyValue()));
							} else throw new MessageErrors.InvalidWireTypeException(2, "Arguments");
							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (Name != null) {
					size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(Name);
				}
				if (Arguments != null && Arguments.Count > 0) {
					foreach (KeyValue value in Arguments) {
						if (value != null) {
							size += MessageSize.GetTagSize(2) + MessageSize.GetMessageSize(value, sizeCacheId);
						}
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}


		/// <summary>
		/// Counterpart of ConnectCaller for authentication, with the same Call/CallAsync pattern
		/// and single-use inUse flag. It sends AuthenticateArgs as method 13 and converts an
		/// AuthenticateOutput.
		/// </summary>
		public abstract class AuthenticateCaller<type> {
			public PlayerIO Channel;

			public type Call() {
				// Both dictionaries, AuthenticationArguments and ClientInfo, are converted to
				// key/value lists before sending; segments and strings are passed as they are.
				var output = Channel.Call<AuthenticateArgs, AuthenticateOutput, PlayerIOError>(13, new AuthenticateArgs() {
                    GameId = GameId,
                    ConnectionId = ConnectionId,
                    AuthenticationArguments = Serializer.Convert(AuthenticationArguments),
                    PlayerInsightSegments = PlayerInsightSegments,
                    ClientAPI = ClientAPI,
                    ClientInfo = Serializer.Convert(ClientInfo)
				});
				return Convert(output);
			}

			private bool inUse = false;
			private Callback<type> onSuccess;
			/// <summary>
			/// As in ConnectCaller, a second CallAsync on the same instance throws. Errors reach
			/// onError directly, and replies pass through success and Convert.
			/// </summary>
			public void CallAsync(Callback<type> onSuccess, Callback<PlayerIOError> onError) {
				if (inUse) throw new Exception("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;
				Channel.Call<AuthenticateArgs, AuthenticateOutput, PlayerIOError>(13, new AuthenticateArgs() {
					GameId = GameId,
					ConnectionId = ConnectionId,
					AuthenticationArguments = Serializer.Convert(AuthenticationArguments),
					PlayerInsightSegments = PlayerInsightSegments,
					ClientAPI = ClientAPI,
					ClientInfo = Serializer.Convert(ClientInfo)
				}, success, onError);
			}

			void success(AuthenticateOutput output) {
				type ret = Convert(output);
				if (onSuccess != null) onSuccess(ret);
			}

			public string GameId;
			public string ConnectionId;
			/// <summary>
			/// Authentication parameters as plain string pairs; they reach the wire as field-3
			/// key/value messages.
			/// </summary>
			public Dictionary<string, string> AuthenticationArguments;
			public List<string> PlayerInsightSegments;
			public string ClientAPI;
			public Dictionary<string, string> ClientInfo;
			public abstract type Convert(AuthenticateOutput output);
		}


		public partial class CreateRoomInput : MessageWrapper {

			/// <summary>
			/// Room creation input. These backing fields sit behind plain get/set properties with
			/// no checks.
			/// </summary>
			private string roomId;
			public string RoomId {
				get { return roomId; }
				set { roomId = value; }
			}
			private string roomType;
			public string RoomType {
				get { return roomType; }
				set { roomType = value; }
			}
			private bool visible;
			public bool Visible {
				get { return visible; }
				set { visible = value; }
			}
			private List<KeyValue> roomData;
			public List<KeyValue> RoomData {
				get { return roomData; }
				set { roomData = value; }
			}
			private bool isDevRoom;
		}
	}
}
