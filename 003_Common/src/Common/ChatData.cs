using System;
using System.Collections.Generic;
using System.IO;
using PlayerIOClient;

namespace SharedGameData
{
    [Serializable]
    public class ChatMessage
    {
        public string sender;
        public string senderId;
        public string message;
        public DateTime time;

        public ChatMessage(string sender, string senderId, string message, DateTime time)
        {
            this.sender = sender;
            this.senderId = senderId;
            this.message = message;
            this.time = time;
        }
    }

    /// <summary>The chat of a game or a tournament, oldest message first.</summary>
    [Serializable]
    public class ChatData : BaseData
    {
        public List<ChatMessage> messages = new List<ChatMessage>();

        public ChatMessage AddMessage(string sender, string senderId, string message, DateTime time)
        {
            ChatMessage chatMessage = new ChatMessage(sender, senderId, message, time);
            messages.Add(chatMessage);
            return chatMessage;
        }

        public override void Save(DatabaseObject dbObj)
        {
            DatabaseArray array = new DatabaseArray();
            for (int i = 0; i < messages.Count; ++i)
            {
                DatabaseObject messageObj = new DatabaseObject();
                messageObj.Set("sender", messages[i].sender);
                messageObj.Set("senderId", messages[i].senderId);
                messageObj.Set("message", messages[i].message);
                messageObj.Set("time", messages[i].time);
                array.Set(i, messageObj);
            }
            dbObj.Set("messages", array);
        }

        public override void Load(DatabaseObject dbObj)
        {
            messages.Clear();
            DatabaseArray array = dbObj.GetArray("messages");
            for (int i = 0; array != null && i < array.Count; ++i)
            {
                DatabaseObject messageObj = array.GetObject(i);
                AddMessage(messageObj.GetString("sender"), messageObj.GetString("senderId"), messageObj.GetString("message"), messageObj.GetDateTime("time"));
            }
        }

        protected override void WriteToBytes(BinaryWriter bw)
        {
            bw.Write(messages.Count);
            for (int i = 0; i < messages.Count; ++i)
            {
                bw.Write(messages[i].sender);
                bw.Write(messages[i].senderId);
                bw.Write(messages[i].message);
                bw.Write(messages[i].time.ToBinary());
            }
        }

        protected override void ReadFromBytes(BinaryReader br)
        {
            messages.Clear();
            int count = br.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                AddMessage(br.ReadString(), br.ReadString(), br.ReadString(), DateTime.FromBinary(br.ReadInt64()));
            }
        }
    }
}
