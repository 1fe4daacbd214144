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
        #region Message identifier497
        public partial class identifier497 : IMessage
        {
            /// <summary>
            ///  Gets or sets the LastUpdated value.
            /// </summary>
            public long identifier504
            {
              get { return this.ns; }
              set { this.ns = value; }
            }

            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (this.identifier498 != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.identifier498);
                }

                if (this.identifier499 != null)
                {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(this.identifier499);
                }

                if (this.identifier500 != null)
                {
                    writer.WriteTag(3, WireType.LengthDelimited);
                    writer.WriteString(this.identifier500);
                }

                if (this.identifier501 != null)
                {
                    writer.WriteTag(4, WireType.LengthDelimited);
                    writer.WriteString(this.identifier501);
                }

                if (this.identifier502 != 0)
                {
                    writer.WriteTag(5, WireType.Varint);
                    writer.WriteUInt32(this.identifier502);
                }

                if (this.identifier503 != 0)
                {
                    writer.WriteTag(6, WireType.Varint);
                    writer.WriteUInt32(this.identifier503);
                }

                if (this.identifier504 != 0)
                {
                    writer.WriteTag(7, WireType.Varint);
                    writer.WriteInt64(this.identifier504);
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
                                this.identifier498 = reader.ReadString();
                            }
                            else throw new InvalidPacketException(1, "Identifier");
                            break;
                        case 2:
                            if (wt == WireType.LengthDelimited)
                            {
                                this.identifier499 = reader.ReadString();
                            }
                            else throw new InvalidPacketException(2, "Title");
                            break;
                        case 3:
                            if (wt == WireType.LengthDelimited)
                            {
                                this.identifier500 = reader.ReadString();
                            }
                            else throw new InvalidPacketException(3, "Description");
                            break;
                        case 4:
                            if (wt == WireType.LengthDelimited)
                            {
                                this.identifier501 = reader.ReadString();
                            }
                            else throw new InvalidPacketException(4, "ImageUrl");
                            break;
                        case 5:
                            if (wt == WireType.Varint)
                            {
                                this.identifier502 = reader.ReadUInt32();
                            }
                            else throw new InvalidPacketException(5, "ProgressGoal");
                            break;
                        case 6:
                            if (wt == WireType.Varint)
                            {
                                this.identifier503 = reader.ReadUInt32();
                            }
                            else throw new InvalidPacketException(6, "Progress");
                            break;
                        case 7:
                            if (wt == WireType.Varint)
                            {
                                this.identifier504 = reader.ReadInt64();
                            }
                            else throw new InvalidPacketException(7, "LastUpdated");
                            break;
                        default:
                            reader.Skip(tag, wt);
                            break;
                    }
                }
            }

            private object cachedSizeId = null;
            private int cachedSize = 0;
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }

                int currentSize = 0;
              
                if (this.identifier498 != null)
                {
                    currentSize += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(this.identifier498);
                }

                if (this.identifier499 != null)
                {
                    currentSize += MessageSize.GetTagSize(2) + MessageSize.GetStringSize(this.identifier499);
                }

                if (this.identifier500 != null)
                {
                    currentSize += MessageSize.GetTagSize(3) + MessageSize.GetStringSize(this.identifier500);
                }

                if (this.identifier501 != null)
                {
                    currentSize += MessageSize.GetTagSize(4) + MessageSize.GetStringSize(this.identifier501);
                }

                if (this.identifier502 != 0)
                {
                    currentSize += MessageSize.GetTagSize(5) + MessageSize.GetUInt32Size(this.identifier502);
                }

                if (this.identifier503 != 0)
                {
                    currentSize += MessageSize.GetTagSize(6) + MessageSize.GetUInt32Size(this.identifier503);
                }

                if (this.identifier504 != 0)
                {
                    currentSize += MessageSize.GetTagSize(7) + MessageSize.GetInt64Size(this.identifier504);
                }

                cachedSizeId = sizeCacheId;
                cachedSize = currentSize;
                return currentSize;
            }

        }

        #endregion

        #region Base Caller identifier505

        public abstract class identifier505<T>
        {
            private bool inUse = false;
            public PlayerIOChannel Channel;
            private Callback<T> onSuccess;
            
            public string LastVersion;
            
            public abstract T Convert(identifier494 output);
            
            public T Call()
            {
                return Convert(Channel.Call<identifier492, identifier494, PlayerIOError>(271, new identifier492(){identifier493=LastVersion}));
            }
            
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                if (!inUse)
                {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<identifier492, identifier494, PlayerIOError>(271, new identifier492(){identifier493=LastVersion}, success, onError);
                }
                else
                {
                    throw new System.Exception("Caller already in use");
                }
            }
            
            private void success(identifier494 output)
            {
                T result = Convert(output);
                if(this.onSuccess != null)
                {
                    this.onSuccess(result);
                }
            }
        }
        #endregion

        #region Message identifier506
        public class identifier506 : IMessage
        {
            private List<string> userIds;

            /// <summary>
            ///  Gets or sets the UserIds value.
            /// </summary>
            public List<string> identifier507
            {
                get { return this.userIds; }
                set { this.userIds = value; }
            }

            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (this.identifier507 != null && this.identifier507.Count > 0)
                {
                    foreach (string element in this.identifier507)
                    {
                        if (element != null)
                        {
                            writer.WriteTag(1, WireType.LengthDelimited);
                            writer.WriteString(element);
                        }
                    }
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
                                if (this.identifier507 == null)
                                {
                                    this.identifier507 = new List<string>();
                                }
                                this.identifier507.Add(reader.ReadString());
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
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }

                int currentSize = 0;

                if (this.identifier507 != null && this.identifier507.Count > 0)
                {
                    foreach (string element in this.identifier507)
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

        #region Message identifier508
        public class identifier508 : IMessage
        {
            private List<identifier510> userAchievements;

            /// <summary>
            ///  Gets or sets the UserAchievements value.
            /// </summary>
            public List<identifier510> identifier509
            {
                get { return this.userAchievements; }
                set { this.userAchievements = value; }
            }

            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (this.identifier509 != null && this.identifier509.Count > 0)
                {
                    foreach (PlayerIOChannel.identifier510 element in this.identifier509)
                    {
                        if (element != null)
                        {
                            writer.WriteTag(1, WireType.LengthDelimited);
                            writer.WriteMessage(element, sizeCacheId);
                        }
                    }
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
                                if (this.identifier509 == null)
                                {
                                    this.identifier509 = new List<identifier510>();
                                }
                                this.identifier509.Add(reader.ReadMessage<PlayerIOChannel.identifier510>(new PlayerIOChannel.identifier510()));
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
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }

                int currentSize = 0;

                if (this.identifier509 != null && this.identifier509.Count > 0)
                {
                    foreach (PlayerIOChannel.identifier510 element in this.identifier509)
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

        #region Message identifier510
        public class identifier510 : IMessage
        {
            private string userId;
            private List<identifier497> achievements;

            /// <summary>
            ///  Gets or sets the UserId value.
            /// </summary>
            public string identifier511
            {
                get { return this.userId; }
                set { this.userId = value; }
            }

            /// <summary>
            ///  Gets or sets the Achievements value.
            /// </summary>
            public List<identifier497> identifier512
            {
                get { return this.achievements; }
                set { this.achievements = value; }
            }

            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (this.identifier511 != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.identifier511);
                }

                if (this.identifier512 != null && this.identifier512.Count > 0)
                {
                    foreach (PlayerIOChannel.identifier497 element in this.identifier512)
                    {
                        if (element != null)
                        {
                            writer.WriteTag(2, WireType.LengthDelimited);
                            writer.WriteMessage(element, sizeCacheId);
                        }
                    }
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
                                this.identifier511 = reader.ReadString();
                            }
                            else throw new InvalidPacketException(1, "UserId");
                            break;
                        case 2:
                            if (wt == WireType.LengthDelimited)
                            {
                                if (this.identifier512 == null)
                                {
                                    this.identifier512 = new List<identifier497>();
                                }
                                this.identifier512.Add(reader.ReadMessage<PlayerIOChannel.identifier497>(new PlayerIOChannel.identifier497()));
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
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }

                int currentSize = 0;
              
                if (this.identifier511 != null)
                {
                    currentSize += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(this.identifier511);
                }

                if (this.identifier512 != null && this.identifier512.Count > 0)
                {
                    foreach (PlayerIOChannel.identifier497 element in this.identifier512)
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

        #region Base Caller identifier513

        public abstract class identifier513<T>
        {
            private bool inUse = false;
            public PlayerIOChannel Channel;
            private Callback<T> onSuccess;
            
            public List<string> UserIds;
            
            public abstract T Convert(identifier508 output);
            
            public T Call()
            {
                return Convert(Channel.Call<identifier506, identifier508, PlayerIOError>(274, new identifier506(){identifier507=UserIds}));
            }
            
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                if (!inUse)
                {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<identifier506, identifier508, PlayerIOError>(274, new identifier506(){identifier507=UserIds}, success, onError);
                }
                else
                {
                    throw new System.Exception("Caller already in use");
                }
            }
            
            private void success(identifier508 output)
            {
                T result = Convert(output);
                if(this.onSuccess != null)
                {
                    this.onSuccess(result);
                }
            }
        }
        #endregion

        #region Message identifier514
        public class identifier514 : IMessage
        {
            private string achievementId;
            private int progress;

            /// <summary>
            ///  Gets or sets the AchievementId value.
            /// </summary>
            public string identifier515
            {
                get { return this.achievementId; }
                set { this.achievementId = value; }
            }

            /// <summary>
            ///  Gets or sets the Progress value.
            /// </summary>
            public int identifier516
            {
                get { return this.progress; }
                set { this.progress = value; }
            }

            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (this.identifier515 != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.identifier515);
                }

                if (this.identifier516 != 0)
                {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteInt32(this.identifier516);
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
                                this.identifier515 = reader.ReadString();
                            }
                            else throw new InvalidPacketException(1, "AchievementId");
                            break;
                        case 2:
                            if (wt == WireType.Varint)
                            {
                                this.identifier516 = reader.ReadInt32();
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
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }

                int currentSize = 0;
              
                if (this.identifier515 != null)
                {
                    currentSize += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(this.identifier515);
                }

                if (this.identifier516 != 0)
                {
                    currentSize += MessageSize.GetTagSize(2) + MessageSize.GetInt32Size(this.identifier516);
                }

                cachedSizeId = sizeCacheId;
                cachedSize = currentSize;
                return currentSize;
            }

        }

        #endregion

        #region Message identifier517
        public class identifier517 : IMessage
        {
            private PlayerIOChannel.identifier497 achievement;
            private bool completedNow;

            /// <summary>
            ///  Gets or sets the Achievement value.
            /// </summary>
            public PlayerIOChannel.identifier497 identifier518
            {
                get { return this.achievement; }
                set { this.achievement = value; }
            }

            /// <summary>
            ///  Gets or sets the CompletedNow value.
            /// </summary>
            public bool identifier519
            {
                get { return this.completedNow; }
                set { this.completedNow = value; }
            }

            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (this.identifier518 != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteMessage(this.identifier518, sizeCacheId);
                }

                if (this.identifier519)
                {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteBool(this.identifier519);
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
                                this.identifier518 = reader.ReadMessage<PlayerIOChannel.identifier497>(new PlayerIOChannel.identifier497());
                            }
                            else throw new InvalidPacketException(1, "Achievement");
                            break;
                        case 2:
                            if (wt == WireType.Varint)
                            {
                                this.identifier519 = reader.ReadBool();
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
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }

                int currentSize = 0;
              
                if (this.identifier518 != null)
                {
                    currentSize += MessageSize.GetTagSize(1) + MessageSize.GetMessageSize(this.identifier518, sizeCacheId);
                }

                if (this.identifier519)
                {
                    currentSize += MessageSize.GetTagSize(2) + MessageSize.GetBoolSize(this.identifier519);
                }

                cachedSizeId = sizeCacheId;
                cachedSize = currentSize;
                return currentSize;
            }

        }

        #endregion

        #region Base Caller identifier520

        public abstract class identifier520<T>
        {
            private bool inUse = false;
            public PlayerIOChannel Channel;
            private Callback<T> onSuccess;
            
            public string AchievementId;
            
            public int Progress;
            
            public abstract T Convert(identifier517 output);
            
            public T Call()
            {
                return Convert(Channel.Call<identifier514, identifier517, PlayerIOError>(277, new identifier514(){identifier515=AchievementId, identifier516=Progress}));
            }
            
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                if (!inUse)
                {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<identifier514, identifier517, PlayerIOError>(277, new identifier514(){identifier515=AchievementId, identifier516=Progress}, success, onError);
                }
                else
                {
                    throw new System.Exception("Caller already in use");
                }
            }
            
            private void success(identifier517 output)
            {
                T result = Convert(output);
                if(this.onSuccess != null)
                {
                    this.onSuccess(result);
                }
            }
        }
        #endregion

        #region Message identifier521
        public class identifier521 : IMessage
        {
            private string achievementId;
            private int progressDelta;

            /// <summary>
            ///  Gets or sets the AchievementId value.
            /// </summary>
            public string identifier522
            {
                get { return this.achievementId; }
                set { this.achievementId = value; }
            }

            /// <summary>
            ///  Gets or sets the ProgressDelta value.
            /// </summary>
            public int identifier523
            {
                get { return this.progressDelta; }
                set { this.progressDelta = value; }
            }

            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (this.identifier522 != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.identifier522);
                }

                if (this.identifier523 != 0)
                {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteInt32(this.identifier523);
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
                                this.identifier522 = reader.ReadString();
                            }
                            else throw new InvalidPacketException(1, "AchievementId");
                            break;
                        case 2:
                            if (wt == WireType.Varint)
                            {
                                this.identifier523 = reader.ReadInt32();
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
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }

                int currentSize = 0;
              
                if (this.identifier522 != null)
                {
                    currentSize += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(this.identifier522);
                }

                if (this.identifier523 != 0)
                {
                    currentSize += MessageSize.GetTagSize(2) + MessageSize.GetInt32Size(this.identifier523);
                }

                cachedSizeId = sizeCacheId;
                cachedSize = currentSize;
                return currentSize;
            }

        }

        #endregion

        #region Message identifier524
        public class identifier524 : IMessage
        {
            private PlayerIOChannel.identifier497 achievement;
            private bool completedNow;

            /// <summary>
            ///  Gets or sets the Achievement value.
            /// </summary>
            public PlayerIOChannel.identifier497 identifier525
            {
                get { return this.achievement; }
                set { this.achievement = value; }
            }

            /// <summary>
            ///  Gets or sets the CompletedNow value.
            /// </summary>
            public bool identifier526
            {
                get { return this.completedNow; }
                set { this.completedNow = value; }
            }

            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (this.identifier525 != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteMessage(this.identifier525, sizeCacheId);
                }

                if (this.identifier526)
                {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteBool(this.identifier526);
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
                                this.identifier525 = reader.ReadMessage<PlayerIOChannel.identifier497>(new PlayerIOChannel.identifier497());
                            }
                            else throw new InvalidPacketException(1, "Achievement");
                            break;
                        case 2:
                            if (wt == WireType.Varint)
                            {
                                this.identifier526 = reader.ReadBool();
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
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId)
                {
                    return cachedSize;
                }

                int currentSize = 0;
              
                if (this.identifier525 != null)
                {
                    currentSize += MessageSize.GetTagSize(1) + MessageSize.GetMessageSize(this.identifier525, sizeCacheId);
                }

                if (this.identifier526)
                {
                    currentSize += MessageSize.GetTagSize(2) + MessageSize.GetBoolSize(this.identifier526);
                }

                cachedSizeId = sizeCacheId;
                cachedSize = currentSize;
                return currentSize;
            }

        }

        #endregion

        #region Base Caller identifier527

        public abstract class identifier527<T>
        {
            private bool inUse = false;
            public PlayerIOChannel Channel;
            private Callback<T> onSuccess;
            
            public string AchievementId;
            
            public int ProgressDelta;
            
            public abstract T Convert(identifier524 output);
            
            public T Call()
            {
                return Convert(Channel.Call<identifier521, identifier524, PlayerIOError>(280, new identifier521(){identifier522=AchievementId, identifier523=ProgressDelta}));
            }
            
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                if (!inUse)
                {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<identifier521, identifier524, PlayerIOError>(280, new identifier521(){identifier522=AchievementId, identifier523=ProgressDelta}, success, onError);
                }
                else
                {
                    throw new System.Exception("Caller already in use");
                }
            }
            
            private void success(identifier524 output)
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
            private string achievementId;
            private int progress;

            /// <summary>
            ///  Gets or sets the AchievementId value.
            /// </summary>
            public string identifier529
            {
                get { return this.achievementId; }
                set { this.achievementId = value; }
            }

            /// <summary>
            ///  Gets or sets the Progress value.
            /// </summary>
            public int identifier530
            {
                get { return this.progress; }
                set { this.progress = value; }
            }

            public void Serialize(Writer writer, object sizeCacheId)
            {
                if (this.identifier529 != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.identifier529);
                }

                if (this.identifier530 != 0)
                {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteInt32(this.identifier530);
                }

            }
         }

        #endregion

    }
    #endregion

}
