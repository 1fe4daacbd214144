/*
 * Defines request and response messages in a protocol-buffer style, plus caller classes that send
 * them through a PlayerIOChannel. A caller copies its public fields into a new input message when
 * it is called. It passes that message, with a fixed number, to Channel.Call, and the asynchronous
 * form also passes its private success method, which forwards to the user's callback. Each message
 * writes only the fields that are set (non-null strings and lists, non-zero numbers, true
 * booleans) and reads them back by field number in a header loop. CalculateSize caches its result
 * per size-cache token object, and Serialize passes that token down to nested messages.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Collections.Generic;
using PlayerIOClient.Internal;
using PlayerIOClient.Internal.MPB;
namespace PlayerIOClient.Internal {
	using ClientInfo = PlayerIOChannel.KeyValuePair;
	using MessageBase = PlayerIOChannel;
	using Message = MPB.IMessage;
	using Serializer = MPB.MessageSize;
	using ProtocolBuffer = MPB.ProtocolErrors;
	using Utils = DictionaryConverter;
public abstract partial class PlayerIOChannel {
public partial class PlayerInsightTrackEventsOutput : Message {
/// <summary>
/// The output has no fields, so the computed size is zero. The token is still recorded, so a
/// repeated query with the same token returns from the cache.
/// </summary>
public int CalculateSize(object sizeCacheId) {
	if(cachedSizeId == sizeCacheId) {
		return cachedSize;
	} else {
	int sizeOfThis=0;
	cachedSizeId = sizeCacheId;
	cachedSize = sizeOfThis;
	return sizeOfThis;
	}
}
object cachedSizeId = null;
int cachedSize = 0;
}
/// <summary>
/// Sends a list of events and reports success without data, because the output message carries no
/// fields.
/// </summary>
public class PlayerInsightTrackEventsCaller {
	public MessageBase Channel;
	Callback onSuccess;
	public List<PlayerInsightEvent> Events;
	public void Call() {
	// The blocking form discards what Channel.Call returns. The Events list reference is assigned
	// to the input as it is, not copied.
	Channel.Call<PlayerInsightTrackEventsInput, PlayerInsightTrackEventsOutput, PlayerIOError>(311, new PlayerInsightTrackEventsInput { Events = Events });
}
	/// <summary>
	/// This is set by the first CallAsync and nothing in this class clears it, so each caller
	/// instance serves one asynchronous call and a second one throws.
	/// </summary>
	bool inUse = false;
	public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
	if(!inUse) {
	inUse = true;
	// The callback is stored before Channel.Call, so it is already in place whenever success runs.
	this.onSuccess = onSuccess;
	Channel.Call<PlayerInsightTrackEventsInput, PlayerInsightTrackEventsOutput, PlayerIOError>(311, new PlayerInsightTrackEventsInput { Events = Events }, success, onError);
	} else {
	throw new System.Exception("Caller already in use");
	}
}
	/// <summary>
	/// This is the reply handler given to Channel.Call. It ignores the output and invokes the
	/// stored callback only if one was supplied, so a null onSuccess is accepted.
	/// </summary>
	void success(PlayerInsightTrackEventsOutput output) {
	if(onSuccess != null) {
	onSuccess();
}
}
}
/// <summary>
/// Request for the currency call, with a string in field 1 and a 32-bit integer in field 2.
/// </summary>
public class SetCurrencyInput : Message {
string _Currency;
int _Amount = 0;
public string Currency { get { return _Currency; } set { _Currency = value; } }
public int Amount { get { return _Amount; } set { _Amount = value; } }
/// <summary>
/// The token is unused here because there are no nested messages. A null Currency and a zero Amount
/// are left out, so a reader falls back to the defaults; Amount 0 round-trips as 0 with no bytes
/// written.
/// </summary>
public void Serialize(MPB.Writer writer, object sizeCacheId) {
	if(Currency != null) {
	writer.WriteTag(1, WireType.LengthDelimited);
	writer.WriteString(Currency);
}
	if(Amount != 0) {
	writer.WriteTag(2, WireType.Varint);
	writer.WriteInt32(Amount);
}
}
public void Deserialize(MPB.Reader reader) {
	int fieldIndex;
	WireType wireType;
	// ReadHeader returning false ends the loop. Each known field number must arrive with its
	// declared wire type, or a ProtocolBufferException naming the field is thrown. Unknown numbers
	// are skipped, so extra fields do not stop reading. A field seen twice keeps its last value.
	while(reader.ReadHeader(out fieldIndex, out wireType)) switch(fieldIndex) {
	case 1:
	if(wireType == WireType.LengthDelimited) {
	Currency = reader.ReadString();
} else throw new ProtocolBuffer.ProtocolBufferException(1, "Currency");
	break;
	case 2:
	if(wireType == WireType.Varint) {
	Amount = reader.ReadInt32();
} else throw new ProtocolBuffer.ProtocolBufferException(2, "Amount");
	break;
	default:
reader.Skip(fieldIndex, wireType); break;
}
}
/// <summary>
/// Adds tag size plus value size for exactly the fields Serialize writes, under the same
/// conditions. The two methods must stay in step, or the computed length will not match the bytes
/// written.
/// </summary>
public int CalculateSize(object sizeCacheId) {
	// Tokens are compared by reference. A null token equals the initial cachedSizeId and returns
	// cachedSize, which is 0 until a real computation has run, so the token is expected to be
	// non-null.
	if(cachedSizeId == sizeCacheId) {
		return cachedSize;
	} else {
	int sizeOfThis=0;
	if(Currency != null) {
	sizeOfThis += Serializer.GetTagSize(1) + Serializer.GetStringSize(Currency);
}
	if(Amount != 0) {
	sizeOfThis += Serializer.GetTagSize(2) + Serializer.GetInt32Size(Amount);
}
	// The cache is filled only after the sum is computed. If Currency or Amount changes and the
	// same token is passed again, the old size comes back, so each serialization pass needs a
	// fresh token.
	cachedSizeId = sizeCacheId;
	cachedSize = sizeOfThis;
	return sizeOfThis;
	}
}
object cachedSizeId = null;
int cachedSize = 0;
}
/// <summary>
/// Empty response. Serialize writes nothing, and Deserialize skips every field it meets, so any
/// payload is accepted.
/// </summary>
public class SetCurrencyOutput : Message {
public void Serialize(MPB.Writer writer, object sizeCacheId) {
}
public void Deserialize(MPB.Reader reader) {
	int fieldIndex;
	WireType wireType;
	while(reader.ReadHeader(out fieldIndex, out wireType)) reader.Skip(fieldIndex, wireType);
}
public int CalculateSize(object sizeCacheId) {
	if(cachedSizeId == sizeCacheId) {
		return cachedSize;
	} else {
	int sizeOfThis=0;
	cachedSizeId = sizeCacheId;
	cachedSize = sizeOfThis;
	return sizeOfThis;
	}
}
object cachedSizeId = null;
int cachedSize = 0;
}
public class SetCurrencyCaller {
	public MessageBase Channel;
	Callback onSuccess;
	public string Currency;
	public int Amount;
	public void Call() {
	// Currency and Amount are read at the moment of the call, so later changes to them affect only
	// later calls.
	Channel.Call<SetCurrencyInput, SetCurrencyOutput, PlayerIOError>(314, new SetCurrencyInput { Currency = Currency, Amount = Amount });
}
	bool inUse = false;
	public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
	if(!inUse) {
	inUse = true;
	this.onSuccess = onSuccess;
	Channel.Call<SetCurrencyInput, SetCurrencyOutput, PlayerIOError>(314, new SetCurrencyInput { Currency = Currency, Amount = Amount }, success, onError);
	} else {
	throw new System.Exception("Caller already in use");
	}
}
	void success(SetCurrencyOutput output) {
	if(onSuccess != null) {
	onSuccess();
}
}
}
/// <summary>
/// Login request. Fields 4 and 6 are repeated, with one tag written per element.
/// </summary>
public class PlayerLoginInput : Message {
string _GameId;
string _UsernameOrEmail;
string _Password;
List<string> _PlayerInsightSegments;
string _ClientAPI;
List<ClientInfo> _ClientInfo;
public string GameId { get { return _GameId; } set { _GameId = value; } }
public string UsernameOrEmail { get { return _UsernameOrEmail; } set { _UsernameOrEmail = value; } }
public string Password { get { return _Password; } set { _Password = value; } }
public List<string> PlayerInsightSegments { get { return _PlayerInsightSegments; } set { _PlayerInsightSegments = value; } }
public string ClientAPI { get { return _ClientAPI; } set { _ClientAPI = value; } }
public List<ClientInfo> ClientInfo { get { return _ClientInfo; } set { _ClientInfo = value; } }
public void Serialize(MPB.Writer writer, object sizeCacheId) {
	if(GameId != null) {
	writer.WriteTag(1, WireType.LengthDelimited);
	writer.WriteString(GameId);
}
	if(UsernameOrEmail != null) {
	writer.WriteTag(2, WireType.LengthDelimited);
	writer.WriteString(UsernameOrEmail);
}
	if(Password != null) {
	writer.WriteTag(3, WireType.LengthDelimited);
	writer.WriteString(Password);
}
	// Each non-null string becomes its own field-4 entry and null entries are skipped. For
	// example, ["a", null, "b"] writes two entries and reads back as ["a", "b"]. A null or empty
	// list writes nothing and reads back as null, not as an empty list.
	if(PlayerInsightSegments != null && PlayerInsightSegments.Count > 0) {
	foreach(var e in PlayerInsightSegments) {
	if(e != null) {
	writer.WriteTag(4, WireType.LengthDelimited);
	writer.WriteString(e);
}
}
}
	if(ClientAPI != null) {
	writer.WriteTag(5, WireType.LengthDelimited);
	writer.WriteString(ClientAPI);
}
	if(ClientInfo != null && ClientInfo.Count > 0) {
	// Each entry is a nested message, written with the shared token so it takes part in the same
	// size-cache pass as this message.
	foreach(var e in ClientInfo) {
	if(e != null) {
	writer.WriteTag(6, WireType.LengthDelimited);
	writer.WriteMessage(e, sizeCacheId);
}
}
}
}
public void Deserialize(MPB.Reader reader) {
	int fieldIndex;
	WireType wireType;
	while(reader.ReadHeader(out fieldIndex, out wireType)) switch(fieldIndex) {
	case 1:
	if(wireType == WireType.LengthDelimited) {
	GameId = reader.ReadString();
} else throw new ProtocolBuffer.ProtocolBufferException(1, "GameId");
	break;
	case 2:
	if(wireType == WireType.LengthDelimited) {
	UsernameOrEmail = reader.ReadString();
} else throw new ProtocolBuffer.ProtocolBufferException(2, "UsernameOrEmail");
	break;
	case 3:
	if(wireType == WireType.LengthDelimited) {
	Password = reader.ReadString();
} else throw new ProtocolBuffer.ProtocolBufferException(3, "Password");
	break;
	case 4:
	if(wireType == WireType.LengthDelimited) {
	// The list is created on the first element and never cleared, so deserializing into an
	// instance that already holds segments appends to them.
	if(PlayerInsightSegments == null) PlayerInsightSegments = new List<string>();
	PlayerInsightSegments.Add(reader.ReadString());
} else throw new ProtocolBuffer.ProtocolBufferException(4, "PlayerInsightSegments");
	break;
	case 5:
	if(wireType == WireType.LengthDelimited) {
	ClientAPI = reader.ReadString();
} else throw new ProtocolBuffer.ProtocolBufferException(5, "ClientAPI");
	break;
	case 6:
	if(wireType == WireType.LengthDelimited) {
	if(ClientInfo == null) ClientInfo = new List<ClientInfo>();
	// A new ClientInfo entry is filled by ReadMessage and appended. Here ClientInfo names both the
	// list property and the alias type.
	ClientInfo.Add(reader.ReadMessage(new ClientInfo()));
} else throw new ProtocolBuffer.ProtocolBufferException(6, "ClientInfo");
	break;
	default:
reader.Skip(fieldIndex, wireType); break;
}
}
public int CalculateSize(object sizeCacheId) {
	if(cachedSizeId == sizeCacheId) {
		return cachedSize;
	} else {
	int sizeOfThis=0;
	if(GameId != null) {
	sizeOfThis += Serializer.GetTagSize(1) + Serializer.GetStringSize(GameId);
}
	if(UsernameOrEmail != null) {
	sizeOfThis += Serializer.GetTagSize(2) + Serializer.GetStringSize(UsernameOrEmail);
}
	if(Password != null) {
	sizeOfThis += Serializer.GetTagSize(3) + Serializer.GetStringSize(Password);
}
	// The same per-element rules as in Serialize apply here: null entries add nothing, and a null
	// or empty list adds zero.
	if(PlayerInsightSegments != null && PlayerInsightSegments.Count > 0) {
	foreach(var e in PlayerInsightSegments) {
	if(e != null) {
	sizeOfThis += Serializer.GetTagSize(4) + Serializer.GetStringSize(e);
}
}
}
	if(ClientAPI != null) {
	sizeOfThis += Serializer.GetTagSize(5) + Serializer.GetStringSize(ClientAPI);
}
	if(ClientInfo != null && ClientInfo.Count > 0) {
	foreach(var e in ClientInfo) {
	if(e != null) {
	// The same token is passed to the nested size calculation, so each entry's size is cached
	// alongside this message's.
	sizeOfThis += Serializer.GetTagSize(6) + Serializer.GetMessageSize(e, sizeCacheId);
}
}
}
	cachedSizeId = sizeCacheId;
	cachedSize = sizeOfThis;
	return sizeOfThis;
	}
}
object cachedSizeId = null;
int cachedSize = 0;
}
/// <summary>
/// Login response, holding strings, a flag in field 3 and a nested PlayerInsightState in field 6.
/// </summary>
public class PlayerLoginOutput : Message {
string _Token;
string _UserId;
bool _ShowBranding = false;
string _GameFSRedirectMap;
string _PartnerId;
PlayerInsightState _PlayerInsightState;
public string Token { get { return _Token; } set { _Token = value; } }
public string UserId { get { return _UserId; } set { _UserId = value; } }
public bool ShowBranding { get { return _ShowBranding; } set { _ShowBranding = value; } }
public string GameFSRedirectMap { get { return _GameFSRedirectMap; } set { _GameFSRedirectMap = value; } }
public string PartnerId { get { return _PartnerId; } set { _PartnerId = value; } }
public PlayerInsightState PlayerInsightState { get { return _PlayerInsightState; } set { _PlayerInsightState = value; } }
public void Serialize(MPB.Writer writer, object sizeCacheId) {
	if(Token != null) {
	writer.WriteTag(1, WireType.LengthDelimited);
	writer.WriteString(Token);
}
	if(UserId != null) {
	writer.WriteTag(2, WireType.LengthDelimited);
	writer.WriteString(UserId);
}
	// Only true is written. False is the default, so leaving it out reads back the same value.
	if(ShowBranding) {
	writer.WriteTag(3, WireType.Varint);
	writer.WriteBool(ShowBranding);
}
	if(GameFSRedirectMap != null) {
	writer.WriteTag(4, WireType.LengthDelimited);
	writer.WriteString(GameFSRedirectMap);
}
	if(PartnerId != null) {
	writer.WriteTag(5, WireType.LengthDelimited);
	writer.WriteString(PartnerId);
}
	if(PlayerInsightState != null) {
	writer.WriteTag(6, WireType.LengthDelimited);
	writer.WriteMessage(PlayerInsightState, sizeCacheId);
}
}
public void Deserialize(MPB.Reader reader) {
	int fieldIndex;
	WireType wireType;
	while(reader.ReadHeader(out fieldIndex, out wireType)) switch(fieldIndex) {
	case 1:
	if(wireType == WireType.LengthDelimited) {
	Token = reader.ReadString();
} else throw new ProtocolBuffer.ProtocolBufferException(1, "Token");
	break;
	case 2:
	if(wireType == WireType.LengthDelimited) {
	UserId = reader.ReadString();
} else throw new ProtocolBuffer.ProtocolBufferException(2, "UserId");
	break;
	case 3:
	if(wireType == WireType.Varint) {
	ShowBranding = reader.ReadBool();
} else throw new ProtocolBuffer.ProtocolBufferException(3, "ShowBranding");
	break;
	case 4:
	if(wireType == WireType.LengthDelimited) {
	GameFSRedirectMap = reader.ReadString();
} else throw new ProtocolBuffer.ProtocolBufferException(4, "GameFSRedirectMap");
	break;
	case 5:
	if(wireType == WireType.LengthDelimited) {
	PartnerId = reader.ReadString();
} else throw new ProtocolBuffer.ProtocolBufferException(5, "PartnerId");
	break;
	case 6:
	if(wireType == WireType.LengthDelimited) {
	// A second field 6 replaces the earlier state instead of merging with it.
	PlayerInsightState = reader.ReadMessage(new PlayerInsightState());
} else throw new ProtocolBuffer.ProtocolBufferException(6, "PlayerInsightState");
	break;
	default:
reader.Skip(fieldIndex, wireType); break;
}
}
public int CalculateSize(object sizeCacheId) {
	if(cachedSizeId == sizeCacheId) {
		return cachedSize;
	} else {
	int sizeOfThis=0;
	if(Token != null) {
	sizeOfThis += Serializer.GetTagSize(1) + Serializer.GetStringSize(Token);
}
	if(UserId != null) {
	sizeOfThis += Serializer.GetTagSize(2) + Serializer.GetStringSize(UserId);
}
	if(ShowBranding) {
	sizeOfThis += Serializer.GetTagSize(3) + Serializer.GetBoolSize(ShowBranding);
}
	if(GameFSRedirectMap != null) {
	sizeOfThis += Serializer.GetTagSize(4) + Serializer.GetStringSize(GameFSRedirectMap);
}
	if(PartnerId != null) {
	sizeOfThis += Serializer.GetTagSize(5) + Serializer.GetStringSize(PartnerId);
}
	if(PlayerInsightState != null) {
	sizeOfThis += Serializer.GetTagSize(6) + Serializer.GetMessageSize(PlayerInsightState, sizeCacheId);
}
	cachedSizeId = sizeCacheId;
	cachedSize = sizeOfThis;
	return sizeOfThis;
	}
}
object cachedSizeId = null;
int cachedSize = 0;
}
/// <summary>
/// Generic login caller. Subclasses supply Convert, which turns PlayerLoginOutput into the result
/// type returned by Call and passed to the asynchronous callback.
/// </summary>
public abstract class PlayerLoginCaller <ReturnType> {
	public MessageBase Channel;
	Callback<ReturnType> onSuccess;
	public string GameId;
	public string UsernameOrEmail;
	public string Password;
	public List<string> PlayerInsightSegments;
	public string ClientAPI;
	/// <summary>
	/// Kept as a dictionary for callers. It is turned into the ClientInfo entry list by
	/// Utils.Convert each time a request is built.
	/// </summary>
	public Dictionary<string,string> ClientInfo;
	public abstract ReturnType Convert(PlayerLoginOutput output);
	public ReturnType Call() {
	// The output returned by Channel.Call goes straight through Convert before it is returned.
	return Convert(Channel.Call<PlayerLoginInput, PlayerLoginOutput, PlayerIOError>(400, new PlayerLoginInput { GameId = GameId, UsernameOrEmail = UsernameOrEmail, Password = Password, PlayerInsightSegments = PlayerInsightSegments, ClientAPI = ClientAPI, ClientInfo = Utils.Convert(ClientInfo) }));
}
	bool inUse = false;
	public void CallAsync(Callback<ReturnType> onSuccess, Callback<PlayerIOError> onError) {
	if(!inUse) {
	inUse = true;
	this.onSuccess = onSuccess;
	Channel.Call<PlayerLoginInput, PlayerLoginOutput, PlayerIOError>(400, new PlayerLoginInput { GameId = GameId, UsernameOrEmail = UsernameOrEmail, Password = Password, PlayerInsightSegments = PlayerInsightSegments, ClientAPI = ClientAPI, ClientInfo = Utils.Convert(ClientInfo) }, success, onError);
	} else {
	throw new System.Exception("Caller already in use");
	}
}
	/// <summary>
	/// Convert runs before the null check, so it runs even when no success callback was given. An
	/// exception from Convert escapes before the callback is reached.
	/// </summary>
	void success(PlayerLoginOutput output) {
	ReturnType result = Convert(output);
	if(onSuccess != null) {
	onSuccess(result);
}
}
}
public partial class RegisterArgs : Message {
string _GameId;
string _Username;
string _Password;
string _Email;
string _CaptchaKey;
string _CaptchaValue;
List<ClientInfo> _ExtraData;
string _PartnerId;
List<string> _PlayerInsightSegments;
string _ClientAPI;
List<ClientInfo> _ClientInfo;
public string GameId { get { return _GameId; } set { _GameId = value; } }
public string Username { get { return _Username; } set { _Username = value; } }
public string Password { get { return _Password; } set { _Password = value; } }
public string Email { get { return _Email; } set { _Email = value; } }
public string CaptchaKey { get { return _CaptchaKey; } set { _CaptchaKey = value; } }
public string CaptchaValue { get { return _CaptchaValue; } set { _CaptchaValue = value; } }
public List<ClientInfo> ExtraData { get { return _ExtraData; } set { _ExtraData = value; } }
public string PartnerId { get { return _PartnerId; } set { _PartnerId = value; } }
public List<string> PlayerInsightSegments { get { return _PlayerInsightSegments; } set { _PlayerInsightSegments = value; } }
public string ClientAPI { get { return _ClientAPI; } set { _ClientAPI = value; } }
public List<ClientInfo> ClientInfo { get { return _ClientInfo; } set { _ClientInfo = value; } }
/// <summary>
/// Fields are written in the order shown, not by field number, so ExtraData's tag 5 follows tags 6
/// and 7. A reader that dispatches on field number, as the Deserialize methods here do, accepts
/// either order.
/// </summary>
public void Serialize(MPB.Writer writer, object sizeCacheId) {
	if(GameId != null) {
	writer.WriteTag(1, WireType.LengthDelimited);
	writer.WriteString(GameId);
}
	if(Username != null) {
	writer.WriteTag(2, WireType.LengthDelimited);
	writer.WriteString(Username);
}
	if(Password != null) {
	writer.WriteTag(3, WireType.LengthDelimited);
	writer.WriteString(Password);
}
	if(Email != null) {
	writer.WriteTag(4, WireType.LengthDelimited);
	writer.WriteString(Email);
}
	if(CaptchaKey != null) {
	writer.WriteTag(6, WireType.LengthDelimited);
	writer.WriteString(CaptchaKey);
}
	if(CaptchaValue != null) {
	writer.WriteTag(7, WireType.LengthDelimited);
	writer.WriteString(CaptchaValue);
}
	// ExtraData and ClientInfo are both repeated lists of the same key-value type, told apart only
	// by tag 5 versus tag 11.
	if(ExtraData != null && ExtraData.Count > 0) {
	foreach(var e in ExtraData) {
	if(e != null) {
	writer.WriteTag(5, WireType.LengthDelimited);
	writer.WriteMessage(e, sizeCacheId);
}
}
}
	if(PartnerId != null) {
	writer.WriteTag(8, WireType.LengthDelimited);
	writer.WriteString(PartnerId);
}
	if(PlayerInsightSegments != null && PlayerInsightSegments.Count > 0) {
	foreach(var e in PlayerInsightSegments) {
	if(e != null) {
	writer.WriteTag(9, WireType.LengthDelimited);
	writer.WriteString(e);
}
}
}
	if(ClientAPI != null) {
	writer.WriteTag(10, WireType.LengthDelimited);
	writer.WriteString(ClientAPI);
}
	// Null entries are skipped. A null or empty list writes no field 11 at all.
	if(ClientInfo != null && ClientInfo.Count > 0) {
	foreach(var e in ClientInfo) {
	if(e != null) {
	writer.WriteTag(11, WireType.LengthDelimited);
	writer.WriteMessage(e, sizeCacheId);
}
}
}
}
}
}
}
