/*
 * Defines the request and response messages for several channel calls, plus the caller classes
 * that send them. Each message writes its set fields as a tag followed by a value, in ascending
 * field number. It reads them back by looping over headers, skipping unknown field numbers and
 * throwing on a wrong wire type. It also reports its encoded size through a cache keyed by a token
 * object. Each caller builds an input message and passes it, with a fixed call identifier, to
 * Channel.Call. It then hands the output to the subclass's Convert, either directly or through a
 * success callback.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal {
    using EmptyOutput = PlayerIOChannel.CreateUserOutput;
    using Messages = PlayerIOChannel;
    using MessageWriter = MPB.Writer;
    using MessageReader = MPB.Reader;
    using InvalidProtocolBufferException = MPB.ProtocolErrors;

public abstract partial class PlayerIOChannel {

    /// <summary>
    /// Message with no fields. Serialize writes nothing, Deserialize consumes and discards every
    /// field it meets, and the size is always 0. StringOutputCaller sends it as its request.
    /// </summary>
    public class EmptyCall : IMessage {
        public void Serialize(MessageWriter writer, object sizeCacheId) {
        }

        public void Deserialize(MessageReader reader) {
            int fieldNumber;
            WireType wireType;
            // Every header is skipped, so input carrying any fields is accepted and ignored; the
            // loop ends only when ReadHeader returns false.
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                reader.Skip(fieldNumber, wireType);
            }
        }

        /// <summary>
        /// Holds the token of the last size pass and the size it produced; they start as null and
        /// 0.
        /// </summary>
        object cachedSizeId;
        int cachedSize;
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId) {
                return cachedSize;
            }

            int size = 0;
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }
    }

    /// <summary>
    /// A single optional string at field 1, returned by StringOutputCaller; a null Value writes
    /// nothing and reads back as null.
    /// </summary>
    public class StringParameter : IMessage {
        public string Value { get; set; }

        public void Serialize(MessageWriter writer, object sizeCacheId) {
            if (Value != null) {
                writer.WriteTag(1, WireType.LengthDelimited);
                writer.WriteString(Value);
            }
        }

        public void Deserialize(MessageReader reader) {
            int fieldNumber;
            WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        // Field 1 must arrive length-delimited; any other wire type aborts the
                        // whole read, while unknown field numbers fall through to Skip. If field 1
                        // appears twice, the last value wins.
                        if (wireType == WireType.LengthDelimited) {
                            Value = reader.ReadString();
                        }
                        else {
                            throw new InvalidProtocolBufferException.WrongWireType(1, "Message");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                }
            }
        }

        object cachedSizeId;
        int cachedSize;
        public int CalculateSize(object sizeCacheId) {
            // The token is compared by reference: a second call with the same token returns the
            // stored size without looking at the fields. Fields therefore must not change between
            // a size pass and the write that shares its token.
            if (cachedSizeId == sizeCacheId) {
                return cachedSize;
            }

            int size = 0;
            // This condition matches the one in Serialize, so the result equals the bytes
            // Serialize writes for the same fields; change both together.
            if (Value != null) {
                size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(Value);
            }
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }
    }

    /// <summary>
    /// Request for GetMyProfileCaller; like EmptyCall it has no fields, writes nothing, ignores all
    /// input and has size 0.
    /// </summary>
    public class MyProfileInput : IMessage {
        public void Serialize(MessageWriter writer, object sizeCacheId) {
        }

        public void Deserialize(MessageReader reader) {
            int fieldNumber;
            WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                reader.Skip(fieldNumber, wireType);
            }
        }

        object cachedSizeId;
        int cachedSize;
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId) {
                return cachedSize;
            }

            int size = 0;
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }
    }

    /// <summary>
    /// Response holding one profile at field 1, repeated profiles at field 2 and repeated strings
    /// at field 3.
    /// </summary>
    public class MyProfileOutput : IMessage {
        public FriendsOnlineUpdateProfile MyProfile { get; set; }
        public List<FriendsOnlineUpdateProfile> Friends { get; set; }
        public List<string> Blocked { get; set; }

        public void Serialize(MessageWriter writer, object sizeCacheId) {
            if (MyProfile != null) {
                writer.WriteTag(1, WireType.LengthDelimited);
                // The same token is forwarded so the nested message's size lookups belong to the
                // same pass as this message's.
                writer.WriteMessage(MyProfile, sizeCacheId);
            }
            // Each list element becomes its own field-2 entry. Null elements are skipped, and a
            // null or empty list writes nothing. For example, Blocked of ["a", null, "b"] emits
            // two field-3 entries and reads back as ["a", "b"].
            if (Friends != null && Friends.Count > 0) {
                foreach (var friends in Friends) {
                    if (friends != null) {
                        writer.WriteTag(2, WireType.LengthDelimited);
                        writer.WriteMessage(friends, sizeCacheId);
                    }
                }
            }
            if (Blocked != null && Blocked.Count > 0) {
                foreach (var blocked in Blocked) {
                    if (blocked != null) {
                        writer.WriteTag(3, WireType.LengthDelimited);
                        writer.WriteString(blocked);
                    }
                }
            }
        }

        public void Deserialize(MessageReader reader) {
            int fieldNumber;
            WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        if (wireType == WireType.LengthDelimited) {
                            // ReadMessage fills a new profile each time, so a repeated field 1
                            // replaces MyProfile instead of merging into it.
                            MyProfile = reader.ReadMessage<FriendsOnlineUpdateProfile>(new FriendsOnlineUpdateProfile());
                        }
                        else {
                            throw new InvalidProtocolBufferException.WrongWireType(1, "MyProfile");
                        }
                        break;
                    case 2:
                        if (wireType == WireType.LengthDelimited) {
                            // Lists are created only when their first entry arrives, so a list
                            // that was null or empty on the writing side reads back as null, not
                            // empty. Entries are appended to whatever list this object already
                            // holds.
                            if (Friends == null) Friends = new List<FriendsOnlineUpdateProfile>();
                            Friends.Add(reader.ReadMessage<FriendsOnlineUpdateProfile>(new FriendsOnlineUpdateProfile()));
                        }
                        else {
                            throw new InvalidProtocolBufferException.WrongWireType(2, "Friends");
                        }
                        break;
                    case 3:
                        if (wireType == WireType.LengthDelimited) {
                            if (Blocked == null) Blocked = new List<string>();
                            Blocked.Add(reader.ReadString());
                        }
                        else {
                            throw new InvalidProtocolBufferException.WrongWireType(3, "Blocked");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                }
            }
        }

        object cachedSizeId;
        int cachedSize;
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId) {
                return cachedSize;
            }

            int size = 0;
            if (MyProfile != null) {
                // The nested profile gets the same token, so its own cached size is tied to this
                // pass; these conditions mirror Serialize entry for entry.
                size += MessageSize.GetTagSize(1) + MessageSize.GetMessageSize(MyProfile, sizeCacheId);
            }
            if (Friends != null && Friends.Count > 0) {
                foreach (var friends in Friends) {
                    if (friends != null) {
                        size += MessageSize.GetTagSize(2) + MessageSize.GetMessageSize(friends, sizeCacheId);
                    }
                }
            }
            if (Blocked != null && Blocked.Count > 0) {
                foreach (var blocked in Blocked) {
                    if (blocked != null) {
                        size += MessageSize.GetTagSize(3) + MessageSize.GetStringSize(blocked);
                    }
                }
            }
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }
    }

    /// <summary>
    /// Profile carried inside MyProfileOutput and GetProfilesOutput: four optional strings at
    /// fields 1, 2, 3 and 5 and a 64-bit integer at field 4.
    /// </summary>
    public class FriendsOnlineUpdateProfile : IMessage {
        public string UserId { get; set; }
        public string DisplayName { get; set; }
        public string AvatarUrl { get; set; }
        public long LastOnline { get; set; }
        public string CountryCode { get; set; }

        public void Serialize(MessageWriter writer, object sizeCacheId) {
            if (UserId != null) {
                writer.WriteTag(1, WireType.LengthDelimited);
                writer.WriteString(UserId);
            }
            if (DisplayName != null) {
                writer.WriteTag(2, WireType.LengthDelimited);
                writer.WriteString(DisplayName);
            }
            if (AvatarUrl != null) {
                writer.WriteTag(3, WireType.LengthDelimited);
                writer.WriteString(AvatarUrl);
            }
            // Zero counts as unset: a LastOnline of 0 is never written, and a missing field 4
            // leaves the property at 0, so the two cases look the same after a round trip.
            if (LastOnline != 0) {
                writer.WriteTag(4, WireType.Varint);
                writer.WriteInt64(LastOnline);
            }
            if (CountryCode != null) {
                writer.WriteTag(5, WireType.LengthDelimited);
                writer.WriteString(CountryCode);
            }
        }

        public void Deserialize(MessageReader reader) {
            int fieldNumber;
            WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        if (wireType == WireType.LengthDelimited) {
                            UserId = reader.ReadString();
                        }
                        else {
                            throw new InvalidProtocolBufferException.WrongWireType(1, "UserId");
                        }
                        break;
                    case 2:
                        if (wireType == WireType.LengthDelimited) {
                            DisplayName = reader.ReadString();
                        }
                        else {
                            throw new InvalidProtocolBufferException.WrongWireType(2, "DisplayName");
                        }
                        break;
                    case 3:
                        if (wireType == WireType.LengthDelimited) {
                            AvatarUrl = reader.ReadString();
                        }
                        else {
                            throw new InvalidProtocolBufferException.WrongWireType(3, "AvatarUrl");
                        }
                        break;
                    case 4:
                        // Field 4 is the only varint field in this type; any other wire type for
                        // it throws instead of being skipped.
                        if (wireType == WireType.Varint) {
                            LastOnline = reader.ReadInt64();
                        }
                        else {
                            throw new InvalidProtocolBufferException.WrongWireType(4, "LastOnline");
                        }
                        break;
                    case 5:
                        if (wireType == WireType.LengthDelimited) {
                            CountryCode = reader.ReadString();
                        }
                        else {
                            throw new InvalidProtocolBufferException.WrongWireType(5, "CountryCode");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                }
            }
        }

        object cachedSizeId;
        int cachedSize;
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId) {
                return cachedSize;
            }

            int size = 0;
            if (UserId != null) {
                size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(UserId);
            }
            if (DisplayName != null) {
                size += MessageSize.GetTagSize(2) + MessageSize.GetStringSize(DisplayName);
            }
            if (AvatarUrl != null) {
                size += MessageSize.GetTagSize(3) + MessageSize.GetStringSize(AvatarUrl);
            }
            // Uses the same zero test as Serialize, so a profile with only LastOnline 0 and null
            // strings has size 0.
            if (LastOnline != 0) {
                size += MessageSize.GetTagSize(4) + MessageSize.GetInt64Size(LastOnline);
            }
            if (CountryCode != null) {
                size += MessageSize.GetTagSize(5) + MessageSize.GetStringSize(CountryCode);
            }
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }
    }

    /// <summary>
    /// Request listing user ids as repeated field 1; null entries are dropped on write and an empty
    /// list sends nothing.
    /// </summary>
    public class GetProfilesInput : IMessage {
        public List<string> UserIds { get; set; }

        public void Serialize(MessageWriter writer, object sizeCacheId) {
            if (UserIds != null && UserIds.Count > 0) {
                foreach (var userIds in UserIds) {
                    if (userIds != null) {
                        writer.WriteTag(1, WireType.LengthDelimited);
                        writer.WriteString(userIds);
                    }
                }
            }
        }

        public void Deserialize(MessageReader reader) {
            int fieldNumber;
            WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        if (wireType == WireType.LengthDelimited) {
                            // Each field-1 entry appends one id, so three entries on the wire give
                            // a three-element list.
                            if (UserIds == null) UserIds = new List<string>();
                            UserIds.Add(reader.ReadString());
                        }
                        else {
                            throw new InvalidProtocolBufferException.WrongWireType(1, "UserIds");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                }
            }
        }

        object cachedSizeId;
        int cachedSize;
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId) {
                return cachedSize;
            }

            int size = 0;
            if (UserIds != null && UserIds.Count > 0) {
                foreach (var userIds in UserIds) {
                    if (userIds != null) {
                        size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(userIds);
                    }
                }
            }
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }
    }

    /// <summary>
    /// Response with repeated profiles at field 1; each entry is read into its own new
    /// FriendsOnlineUpdateProfile.
    /// </summary>
    public class GetProfilesOutput : IMessage {
        public List<FriendsOnlineUpdateProfile> Profiles { get; set; }

        public void Serialize(MessageWriter writer, object sizeCacheId) {
            if (Profiles != null && Profiles.Count > 0) {
                foreach (var profiles in Profiles) {
                    if (profiles != null) {
                        writer.WriteTag(1, WireType.LengthDelimited);
                        writer.WriteMessage(profiles, sizeCacheId);
                    }
                }
            }
        }

        public void Deserialize(MessageReader reader) {
            int fieldNumber;
            WireType wireType;
            while (reader.ReadHeader(out fieldNumber, out wireType)) {
                switch (fieldNumber) {
                    case 1:
                        if (wireType == WireType.LengthDelimited) {
                            if (Profiles == null) Profiles = new List<FriendsOnlineUpdateProfile>();
                            Profiles.Add(reader.ReadMessage<FriendsOnlineUpdateProfile>(new FriendsOnlineUpdateProfile()));
                        }
                        else {
                            throw new InvalidProtocolBufferException.WrongWireType(1, "Profiles");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                }
            }
        }

        object cachedSizeId;
        int cachedSize;
        public int CalculateSize(object sizeCacheId) {
            if (cachedSizeId == sizeCacheId) {
                return cachedSize;
            }

            int size = 0;
            if (Profiles != null && Profiles.Count > 0) {
                foreach (var profiles in Profiles) {
                    if (profiles != null) {
                        size += MessageSize.GetTagSize(1) + MessageSize.GetMessageSize(profiles, sizeCacheId);
                    }
                }
            }
            cachedSizeId = sizeCacheId;
            cachedSize = size;
            return size;
        }
    }

    public abstract partial class CreateUserCaller<T> {
        /// <summary>
        /// Converts the channel's output with the subclass's Convert and forwards the result. When
        /// no onSuccess is set, the conversion still runs and its value is dropped.
        /// </summary>
        void success(EmptyOutput output) {
            T returnValue = Convert(output);
            if (onSuccess != null) onSuccess(returnValue);
        }

        bool inUse = false;
    }

    /// <summary>
    /// Channel must be set before either call method runs. Both methods send a new EmptyCall with
    /// identifier 533, expect a StringParameter, and pass it to Convert.
    /// </summary>
    public abstract class StringOutputCaller<T> {
        public Messages Channel;
        public abstract T Convert(StringParameter output);

        /// <summary>
        /// Converts and returns whatever Channel.Call returns; this path neither checks nor sets
        /// inUse, so it can run on an instance already used for CallAsync.
        /// </summary>
        public T Call() {
            return Convert(Channel.Call<EmptyCall, StringParameter, PlayerIOError>(533, new EmptyCall()));
        }

        /// <summary>
        /// Nothing in this class clears inUse once set, so each instance accepts one CallAsync; a
        /// second call throws before any request is sent.
        /// </summary>
        public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
            if (inUse) {
                throw new Exception("Caller already in use");
            }

            inUse = true;
            // onSuccess is stored before the request is issued because success reads it when the
            // reply arrives. onError goes straight to the channel, while success is wrapped so
            // Convert runs first.
            this.onSuccess = onSuccess;
            Channel.Call<EmptyCall, StringParameter, PlayerIOError>(533, new EmptyCall(), success, onError);
        }

        Callback<T> onSuccess;
        void success(StringParameter output) {
            T returnValue = Convert(output);
            if (onSuccess != null) onSuccess(returnValue);
        }

        bool inUse = false;
    }

    /// <summary>
    /// Same call pattern as StringOutputCaller, sending a new MyProfileInput with identifier 601
    /// and converting the MyProfileOutput reply.
    /// </summary>
    public abstract class GetMyProfileCaller<T> {
        public Messages Channel;
        public abstract T Convert(MyProfileOutput output);

        public T Call() {
            return Convert(Channel.Call<MyProfileInput, MyProfileOutput, PlayerIOError>(601, new MyProfileInput()));
        }

        /// <summary>
        /// One CallAsync per instance: inUse is set here and never reset by this class, so a repeat
        /// throws.
        /// </summary>
        public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
            if (inUse) {
                throw new Exception("Caller already in use");
            }

            inUse = true;
            this.onSuccess = onSuccess;
            Channel.Call<MyProfileInput, MyProfileOutput, PlayerIOError>(601, new MyProfileInput(), success, onError);
        }

        Callback<T> onSuccess;
        void success(MyProfileOutput output) {
            T returnValue = Convert(output);
            if (onSuccess != null) onSuccess(returnValue);
        }

        bool inUse = false;
    }

    /// <summary>
    /// Same call pattern with identifier 604; the public UserIds field supplies the ids to request
    /// and must be set before calling.
    /// </summary>
    public abstract class GetProfilesCaller<T> {
        public Messages Channel;
        public abstract T Convert(GetProfilesOutput output);
        public List<string> UserIds;

        public T Call() {
            // UserIds is read when Call runs and its list reference is placed in the input, not
            // copied. A null or empty list sends a request with no ids.
            return Convert(Channel.Call<GetProfilesInput, GetProfilesOutput, PlayerIOError>(604, new GetProfilesInput{ UserIds = UserIds }));
        }

        public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
            if (inUse) {
                throw new Exception("Caller already in use");
            }

            inUse = true;
            this.onSuccess = onSuccess;
            // The input is built from UserIds at the moment CallAsync runs; the guard above means
            // this happens at most once per instance.
            Channel.Call<GetProfilesInput, GetProfilesOutput, PlayerIOError>(604, new GetProfilesInput{ UserIds = UserIds }, success, onError);
        }

        Callback<T> onSuccess;
        void success(GetProfilesOutput output) {
            T returnValue = Convert(output);
            if (onSuccess != null) onSuccess(returnValue);
        }

        bool inUse = false;
    }
}

}
