using System;
using System.Collections.Generic;

namespace PlayerIOClient
{
	/// <summary>
	/// A message sent to or received from a multiplayer room: a type and a list of values
	/// </summary>
	public class Message
	{
		private readonly List<object> values = new List<object>();

		public string Type { get; private set; }

		public uint Count
		{
			get { return (uint)values.Count; }
		}

		public object this[uint index]
		{
			get { return values[(int)index]; }
		}

		private Message(string type)
		{
			Type = type;
		}

		public static Message Create(string type, params object[] parameters)
		{
			Message message = new Message(type);
			foreach (object value in parameters)
			{
				message.Add(value);
			}
			return message;
		}

		public void Add(object value)
		{
			values.Add(value);
		}

		public string GetString(uint index) { return (string)values[(int)index]; }
		public int GetInt(uint index) { return (int)values[(int)index]; }
		public uint GetUInt(uint index) { return (uint)values[(int)index]; }
		public long GetLong(uint index) { return (long)values[(int)index]; }
		public bool GetBoolean(uint index) { return (bool)values[(int)index]; }
		public float GetFloat(uint index) { return (float)values[(int)index]; }
		public double GetDouble(uint index) { return (double)values[(int)index]; }
		public byte[] GetByteArray(uint index) { return (byte[])values[(int)index]; }
	}
}
