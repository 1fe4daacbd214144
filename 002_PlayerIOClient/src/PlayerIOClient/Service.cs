/*
 * Encodes achievement data as numbered, tagged fields and decodes it again, and wraps four channel
 * requests in typed caller classes. Each message class writes only its non-default fields in
 * Serialize and sums the same fields in CalculateSize. Deserialize reads the fields back, skips
 * field numbers it does not know, and throws InvalidPacketException when a known field arrives
 * with the wrong wire type. Output messages nest Achievement records, either in lists grouped by
 * UserAchievements or as a single Achievement with a CompletedNow flag. Each abstract caller
 * copies its public fields into an args message, sends it through Channel.Call with a fixed
 * number, and passes the decoded output to a subclass's Convert. CalculateSize caches one size per
 * message, keyed by the sizeCacheId object, and each parent passes that id down to its nested
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlayerIOClient.Internal;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal
{
    #region PlayerIOChannel
    public abstract partial class PlayerIOChannel
    {
        #region Message Achievement
        public partial class Achievement : IMessage
        {
            /// <summary>
            ///  Gets or sets the LastUpdated value.
            /// </summary>
            public long LastUpdated
            {
              get { return this.lastUpdated; }
              set { this.lastUpdated = value; }
            }

            /// <summary>
            /// Writes fields 1 to 7 in ascending order and leaves out any field that is null or
            /// zero, so a reader keeps its default for every absent field. CalculateSize below uses
            /// the same conditions and value types field by field, so adding or changing a field
            /// here needs the matching change there.
            /// </summary>
            public void Serialize(Writer writer, object sizeCacheId)
            {
                // Only null skips a string field; an empty string is non-null and is still written
                // with its tag.
                if (this.Identifier != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.Identifier);
                }

                if (this.Title != null)
                {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(this.Title);
                }

                if (this.Description != null)
                {
                    writer.WriteTag(3, WireType.LengthDelimited);
                    writer.WriteString(this.Description);
                }

                if (this.ImageUrl != null)
                {
                    writer.WriteTag(4, WireType.LengthDelimited);
                    writer.WriteString(this.ImageUrl);
                }

                // ProgressGoal and Progress go out through the unsigned 32-bit varint writer, and
                // zero, their default, is not sent at all.
                if (this.ProgressGoal != 0)
                {
                    writer.WriteTag(5, WireType.Varint);
                    writer.WriteUInt32(this.ProgressGoal);
                }

                if (this.Progress != 0)
                {
                    writer.WriteTag(6, WireType.Varint);
                    writer.WriteUInt32(this.Progress);
                }

                // Any non-zero LastUpdated is written as a 64-bit varint, negative values
                // included, because the test is != 0 and not > 0.
                if (this.LastUpdated != 0)
                {
                    writer.WriteTag(7, WireType.Varint);
                    writer.WriteInt64(this.LastUpdated);
                }

            }

            /// <summary>
            /// Reads headers until ReadHeader returns false. Fields absent from the input keep
            /// whatever value the instance already had, because nothing is reset first. A field
            /// number that appears twice overwrites the earlier value, so the last one wins.
            /// </summary>
            public void Deserialize(Reader reader)
            {
                int tag;
                WireType wt;

                while (reader.ReadHeader(out tag, out wt))
                {
                    switch (tag)
                    {
                        case 1:
                            // A known field number with the wrong wire type stops decoding with an
                            // InvalidPacketException that carries the number and the property
                            // name; fields read before it stay assigned.
                            if (wt == WireType.LengthDelimited)
                            {
                                this.Identifier = reader.ReadString();
                            }
                            else throw new InvalidPacketException(1, "Identifier");
                            break;
                        case 2:
                            if (wt == WireType.LengthDelimited)
                            {
                                this.Title = reader.ReadString();
                            }
                            else throw new InvalidPacketException(2, "Title");
                            break;
                        case 3:
                            if (wt == WireType.LengthDelimited)
                            {
                                this.Description = reader.ReadString();
                            }
                            else throw new InvalidPacketException(3, "Description");
                            break;
                        case 4:
                            if (wt == WireType.LengthDelimited)
                            {
                                this.ImageUrl = reader.ReadString();
                            }
                            else throw new InvalidPacketException(4, "ImageUrl");
                            break;
                        case 5:
                            if (wt == WireType.Varint)
                            {
                                this.ProgressGoal = reader.ReadUInt32();
                            }
                            else throw new InvalidPacketException(5, "ProgressGoal");
                            break;
                        case 6:
                            if (wt == WireType.Varint)
                            {
                                this.Progress = reader.ReadUInt32();
                            }
                            else throw new InvalidPacketException(6, "Progress");
                            break;
                        case 7:
                            if (wt == WireType.Varint)
                            {
                                this.LastUpdated = reader.ReadInt64();
                            }
                            else throw new InvalidPacketException(7, "LastUpdated");
                            break;
                        default:
                            // Unknown field numbers are skipped according to their wire type, so
                            // input carrying extra fields still decodes.
                            reader.Skip(tag, wt);
                            break;
                    }
                }
            }

            /// <summary>
            /// Holds the last computed size and the id object it was computed for. Only
            /// CalculateSize reads or writes these two fields.
            /// </summary>
            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Returns the cached value when called again with the same id object. Otherwise it
            /// adds a tag size and a value size for each field that Serialize would write. Example:
            /// with only Identifier "abc" and Progress 5 set, the result is GetTagSize(1) +
            /// GetStringSize("abc") + GetTagSize(6) + GetUInt32Size(5), and the other five fields
            /// add nothing.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                // On object operands, == compares references, so only the very same id instance
                // hits the cache. If a field changes after a call, the same id still returns the
                // old size, so the changed message needs a new id.
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }

                int currentSize = 0;
              
                if (this.Identifier != null)
                {
                    currentSize += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(this.Identifier);
                }

                if (this.Title != null)
                {
                    currentSize += MessageSize.GetTagSize(2) + MessageSize.GetStringSize(this.Title);
                }

                if (this.Description != null)
                {
                    currentSize += MessageSize.GetTagSize(3) + MessageSize.GetStringSize(this.Description);
                }

                if (this.ImageUrl != null)
                {
                    currentSize += MessageSize.GetTagSize(4) + MessageSize.GetStringSize(this.ImageUrl);
                }

                if (this.ProgressGoal != 0)
                {
                    currentSize += MessageSize.GetTagSize(5) + MessageSize.GetUInt32Size(this.ProgressGoal);
                }

                if (this.Progress != 0)
                {
                    currentSize += MessageSize.GetTagSize(6) + MessageSize.GetUInt32Size(this.Progress);
                }

                if (this.LastUpdated != 0)
                {
                    currentSize += MessageSize.GetTagSize(7) + MessageSize.GetInt64Size(this.LastUpdated);
                }

                // Stores the result only after the full sum is computed, so a later call with this
                // id returns at once.
                cachedSizeId = sizeCacheId;
                cachedSize = currentSize;
                return currentSize;
            }

        }

        #endregion

        #region Base Caller AchievementsRefreshCaller

        /// <summary>
        /// A subclass turns the raw output into T through Convert. Channel and LastVersion must be
        /// set before Call or CallAsync. The synchronous and asynchronous paths build the same args
        /// and use the same number.
        /// </summary>
        public abstract class AchievementsRefreshCaller<T>
        {
            /// <summary>
            /// The first CallAsync sets this flag and nothing in this class clears it, so each
            /// instance accepts one asynchronous call and a second one throws. Call does not look
            /// at the flag.
            /// </summary>
            private bool inUse = false;
            public PlayerIOChannel Channel;
            private Callback<T> onSuccess;
            
            /// <summary>
            /// Read when the args are built, so the request carries the value held at the moment
            /// Call or CallAsync runs.
            /// </summary>
            public string LastVersion;
            
            public abstract T Convert(AchievementsRefreshOutput output);
            
            /// <summary>
            /// Builds the args from LastVersion, sends them with 271 and passes the returned output
            /// straight to Convert. CallAsync uses the same number, so the two must be changed
            /// together.
            /// </summary>
            public T Call()
            {
                return Convert(Channel.Call<AchievementsRefreshArgs, AchievementsRefreshOutput, PlayerIOError>(271, new AchievementsRefreshArgs(){LastVersion=LastVersion}));
            }
            
            /// <summary>
            /// Marks the instance as used and keeps onSuccess before it starts the request, so the
            /// stored callback is in place when the response arrives.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                if (!inUse)
                {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    // Passes the private success method instead of onSuccess so that Convert runs
                    // before the caller's callback. onError is handed to the channel unchanged.
                    Channel.Call<AchievementsRefreshArgs, AchievementsRefreshOutput, PlayerIOError>(271, new AchievementsRefreshArgs(){LastVersion=LastVersion}, success, onError);
                }
                else
                {
                    throw new System.Exception("Caller already in use");
                }
            }
            
            /// <summary>
            /// Runs Convert even when no success callback was given, so any side effects of Convert
            /// happen either way. The callback receives only the converted value.
            /// </summary>
            private void success(AchievementsRefreshOutput output)
            {
                T result = Convert(output);
                if(this.onSuccess != null)
                {
                    this.onSuccess(result);
                }
            }
        }
        #endregion

        #region Message AchievementsLoadArgs
        /// <summary>
        /// Carries one repeated string field, number 1, with one entry per user id.
        /// </summary>
        public class AchievementsLoadArgs : IMessage
        {
            private List<string> userIds;

            /// <summary>
            ///  Gets or sets the UserIds value.
            /// </summary>
            public List<string> UserIds
            {
                get { return this.userIds; }
                set { this.userIds = value; }
            }

            public void Serialize(Writer writer, object sizeCacheId)
            {
                // A null list and an empty list both produce no bytes. Each non-null element gets
                // its own tag-1 entry and null elements are dropped, so ["a", null, "b"] is sent
                // as two entries.
                if (this.UserIds != null && this.UserIds.Count > 0)
                {
                    foreach (string element in this.UserIds)
                    {
                        if (element != null)
                        {
                            writer.WriteTag(1, WireType.LengthDelimited);
                            writer.WriteString(element);
                        }
                    }
                }

            }

            /// <summary>
            /// Each tag-1 entry is appended in arrival order. The list is created only when the
            /// first entry arrives, so input with no entries leaves UserIds null, or unchanged if
            /// it was already set.
            /// </summary>
            public void Deserialize(Reader reader)
            {
                int tag;
                WireType wt;

                while (reader.ReadHeader(out tag, out wt))
                {
                    switch (tag)
                    {
                        case 1:
                            if (wt == WireType.LengthDelimited)
                            {
                                if (this.UserIds == null)
                                {
                                    this.UserIds = new List<string>();
                                }
                                // Appends to any list already present, so decoding into an
                                // instance that already has ids adds to them and does not replace
                                // them.
                                this.UserIds.Add(reader.ReadString());
                            }
                            else throw new InvalidPacketException(1, "UserIds");
                            break;
                        default:
                            reader.Skip(tag, wt);
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Sums the same entries Serialize writes. Example: ["a", null, "b"] gives 2 ×
            /// GetTagSize(1) + GetStringSize("a") + GetStringSize("b"), because the null element is
            /// skipped here too.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }

                int currentSize = 0;

                if (this.UserIds != null && this.UserIds.Count > 0)
                {
                    foreach (string element in this.UserIds)
                    {
                        if (element != null)
                        {
                            currentSize += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(element);
                        }
                    }
                }

                cachedSizeId = sizeCacheId;
                cachedSize = currentSize;
                return currentSize;
            }

        }

        #endregion

        #region Message AchievementsLoadOutput
        /// <summary>
        /// Holds a repeated nested message under field 1, one UserAchievements per user.
        /// </summary>
        public class AchievementsLoadOutput : IMessage
        {
            private List<UserAchievements> userAchievements;

            /// <summary>
            ///  Gets or sets the UserAchievements value.
            /// </summary>
            public List<UserAchievements> UserAchievements
            {
                get { return this.userAchievements; }
                set { this.userAchievements = value; }
            }

            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (this.UserAchievements != null && this.UserAchievements.Count > 0)
                {
                    foreach (PlayerIOChannel.UserAchievements element in this.UserAchievements)
                    {
                        if (element != null)
                        {
                            writer.WriteTag(1, WireType.LengthDelimited);
                            // Passes the same sizeCacheId into each nested message, so a size the
                            // child already cached for this id is reused.
                            writer.WriteMessage(element, sizeCacheId);
                        }
                    }
                }

            }

            /// <summary>
            /// A nested entry is decoded into a fresh UserAchievements and appended. The list stays
            /// null until the first tag-1 entry arrives.
            /// </summary>
            public void Deserialize(Reader reader)
            {
                int tag;
                WireType wt;

                while (reader.ReadHeader(out tag, out wt))
                {
                    switch (tag)
                    {
                        case 1:
                            if (wt == WireType.LengthDelimited)
                            {
                                if (this.UserAchievements == null)
                                {
                                    this.UserAchievements = new List<UserAchievements>();
                                }
                                // A new instance is given to ReadMessage for each entry, so
                                // entries never share state or cached sizes.
                                this.UserAchievements.Add(reader.ReadMessage<PlayerIOChannel.UserAchievements>(new PlayerIOChannel.UserAchievements()));
                            }
                            else throw new InvalidPacketException(1, "UserAchievements");
                            break;
                        default:
                            reader.Skip(tag, wt);
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Each element's size comes from GetMessageSize with the same id, which lets every
            /// nested message use its own cache for this pass.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }

                int currentSize = 0;

                // Null elements are skipped exactly as in Serialize, which keeps the computed size
                // equal to the bytes written.
                if (this.UserAchievements != null && this.UserAchievements.Count > 0)
                {
                    foreach (PlayerIOChannel.UserAchievements element in this.UserAchievements)
                    {
                        if (element != null)
                        {
                            currentSize += MessageSize.GetTagSize(1) + MessageSize.GetMessageSize(element, sizeCacheId);
                        }
                    }
                }

                cachedSizeId = sizeCacheId;
                cachedSize = currentSize;
                return currentSize;
            }

        }

        #endregion

        #region Message UserAchievements
        /// <summary>
        /// Pairs a user id, field 1, with a repeated list of Achievement messages, field 2.
        /// </summary>
        public class UserAchievements : IMessage
        {
            private string userId;
            private List<Achievement> achievements;

            /// <summary>
            ///  Gets or sets the UserId value.
            /// </summary>
            public string UserId
            {
                get { return this.userId; }
                set { this.userId = value; }
            }

            /// <summary>
            ///  Gets or sets the Achievements value.
            /// </summary>
            public List<Achievement> Achievements
            {
                get { return this.achievements; }
                set { this.achievements = value; }
            }

            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (this.UserId != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.UserId);
                }

                // Each non-null Achievement is written as its own tag-2 entry holding a nested
                // message. A null or empty list writes nothing.
                if (this.Achievements != null && this.Achievements.Count > 0)
                {
                    foreach (PlayerIOChannel.Achievement element in this.Achievements)
                    {
                        if (element != null)
                        {
                            writer.WriteTag(2, WireType.LengthDelimited);
                            writer.WriteMessage(element, sizeCacheId);
                        }
                    }
                }

            }

            /// <summary>
            /// UserId is overwritten if it appears more than once, while Achievements entries
            /// accumulate in arrival order.
            /// </summary>
            public void Deserialize(Reader reader)
            {
                int tag;
                WireType wt;

                while (reader.ReadHeader(out tag, out wt))
                {
                    switch (tag)
                    {
                        case 1:
                            if (wt == WireType.LengthDelimited)
                            {
                                this.UserId = reader.ReadString();
                            }
                            else throw new InvalidPacketException(1, "UserId");
                            break;
                        case 2:
                            if (wt == WireType.LengthDelimited)
                            {
                                if (this.Achievements == null)
                                {
                                    this.Achievements = new List<Achievement>();
                                }
                                // Each entry is decoded into a new Achievement; that class's own
                                // Deserialize skips unknown field numbers inside the nested
                                // record.
                                this.Achievements.Add(reader.ReadMessage<PlayerIOChannel.Achievement>(new PlayerIOChannel.Achievement()));
                            }
                            else throw new InvalidPacketException(2, "Achievements");
                            break;
                        default:
                            reader.Skip(tag, wt);
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Mirrors Serialize: the UserId size is added when it is non-null, then one tag-2 size
            /// plus the nested size for each non-null Achievement.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }

                int currentSize = 0;
              
                if (this.UserId != null)
                {
                    currentSize += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(this.UserId);
                }

                if (this.Achievements != null && this.Achievements.Count > 0)
                {
                    foreach (PlayerIOChannel.Achievement element in this.Achievements)
                    {
                        if (element != null)
                        {
                            currentSize += MessageSize.GetTagSize(2) + MessageSize.GetMessageSize(element, sizeCacheId);
                        }
                    }
                }

                cachedSizeId = sizeCacheId;
                cachedSize = currentSize;
                return currentSize;
            }

        }

        #endregion

        #region Base Caller AchievementsLoadCaller

        /// <summary>
        /// Same pattern as the refresh caller, but it carries a list of user ids and uses 274 for
        /// both Call and CallAsync.
        /// </summary>
        public abstract class AchievementsLoadCaller<T>
        {
            /// <summary>
            /// Set by the first CallAsync and never cleared here, so a second CallAsync on the same
            /// instance throws.
            /// </summary>
            private bool inUse = false;
            public PlayerIOChannel Channel;
            private Callback<T> onSuccess;
            
            /// <summary>
            /// The args receive this same list instance, not a copy, so the list's contents when it
            /// is serialized decide what is sent.
            /// </summary>
            public List<string> UserIds;
            
            public abstract T Convert(AchievementsLoadOutput output);
            
            /// <summary>
            /// Sends the ids with 274 and converts the decoded AchievementsLoadOutput. A null or
            /// empty UserIds list produces args with no entries.
            /// </summary>
            public T Call()
            {
                return Convert(Channel.Call<AchievementsLoadArgs, AchievementsLoadOutput, PlayerIOError>(274, new AchievementsLoadArgs(){UserIds=UserIds}));
            }
            
            /// <summary>
            /// Throws without starting a request when the instance was already used for an
            /// asynchronous call.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                if (!inUse)
                {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<AchievementsLoadArgs, AchievementsLoadOutput, PlayerIOError>(274, new AchievementsLoadArgs(){UserIds=UserIds}, success, onError);
                }
                else
                {
                    throw new System.Exception("Caller already in use");
                }
            }
            
            /// <summary>
            /// Converts first, then invokes the stored callback only when one was supplied.
            /// </summary>
            private void success(AchievementsLoadOutput output)
            {
                T result = Convert(output);
                if(this.onSuccess != null)
                {
                    this.onSuccess(result);
                }
            }
        }
        #endregion

        #region Message AchievementsProgressSetArgs
        /// <summary>
        /// Carries an achievement id, field 1, and a signed progress value, field 2.
        /// </summary>
        public class AchievementsProgressSetArgs : IMessage
        {
            private string achievementId;
            private int progress;

            /// <summary>
            ///  Gets or sets the AchievementId value.
            /// </summary>
            public string AchievementId
            {
                get { return this.achievementId; }
                set { this.achievementId = value; }
            }

            /// <summary>
            ///  Gets or sets the Progress value.
            /// </summary>
            public int Progress
            {
                get { return this.progress; }
                set { this.progress = value; }
            }

            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (this.AchievementId != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.AchievementId);
                }

                // A progress of zero is left out, so the receiver reads the default 0, which is
                // the same value.
                if (this.Progress != 0)
                {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteInt32(this.Progress);
                }

            }

            /// <summary>
            /// A wrong wire type for field 1 or 2 throws; other field numbers are skipped.
            /// </summary>
            public void Deserialize(Reader reader)
            {
                int tag;
                WireType wt;

                while (reader.ReadHeader(out tag, out wt))
                {
                    switch (tag)
                    {
                        case 1:
                            if (wt == WireType.LengthDelimited)
                            {
                                this.AchievementId = reader.ReadString();
                            }
                            else throw new InvalidPacketException(1, "AchievementId");
                            break;
                        case 2:
                            if (wt == WireType.Varint)
                            {
                                this.Progress = reader.ReadInt32();
                            }
                            else throw new InvalidPacketException(2, "Progress");
                            break;
                        default:
                            reader.Skip(tag, wt);
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Uses the signed 32-bit size for Progress, matching the WriteInt32 call in Serialize.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }

                int currentSize = 0;
              
                if (this.AchievementId != null)
                {
                    currentSize += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(this.AchievementId);
                }

                if (this.Progress != 0)
                {
                    currentSize += MessageSize.GetTagSize(2) + MessageSize.GetInt32Size(this.Progress);
                }

                cachedSizeId = sizeCacheId;
                cachedSize = currentSize;
                return currentSize;
            }

        }

        #endregion

        #region Message AchievementsProgressSetOutput
        /// <summary>
        /// Returns the updated Achievement as a nested message together with a CompletedNow flag.
        /// </summary>
        public class AchievementsProgressSetOutput : IMessage
        {
            private PlayerIOChannel.Achievement achievement;
            private bool completedNow;

            /// <summary>
            ///  Gets or sets the Achievement value.
            /// </summary>
            public PlayerIOChannel.Achievement Achievement
            {
                get { return this.achievement; }
                set { this.achievement = value; }
            }

            /// <summary>
            ///  Gets or sets the CompletedNow value.
            /// </summary>
            public bool CompletedNow
            {
                get { return this.completedNow; }
                set { this.completedNow = value; }
            }

            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (this.Achievement != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteMessage(this.Achievement, sizeCacheId);
                }

                // CompletedNow is written only when true, so false produces no field 2 and a
                // reader keeps its default of false.
                if (this.CompletedNow)
                {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteBool(this.CompletedNow);
                }

            }

            public void Deserialize(Reader reader)
            {
                int tag;
                WireType wt;

                while (reader.ReadHeader(out tag, out wt))
                {
                    switch (tag)
                    {
                        case 1:
                            if (wt == WireType.LengthDelimited)
                            {
                                // Replaces any Achievement already set with a freshly decoded
                                // instance.
                                this.Achievement = reader.ReadMessage<PlayerIOChannel.Achievement>(new PlayerIOChannel.Achievement());
                            }
                            else throw new InvalidPacketException(1, "Achievement");
                            break;
                        case 2:
                            if (wt == WireType.Varint)
                            {
                                this.CompletedNow = reader.ReadBool();
                            }
                            else throw new InvalidPacketException(2, "CompletedNow");
                            break;
                        default:
                            reader.Skip(tag, wt);
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// The nested Achievement's size is computed with the same id, and the flag's size is
            /// added only when it is true, matching Serialize.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }

                int currentSize = 0;
              
                if (this.Achievement != null)
                {
                    currentSize += MessageSize.GetTagSize(1) + MessageSize.GetMessageSize(this.Achievement, sizeCacheId);
                }

                if (this.CompletedNow)
                {
                    currentSize += MessageSize.GetTagSize(2) + MessageSize.GetBoolSize(this.CompletedNow);
                }

                cachedSizeId = sizeCacheId;
                cachedSize = currentSize;
                return currentSize;
            }

        }

        #endregion

        #region Base Caller AchievementsProgressSetCaller

        /// <summary>
        /// Sends AchievementId and Progress with 277. Both public fields are read when the args are
        /// built.
        /// </summary>
        public abstract class AchievementsProgressSetCaller<T>
        {
            private bool inUse = false;
            public PlayerIOChannel Channel;
            private Callback<T> onSuccess;
            
            public string AchievementId;
            
            /// <summary>
            /// Copied as an int into the args; the value 0 is not encoded, per
            /// AchievementsProgressSetArgs.Serialize.
            /// </summary>
            public int Progress;
            
            public abstract T Convert(AchievementsProgressSetOutput output);
            
            /// <summary>
            /// Builds the args from the current field values, sends them with 277 and passes the
            /// output to Convert.
            /// </summary>
            public T Call()
            {
                return Convert(Channel.Call<AchievementsProgressSetArgs, AchievementsProgressSetOutput, PlayerIOError>(277, new AchievementsProgressSetArgs(){AchievementId=AchievementId, Progress=Progress}));
            }
            
            /// <summary>
            /// One asynchronous call per instance; a second one throws before any request is made.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                if (!inUse)
                {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<AchievementsProgressSetArgs, AchievementsProgressSetOutput, PlayerIOError>(277, new AchievementsProgressSetArgs(){AchievementId=AchievementId, Progress=Progress}, success, onError);
                }
                else
                {
                    throw new System.Exception("Caller already in use");
                }
            }
            
            /// <summary>
            /// The converted result goes to onSuccess only when a callback was given.
            /// </summary>
            private void success(AchievementsProgressSetOutput output)
            {
                T result = Convert(output);
                if(this.onSuccess != null)
                {
                    this.onSuccess(result);
                }
            }
        }
        #endregion

        #region Message AchievementsProgressAddArgs
        /// <summary>
        /// Same layout as AchievementsProgressSetArgs, but field 2 carries a signed change in
        /// progress, not an absolute value.
        /// </summary>
        public class AchievementsProgressAddArgs : IMessage
        {
            private string achievementId;
            private int progressDelta;

            /// <summary>
            ///  Gets or sets the AchievementId value.
            /// </summary>
            public string AchievementId
            {
                get { return this.achievementId; }
                set { this.achievementId = value; }
            }

            /// <summary>
            ///  Gets or sets the ProgressDelta value.
            /// </summary>
            public int ProgressDelta
            {
                get { return this.progressDelta; }
                set { this.progressDelta = value; }
            }

            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (this.AchievementId != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.AchievementId);
                }

                // A delta of zero is left out; negative deltas are non-zero and are written
                // through the signed 32-bit writer.
                if (this.ProgressDelta != 0)
                {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteInt32(this.ProgressDelta);
                }

            }

            /// <summary>
            /// Field 1 must be length-delimited and field 2 a varint, or decoding throws
            /// InvalidPacketException.
            /// </summary>
            public void Deserialize(Reader reader)
            {
                int tag;
                WireType wt;

                while (reader.ReadHeader(out tag, out wt))
                {
                    switch (tag)
                    {
                        case 1:
                            if (wt == WireType.LengthDelimited)
                            {
                                this.AchievementId = reader.ReadString();
                            }
                            else throw new InvalidPacketException(1, "AchievementId");
                            break;
                        case 2:
                            if (wt == WireType.Varint)
                            {
                                this.ProgressDelta = reader.ReadInt32();
                            }
                            else throw new InvalidPacketException(2, "ProgressDelta");
                            break;
                        default:
                            reader.Skip(tag, wt);
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Sums the tag and value sizes for the id and the non-zero delta, using the signed
            /// 32-bit size to match WriteInt32.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }

                int currentSize = 0;
              
                if (this.AchievementId != null)
                {
                    currentSize += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(this.AchievementId);
                }

                if (this.ProgressDelta != 0)
                {
                    currentSize += MessageSize.GetTagSize(2) + MessageSize.GetInt32Size(this.ProgressDelta);
                }

                cachedSizeId = sizeCacheId;
                cachedSize = currentSize;
                return currentSize;
            }

        }

        #endregion

        #region Message AchievementsProgressAddOutput
        /// <summary>
        /// Same layout and rules as AchievementsProgressSetOutput: a nested Achievement under field
        /// 1 and CompletedNow under field 2, sent only when true.
        /// </summary>
        public class AchievementsProgressAddOutput : IMessage
        {
            private PlayerIOChannel.Achievement achievement;
            private bool completedNow;

            /// <summary>
            ///  Gets or sets the Achievement value.
            /// </summary>
            public PlayerIOChannel.Achievement Achievement
            {
                get { return this.achievement; }
                set { this.achievement = value; }
            }

            /// <summary>
            ///  Gets or sets the CompletedNow value.
            /// </summary>
            public bool CompletedNow
            {
                get { return this.completedNow; }
                set { this.completedNow = value; }
            }

            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (this.Achievement != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteMessage(this.Achievement, sizeCacheId);
                }

                // A false flag is left out, so only true is ever encoded.
                if (this.CompletedNow)
                {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteBool(this.CompletedNow);
                }

            }

            /// <summary>
            /// Unknown field numbers are skipped; a known number with the wrong wire type throws.
            /// </summary>
            public void Deserialize(Reader reader)
            {
                int tag;
                WireType wt;

                while (reader.ReadHeader(out tag, out wt))
                {
                    switch (tag)
                    {
                        case 1:
                            if (wt == WireType.LengthDelimited)
                            {
                                this.Achievement = reader.ReadMessage<PlayerIOChannel.Achievement>(new PlayerIOChannel.Achievement());
                            }
                            else throw new InvalidPacketException(1, "Achievement");
                            break;
                        case 2:
                            if (wt == WireType.Varint)
                            {
                                this.CompletedNow = reader.ReadBool();
                            }
                            else throw new InvalidPacketException(2, "CompletedNow");
                            break;
                        default:
                            reader.Skip(tag, wt);
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            /// <summary>
            /// Mirrors Serialize, passing the id down to the nested Achievement so its cached size
            /// is reused.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }

                int currentSize = 0;
              
                if (this.Achievement != null)
                {
                    currentSize += MessageSize.GetTagSize(1) + MessageSize.GetMessageSize(this.Achievement, sizeCacheId);
                }

                if (this.CompletedNow)
                {
                    currentSize += MessageSize.GetTagSize(2) + MessageSize.GetBoolSize(this.CompletedNow);
                }

                cachedSizeId = sizeCacheId;
                cachedSize = currentSize;
                return currentSize;
            }

        }

        #endregion

        #region Base Caller AchievementsProgressAddCaller

        /// <summary>
        /// Sends AchievementId and ProgressDelta with 280; otherwise it behaves like the other
        /// callers.
        /// </summary>
        public abstract class AchievementsProgressAddCaller<T>
        {
            private bool inUse = false;
            public PlayerIOChannel Channel;
            private Callback<T> onSuccess;
            
            public string AchievementId;
            
            /// <summary>
            /// Copied into the args when Call or CallAsync builds them; a zero delta is not
            /// encoded.
            /// </summary>
            public int ProgressDelta;
            
            public abstract T Convert(AchievementsProgressAddOutput output);
            
            /// <summary>
            /// Builds the args, sends them with 280 and returns Convert's result for the decoded
            /// output.
            /// </summary>
            public T Call()
            {
                return Convert(Channel.Call<AchievementsProgressAddArgs, AchievementsProgressAddOutput, PlayerIOError>(280, new AchievementsProgressAddArgs(){AchievementId=AchievementId, ProgressDelta=ProgressDelta}));
            }
            
            /// <summary>
            /// The inUse flag allows one asynchronous call per instance; a later call throws.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                if (!inUse)
                {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<AchievementsProgressAddArgs, AchievementsProgressAddOutput, PlayerIOError>(280, new AchievementsProgressAddArgs(){AchievementId=AchievementId, ProgressDelta=ProgressDelta}, success, onError);
                }
                else
                {
                    throw new System.Exception("Caller already in use");
                }
            }
            
            /// <summary>
            /// Convert runs even when onSuccess is null; the callback receives only the converted
            /// value.
            /// </summary>
            private void success(AchievementsProgressAddOutput output)
            {
                T result = Convert(output);
                if(this.onSuccess != null)
                {
                    this.onSuccess(result);
                }
            }
        }
        #endregion

        #region Message identifier528
        public partial class identifier528 : IMessage
        {
            /// <summary>
            /// Same field types as AchievementsProgressSetArgs: a string id and a signed int
            /// progress.
            /// </summary>
            private string achievementId;
            private int progress;

            /// <summary>
            ///  Gets or sets the AchievementId value.
            /// </summary>
            public string AchievementId
            {
                get { return this.achievementId; }
                set { this.achievementId = value; }
            }

            /// <summary>
            ///  Gets or sets the Progress value.
            /// </summary>
            public int Progress
            {
                get { return this.progress; }
                set { this.progress = value; }
            }

            /// <summary>
            /// Writes the same numbers, wire types and conditions as
            /// AchievementsProgressSetArgs.Serialize, so equal values produce identical bytes. A
            /// null id and zero progress write nothing.
            /// </summary>
            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (this.AchievementId != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.AchievementId);
                }

                if (this.Progress != 0)
                {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteInt32(this.Progress);
                }

            }
         }

        #endregion

    }
    #endregion

}
