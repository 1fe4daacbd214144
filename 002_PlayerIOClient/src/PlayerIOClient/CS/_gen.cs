/*
 * Defines the wire messages and call wrappers for account registration, password recovery and
 * token connect requests sent over a PlayerIOChannel. Each message class writes its set fields as
 * tagged entries through a Writer. It rebuilds itself from a Reader by switching on field numbers
 * and skipping unknown ones, and reports its encoded size through CalculateSize, which caches the
 * result per size-cache key. RegisterCall and RecoverPasswordCall keep the caller's inputs in
 * public fields and copy them into a fresh args message on every call. They then hand that message
 * to Channel.Call with a fixed call id, either blocking for the output or passing callbacks.
 * RegisterCall turns the RegisterOutput into its result type through an abstract Convert that
 * subclasses supply.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient.Internal.MPB;
using static PlayerIOClient.Internal.MPB.MPWireType;
using static PlayerIOClient.Internal.MPB.MessageSize;

namespace PlayerIOClient
{
    namespace Internal
    {
        using KeyValuePairMessage = PlayerIOChannel.KeyValuePair;
        using PlayerInsightStateMessage = PlayerIOChannel.PlayerInsightState;
        using Message = MPB.IMessage;
        using MessageStream = MPB.Writer;
        using MPReader = MPB.Reader;
        using MPExceptions = MPB.ProtocolErrors;
        public abstract partial class PlayerIOChannel
        {
            public partial class RegisterArgs : Message
            {
                /// <summary>
                /// Fills the properties one tagged field at a time, in whatever order the fields
                /// arrive. A single-valued field that appears twice keeps the last value read.
                /// Every known field must carry the LengthDelimited wire type; any other type
                /// throws RequiredFieldException with the field number and property name. When that
                /// happens, properties decoded before the bad field stay set.
                /// </summary>
                public void Deserialize(MPReader reader)
                {
                    int field;
                    MPWireType type;
                    // ReadHeader yields the next field number and wire type and returns false at
                    // the end of input, which ends the loop; empty input leaves every property
                    // untouched.
                    while (reader.ReadHeader(out field, out type))
                        switch (field)
                        {
                            case 1:
                                if (type == LengthDelimited)
                                    GameId = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(1, "GameId");
                                break;
                            case 2:
                                if (type == LengthDelimited)
                                    Username = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(2, "Username");
                                break;
                            case 3:
                                if (type == LengthDelimited)
                                    Password = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(3, "Password");
                                break;
                            case 4:
                                if (type == LengthDelimited)
                                    Email = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(4, "Email");
                                break;
                            case 6:
                                if (type == LengthDelimited)
                                    CaptchaKey = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(6, "CaptchaKey");
                                break;
                            case 7:
                                if (type == LengthDelimited)
                                    CaptchaValue = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(7, "CaptchaValue");
                                break;
                            // ExtraData is repeated: each field-5 entry is decoded by ReadMessage
                            // into a new KeyValuePair and appended, so duplicate keys are all
                            // kept. The list is created only when the first entry appears, so a
                            // message without field 5 leaves a new object's ExtraData null. An
                            // object that already has a list gets entries appended to it rather
                            // than replaced.
                            case 5:
                                if (type == LengthDelimited)
                                {
                                    if (ExtraData == null)
                                        ExtraData = new List<KeyValuePairMessage>();
                                    ExtraData.Add(reader.ReadMessage(new KeyValuePairMessage()));
                                }
                                else
                                    throw new MPExceptions.RequiredFieldException(5, "ExtraData");
                                break;
                            case 8:
                                if (type == LengthDelimited)
                                    PartnerId = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(8, "PartnerId");
                                break;
                            // Repeated strings: each field-9 entry adds one segment, with the list
                            // created lazily as for ExtraData.
                            case 9:
                                if (type == LengthDelimited)
                                {
                                    if (PlayerInsightSegments == null)
                                        PlayerInsightSegments = new List<string>();
                                    PlayerInsightSegments.Add(reader.ReadString());
                                }
                                else
                                    throw new MPExceptions.RequiredFieldException(9, "PlayerInsightSegments");
                                break;
                            case 10:
                                if (type == LengthDelimited)
                                    ClientAPI = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(10, "ClientAPI");
                                break;
                            // Same pattern as ExtraData under field 11: one KeyValuePair message
                            // per entry, appended to a lazily created list.
                            case 11:
                                if (type == LengthDelimited)
                                {
                                    if (ClientInfo == null)
                                        ClientInfo = new List<KeyValuePairMessage>();
                                    ClientInfo.Add(reader.ReadMessage(new KeyValuePairMessage()));
                                }
                                else
                                    throw new MPExceptions.RequiredFieldException(11, "ClientInfo");
                                break;
                            // Unknown field numbers are skipped according to their wire type
                            // instead of failing, so input carrying extra fields still decodes.
                            default:
                                reader.Skip(field, type);
                                break;
                        }
                }

                /// <summary>
                /// Sums tag size plus value size for each non-null string, and one tag plus nested
                /// message size for each non-null list element. The result is stored against
                /// sizeCacheId. A later call with the same key object returns the stored number
                /// even if properties changed in between, so changes are only counted when a
                /// different key is passed.
                /// </summary>
                public int CalculateSize(object sizeCacheId)
                {
                    // object == compares references, so only the very same key instance hits the
                    // cache; an equal-looking but separate object recomputes.
                    if (cachedSizeId == sizeCacheId)
                        return cachedSize;
                    // With every property null or empty, no term is added and the size is 0.
                    int size = 0;
                    // Only null is skipped: an empty string is non-null, so its tag and string
                    // size are still counted.
                    if (GameId != null)
                        size += GetTagSize(1) + GetStringSize(GameId);
                    if (Username != null)
                        size += GetTagSize(2) + GetStringSize(Username);
                    if (Password != null)
                        size += GetTagSize(3) + GetStringSize(Password);
                    if (Email != null)
                        size += GetTagSize(4) + GetStringSize(Email);
                    if (CaptchaKey != null)
                        size += GetTagSize(6) + GetStringSize(CaptchaKey);
                    if (CaptchaValue != null)
                        size += GetTagSize(7) + GetStringSize(CaptchaValue);
                    // Example: with only GameId set and ExtraData holding two pairs plus one null,
                    // the total is GetTagSize(1)+GetStringSize(GameId) plus twice
                    // GetTagSize(5)+GetMessageSize(pair). The null element adds nothing. An empty
                    // list adds nothing either, just like a null list.
                    if (ExtraData != null && ExtraData.Count > 0)
                        foreach (KeyValuePairMessage pair in ExtraData)
                            if (pair != null)
                                size += GetTagSize(5) + GetMessageSize(pair, sizeCacheId);
                    if (PartnerId != null)
                        size += GetTagSize(8) + GetStringSize(PartnerId);
                    if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0)
                        foreach (string segment in PlayerInsightSegments)
                            if (segment != null)
                                size += GetTagSize(9) + GetStringSize(segment);
                    if (ClientAPI != null)
                        size += GetTagSize(10) + GetStringSize(ClientAPI);
                    if (ClientInfo != null && ClientInfo.Count > 0)
                        foreach (KeyValuePairMessage pair in ClientInfo)
                            if (pair != null)
                                size += GetTagSize(11) + GetMessageSize(pair, sizeCacheId);
                    // Key and size are stored together only after the whole sum completes, so an
                    // exception midway leaves the earlier cache entry as it was.
                    cachedSizeId = sizeCacheId;
                    cachedSize = size;
                    return size;
                }

                /// <summary>
                /// Starts as null with a cached size of 0, so a first call that passes a null
                /// sizeCacheId matches this state and returns 0 without summing any field.
                /// </summary>
                object cachedSizeId = null;
                int cachedSize = 0;
            }

            /// <summary>
            /// Registration reply holding a token, user id, branding flag, redirect map string,
            /// partner id and a nested player insight state. Serialize, Deserialize and
            /// CalculateSize all use field numbers 1 to 6 with the same wire types.
            /// </summary>
            public class RegisterOutput : Message
            {
                string token;
                string userId;
                bool showBranding;
                string gameFSRedirectMap;
                string partnerId;
                PlayerInsightStateMessage playerInsightState;

                public string Token { get { return token; } set { token = value; } }
                public string UserId { get { return userId; } set { userId = value; } }
                public bool ShowBranding { get { return showBranding; } set { showBranding = value; } }
                public string GameFSRedirectMap { get { return gameFSRedirectMap; } set { gameFSRedirectMap = value; } }
                public string PartnerId { get { return partnerId; } set { partnerId = value; } }
                public PlayerInsightStateMessage PlayerInsightState { get { return playerInsightState; } set { playerInsightState = value; } }

                /// <summary>
                /// Writes each set field as a tag followed by its value, in field-number order.
                /// Null strings and a null PlayerInsightState are left out entirely. The nested
                /// message write receives the same sizeCacheId that CalculateSize was given.
                /// </summary>
                public void Serialize(MessageStream writer, object sizeCacheId)
                {
                    // An empty token is still written; only null is omitted.
                    if (Token != null)
                    {
                        writer.WriteTag(1, LengthDelimited);
                        writer.WriteString(Token);
                    }
                    if (UserId != null)
                    {
                        writer.WriteTag(2, LengthDelimited);
                        writer.WriteString(UserId);
                    }
                    // false is the default and is not written; Deserialize leaves ShowBranding
                    // false when field 3 is absent, so the value survives a round trip.
                    if (ShowBranding != false)
                    {
                        writer.WriteTag(3, Varint);
                        writer.WriteBool(ShowBranding);
                    }
                    if (GameFSRedirectMap != null)
                    {
                        writer.WriteTag(4, LengthDelimited);
                        writer.WriteString(GameFSRedirectMap);
                    }
                    if (PartnerId != null)
                    {
                        writer.WriteTag(5, LengthDelimited);
                        writer.WriteString(PartnerId);
                    }
                    if (PlayerInsightState != null)
                    {
                        writer.WriteTag(6, LengthDelimited);
                        writer.WriteMessage(PlayerInsightState, sizeCacheId);
                    }
                }

                /// <summary>
                /// Mirrors Serialize: field 3 must be Varint and every other known field
                /// LengthDelimited, otherwise RequiredFieldException is thrown. A second field 6
                /// decodes into a new PlayerInsightState and replaces the earlier one rather than
                /// merging with it.
                /// </summary>
                public void Deserialize(MPReader reader)
                {
                    int field;
                    MPWireType type;
                    while (reader.ReadHeader(out field, out type))
                        switch (field)
                        {
                            case 1:
                                if (type == LengthDelimited)
                                    Token = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(1, "Token");
                                break;
                            case 2:
                                if (type == LengthDelimited)
                                    UserId = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(2, "UserId");
                                break;
                            case 3:
                                if (type == Varint)
                                    ShowBranding = reader.ReadBool();
                                else
                                    throw new MPExceptions.RequiredFieldException(3, "ShowBranding");
                                break;
                            case 4:
                                if (type == LengthDelimited)
                                    GameFSRedirectMap = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(4, "GameFSRedirectMap");
                                break;
                            case 5:
                                if (type == LengthDelimited)
                                    PartnerId = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(5, "PartnerId");
                                break;
                            case 6:
                                if (type == LengthDelimited)
                                    PlayerInsightState = reader.ReadMessage(new PlayerInsightStateMessage());
                                else
                                    throw new MPExceptions.RequiredFieldException(6, "PlayerInsightState");
                                break;
                            default:
                                reader.Skip(field, type);
                                break;
                        }
                }

                /// <summary>
                /// Counts exactly the fields Serialize writes, under the same null and false
                /// conditions, so the computed size matches the bytes produced. A change to one
                /// method's conditions has to be made in the other too.
                /// </summary>
                public int CalculateSize(object sizeCacheId)
                {
                    if (cachedSizeId == sizeCacheId)
                        return cachedSize;
                    int size = 0;
                    if (Token != null)
                        size += GetTagSize(1) + GetStringSize(Token);
                    if (UserId != null)
                        size += GetTagSize(2) + GetStringSize(UserId);
                    // A true ShowBranding adds GetTagSize(3)+GetBoolSize(true); false adds
                    // nothing, matching the skipped write.
                    if (ShowBranding != false)
                        size += GetTagSize(3) + GetBoolSize(ShowBranding);
                    if (GameFSRedirectMap != null)
                        size += GetTagSize(4) + GetStringSize(GameFSRedirectMap);
                    if (PartnerId != null)
                        size += GetTagSize(5) + GetStringSize(PartnerId);
                    if (PlayerInsightState != null)
                        size += GetTagSize(6) + GetMessageSize(PlayerInsightState, sizeCacheId);
                    cachedSizeId = sizeCacheId;
                    cachedSize = size;
                    return size;
                }

                object cachedSizeId = null;
                int cachedSize = 0;
            }

            /// <summary>
            /// Registration error reply: a numeric code, a general message and one message each for
            /// username, password, email and captcha problems, numbered 1 to 6.
            /// </summary>
            public class RegistrationErrorOutput : Message
            {
                int errorCode;
                string message;
                string usernameError;
                string passwordError;
                string emailError;
                string captchaError;

                public int ErrorCode { get { return errorCode; } set { errorCode = value; } }
                public string Message { get { return message; } set { message = value; } }
                public string UsernameError { get { return usernameError; } set { usernameError = value; } }
                public string PasswordError { get { return passwordError; } set { passwordError = value; } }
                public string EmailError { get { return emailError; } set { emailError = value; } }
                public string CaptchaError { get { return captchaError; } set { captchaError = value; } }

                public void Serialize(MessageStream writer, object sizeCacheId)
                {
                    // Zero counts as unset and is not written; after decoding, an absent field 1
                    // reads back as 0 on a new object, so 0 and missing cannot be told apart.
                    if (ErrorCode != 0)
                    {
                        writer.WriteTag(1, Varint);
                        writer.WriteInt32(ErrorCode);
                    }
                    if (Message != null)
                    {
                        writer.WriteTag(2, LengthDelimited);
                        writer.WriteString(Message);
                    }
                    if (UsernameError != null)
                    {
                        writer.WriteTag(3, LengthDelimited);
                        writer.WriteString(UsernameError);
                    }
                    if (PasswordError != null)
                    {
                        writer.WriteTag(4, LengthDelimited);
                        writer.WriteString(PasswordError);
                    }
                    if (EmailError != null)
                    {
                        writer.WriteTag(5, LengthDelimited);
                        writer.WriteString(EmailError);
                    }
                    if (CaptchaError != null)
                    {
                        writer.WriteTag(6, LengthDelimited);
                        writer.WriteString(CaptchaError);
                    }
                }

                /// <summary>
                /// Field 1 must be Varint and is read with ReadInt32; fields 2 to 6 must be
                /// LengthDelimited strings. A mismatched wire type on any of them throws
                /// RequiredFieldException.
                /// </summary>
                public void Deserialize(MPReader reader)
                {
                    int field;
                    MPWireType type;
                    while (reader.ReadHeader(out field, out type))
                        switch (field)
                        {
                            case 1:
                                if (type == Varint)
                                    ErrorCode = reader.ReadInt32();
                                else
                                    throw new MPExceptions.RequiredFieldException(1, "ErrorCode");
                                break;
                            case 2:
                                if (type == LengthDelimited)
                                    Message = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(2, "Message");
                                break;
                            case 3:
                                if (type == LengthDelimited)
                                    UsernameError = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(3, "UsernameError");
                                break;
                            case 4:
                                if (type == LengthDelimited)
                                    PasswordError = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(4, "PasswordError");
                                break;
                            case 5:
                                if (type == LengthDelimited)
                                    EmailError = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(5, "EmailError");
                                break;
                            case 6:
                                if (type == LengthDelimited)
                                    CaptchaError = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(6, "CaptchaError");
                                break;
                            default:
                                reader.Skip(field, type);
                                break;
                        }
                }

                /// <summary>
                /// Mirrors Serialize: ErrorCode counts only when non-zero, each string only when
                /// non-null, and the total is cached under sizeCacheId as in the other messages.
                /// </summary>
                public int CalculateSize(object sizeCacheId)
                {
                    if (cachedSizeId == sizeCacheId)
                        return cachedSize;
                    int size = 0;
                    if (ErrorCode != 0)
                        size += GetTagSize(1) + GetInt32Size(ErrorCode);
                    if (Message != null)
                        size += GetTagSize(2) + GetStringSize(Message);
                    if (UsernameError != null)
                        size += GetTagSize(3) + GetStringSize(UsernameError);
                    if (PasswordError != null)
                        size += GetTagSize(4) + GetStringSize(PasswordError);
                    if (EmailError != null)
                        size += GetTagSize(5) + GetStringSize(EmailError);
                    if (CaptchaError != null)
                        size += GetTagSize(6) + GetStringSize(CaptchaError);
                    cachedSizeId = sizeCacheId;
                    cachedSize = size;
                    return size;
                }

                object cachedSizeId = null;
                int cachedSize = 0;
            }

            /// <summary>
            /// Registration caller whose result type T is chosen by subclasses through Convert. The
            /// public fields are read at call time, so changing them between calls changes the next
            /// request. Both the blocking and the callback path send call id 403 and type errors as
            /// PlayerIORegistrationError.
            /// </summary>
            public abstract class RegisterCall<T>
            {
                public PlayerIOChannel Channel;
                /// <summary>
                /// Set by CallAsync and read later by success when the reply arrives.
                /// </summary>
                Callback<T> onSuccess;
                public string GameId;
                public string Username;
                public string Password;
                public string Email;
                public string CaptchaKey;
                public string CaptchaValue;
                /// <summary>
                /// Plain dictionaries here become KeyValuePair message lists through
                /// DictionaryConverter.Convert when the request is built; ClientInfo is handled the
                /// same way.
                /// </summary>
                public Dictionary<string, string> ExtraData;
                public string PartnerId;
                public List<string> PlayerInsightSegments;
                public string ClientAPI;
                public Dictionary<string, string> ClientInfo;

                public abstract T Convert(RegisterOutput output);

                /// <summary>
                /// Builds a new RegisterArgs from the current field values, sends it and returns
                /// Convert of the reply. If Channel.Call throws, Convert is never reached. This
                /// path does not check or set inUse.
                /// </summary>
                public T Call()
                {
                    var requestHolder = new RegisterArgs();
                    requestHolder.GameId = GameId;
                    requestHolder.Username = Username;
                    requestHolder.Password = Password;
                    requestHolder.Email = Email;
                    requestHolder.CaptchaKey = CaptchaKey;
                    requestHolder.CaptchaValue = CaptchaValue;
                    requestHolder.ExtraData = DictionaryConverter.Convert(ExtraData);
                    requestHolder.PartnerId = PartnerId;
                    // The list is assigned, not copied, so the args message and this field share
                    // one List instance.
                    requestHolder.PlayerInsightSegments = PlayerInsightSegments;
                    requestHolder.ClientAPI = ClientAPI;
                    requestHolder.ClientInfo = DictionaryConverter.Convert(ClientInfo);

                    // Both Call and CallAsync pass 403 and the same three type arguments; keep
                    // them identical so both paths send the same request.
                    var output = Channel.Call<RegisterArgs, RegisterOutput, PlayerIORegistrationError>(403, requestHolder);
                    return Convert(output);
                }

                /// <summary>
                /// Non-blocking path: stores onSuccess and builds the same RegisterArgs as Call. It
                /// passes success as the channel's result callback, while onError goes straight to
                /// the channel. inUse is set here and no code in this class clears it, so a second
                /// CallAsync on the same instance throws and each instance serves one asynchronous
                /// call.
                /// </summary>
                public void CallAsync(Callback<T> onSuccess, Callback<PlayerIORegistrationError> onError)
                {
                    if (inUse == false)
                    {
                        inUse = true;
                        this.onSuccess = onSuccess;
                        var requestHolder = new RegisterArgs();
                        requestHolder.GameId = GameId;
                        requestHolder.Username = Username;
                        requestHolder.Password = Password;
                        requestHolder.Email = Email;
                        requestHolder.CaptchaKey = CaptchaKey;
                        requestHolder.CaptchaValue = CaptchaValue;
                        requestHolder.ExtraData = DictionaryConverter.Convert(ExtraData);
                        requestHolder.PartnerId = PartnerId;
                        requestHolder.PlayerInsightSegments = PlayerInsightSegments;
                        requestHolder.ClientAPI = ClientAPI;
                        requestHolder.ClientInfo = DictionaryConverter.Convert(ClientInfo);

                        // success is wrapped as the RegisterOutput callback so the raw reply goes
                        // through Convert before reaching the user's onSuccess.
                        Channel.Call<RegisterArgs, RegisterOutput, PlayerIORegistrationError>(403, requestHolder, new Callback<RegisterOutput>(success), onError);
                    }
                    else
                        throw new Exception("Caller already in use");
                }

                /// <summary>
                /// Converts first and only then checks onSuccess, so Convert runs even when a null
                /// onSuccess was passed to CallAsync.
                /// </summary>
                void success(RegisterOutput output)
                {
                    T returnType = Convert(output);
                    if (onSuccess != null)
                        onSuccess(returnType);
                }

                /// <summary>
                /// Guards only CallAsync; blocking Call ignores it and can run on an instance at
                /// any time.
                /// </summary>
                bool inUse = false;
            }

            /// <summary>
            /// Password recovery request: a game id in field 1 and a single string in field 2 that
            /// carries either the username or the email.
            /// </summary>
            public class RecoverPasswordArgs : Message
            {
                string gameId;
                string usernameOrEmail;

                public string GameId { get { return gameId; } set { gameId = value; } }
                public string UsernameOrEmail { get { return usernameOrEmail; } set { usernameOrEmail = value; } }

                /// <summary>
                /// Writes field 1 then field 2, skipping whichever is null; an instance with both
                /// null produces no bytes.
                /// </summary>
                public void Serialize(MessageStream writer, object sizeCacheId)
                {
                    if (GameId != null)
                    {
                        writer.WriteTag(1, LengthDelimited);
                        writer.WriteString(GameId);
                    }
                    if (UsernameOrEmail != null)
                    {
                        writer.WriteTag(2, LengthDelimited);
                        writer.WriteString(UsernameOrEmail);
                    }
                }

                /// <summary>
                /// Both fields must be LengthDelimited or RequiredFieldException is thrown; unknown
                /// fields are skipped.
                /// </summary>
                public void Deserialize(MPReader reader)
                {
                    int field;
                    MPWireType type;
                    while (reader.ReadHeader(out field, out type))
                        switch (field)
                        {
                            case 1:
                                if (type == LengthDelimited)
                                    GameId = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(1, "GameId");
                                break;
                            case 2:
                                if (type == LengthDelimited)
                                    UsernameOrEmail = reader.ReadString();
                                else
                                    throw new MPExceptions.RequiredFieldException(2, "UsernameOrEmail");
                                break;
                            default:
                                reader.Skip(field, type);
                                break;
                        }
                }

                /// <summary>
                /// Example: with only UsernameOrEmail set, the size is
                /// GetTagSize(2)+GetStringSize(UsernameOrEmail); with both null it is 0.
                /// </summary>
                public int CalculateSize(object sizeCacheId)
                {
                    if (cachedSizeId == sizeCacheId)
                        return cachedSize;
                    int size = 0;
                    if (GameId != null)
                        size += GetTagSize(1) + GetStringSize(GameId);
                    if (UsernameOrEmail != null)
                        size += GetTagSize(2) + GetStringSize(UsernameOrEmail);
                    cachedSizeId = sizeCacheId;
                    cachedSize = size;
                    return size;
                }

                object cachedSizeId = null;
                int cachedSize = 0;
            }

            /// <summary>
            /// Reply with no fields. Serialize writes nothing and Deserialize reads and skips every
            /// entry until the input ends. CalculateSize always yields 0 but still stores the key
            /// like the other messages.
            /// </summary>
            public class RecoverPasswordOutput : Message
            {
                public void Serialize(MessageStream writer, object sizeCacheId)
                {
                }

                public void Deserialize(MPReader reader)
                {
                    int field;
                    MPWireType type;
                    while (reader.ReadHeader(out field, out type))
                        reader.Skip(field, type);
                }

                public int CalculateSize(object sizeCacheId)
                {
                    if (cachedSizeId == sizeCacheId)
                        return cachedSize;
                    int size = 0;
                    cachedSizeId = sizeCacheId;
                    cachedSize = size;
                    return size;
                }

                object cachedSizeId = null;
                int cachedSize = 0;
            }

            /// <summary>
            /// Password recovery caller that sends RecoverPasswordArgs with call id 406 and types
            /// errors as PlayerIOError. The reply carries no data, so both paths only report
            /// completion.
            /// </summary>
            public class RecoverPasswordCall
            {
                public PlayerIOChannel Channel;
                Callback onSuccess;
                public string GameId;
                public string UsernameOrEmail;

                /// <summary>
                /// The decoded RecoverPasswordOutput is discarded; if Channel.Call throws, the
                /// exception reaches the caller.
                /// </summary>
                public void Call()
                {
                    var requestHolder = new RecoverPasswordArgs();
                    requestHolder.GameId = GameId;
                    requestHolder.UsernameOrEmail = UsernameOrEmail;
                    Channel.Call<RecoverPasswordArgs, RecoverPasswordOutput, PlayerIOError>(406, requestHolder);
                }

                /// <summary>
                /// Same single-use pattern as RegisterCall.CallAsync: inUse is set and never
                /// cleared here, so a second call on one instance throws.
                /// </summary>
                public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError)
                {
                    if (inUse == false)
                    {
                        inUse = true;
                        this.onSuccess = onSuccess;
                        var requestHolder = new RecoverPasswordArgs();
                        requestHolder.GameId = GameId;
                        requestHolder.UsernameOrEmail = UsernameOrEmail;
                        // Call id 406 and the type arguments match the blocking path.
                        Channel.Call<RecoverPasswordArgs, RecoverPasswordOutput, PlayerIOError>(406, requestHolder, new Callback<RecoverPasswordOutput>(success), onError);
                    }
                    else
                        throw new Exception("Caller already in use");
                }

                /// <summary>
                /// Ignores the empty output and invokes onSuccess only when one was supplied.
                /// </summary>
                void success(RecoverPasswordOutput output)
                {
                    if (onSuccess != null)
                        onSuccess();
                }

                bool inUse = false;
            }

            public partial class TokenConnectArgs : Message
            {
                /// <summary>
                /// Token connect request data held in plain fields behind get/set properties: game
                /// id, token, partner id, insight segments, client API string and client info
                /// pairs.
                /// </summary>
                string gameId;
                string token;
                string partnerId;
                /// <summary>
                /// List properties store and return the same instance they were given, with no
                /// copy; assigning null leaves the property null.
                /// </summary>
                List<string> playerInsightSegments;
                string clientAPI;
                List<KeyValuePairMessage> clientInfo;

                public string GameId { get { return gameId; } set { gameId = value; } }
                public string Token { get { return token; } set { token = value; } }
                public string PartnerId { get { return partnerId; } set { partnerId = value; } }
                public List<string> PlayerInsightSegments { get { return playerInsightSegments; } set { playerInsightSegments = value; } }
                public string ClientAPI { get { return clientAPI; } set { clientAPI = value; } }
                public List<KeyValuePairMessage> ClientInfo { get { return clientInfo; } set { clientInfo = value; } }
            }
        }
    }
}
