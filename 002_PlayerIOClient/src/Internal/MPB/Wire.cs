using System;
using System.IO;
using System.Text;

namespace PlayerIOClient.Internal.MPB
{
	/// <summary>
	/// Writes the protocol buffer wire format: varints, length-delimited strings, bytes and messages, little-endian fixed numbers.
	/// </summary>
	public class Writer
	{
		readonly Stream stream;

		public Writer(Stream stream) { this.stream = stream; }

		public void WriteTag<T>(int fieldNumber, T wireType) where T : struct, Enum
		{
			WriteVarint((uint)fieldNumber << 3 | Convert.ToUInt32(wireType));
		}

		public void WriteVarint(ulong value)
		{
			while (value > 0x7F)
			{
				stream.WriteByte((byte)(value | 0x80));
				value >>= 7;
			}
			stream.WriteByte((byte)value);
		}

		public void WriteInt32(int value) { WriteVarint((ulong)(long)value); }
		public void WriteUInt32(uint value) { WriteVarint(value); }
		public void WriteInt64(long value) { WriteVarint((ulong)value); }
		public void WriteBool(bool value) { stream.WriteByte(value ? (byte)1 : (byte)0); }
		public void WriteFloat(float value) { stream.Write(BitConverter.GetBytes(value), 0, 4); }
		public void WriteDouble(double value) { stream.Write(BitConverter.GetBytes(value), 0, 8); }
		public void WriteString(string value) { WriteBytes(Encoding.UTF8.GetBytes(value)); }

		public void WriteBytes(byte[] value)
		{
			WriteVarint((uint)value.Length);
			stream.Write(value, 0, value.Length);
		}

		public void WriteMessage(IMessage message, object sizeCacheId)
		{
			WriteVarint((uint)message.CalculateSize(sizeCacheId));
			message.Serialize(this, sizeCacheId);
		}
	}

	/// <summary>
	/// Reads what <see cref="Writer"/> writes; a message ends where its length says, or at the end of the stream.
	/// </summary>
	public class Reader
	{
		readonly Stream stream;
		long limit = long.MaxValue;

		public Reader(Stream stream) { this.stream = stream; }

		public bool ReadHeader<T>(out int fieldNumber, out T wireType) where T : struct, Enum
		{
			fieldNumber = 0;
			wireType = default(T);
			if (stream.Position >= limit || stream.Position >= stream.Length)
				return false;
			ulong tag = ReadVarint();
			fieldNumber = (int)(tag >> 3);
			wireType = (T)Enum.ToObject(typeof(T), (uint)tag & 7);
			return true;
		}

		public ulong ReadVarint()
		{
			ulong value = 0;
			for (int shift = 0; ; shift += 7)
			{
				int b = stream.ReadByte();
				if (b < 0)
					throw new InvalidPacketException(0, "unexpected end of message");
				value |= (ulong)(b & 0x7F) << shift;
				if ((b & 0x80) == 0)
					return value;
			}
		}

		public int ReadInt32() { return (int)ReadVarint(); }
		public uint ReadUInt32() { return (uint)ReadVarint(); }
		public long ReadInt64() { return (long)ReadVarint(); }
		public bool ReadBool() { return ReadVarint() != 0; }
		public float ReadFloat() { return BitConverter.ToSingle(ReadFixed(4), 0); }
		public double ReadDouble() { return BitConverter.ToDouble(ReadFixed(8), 0); }
		public string ReadString() { return Encoding.UTF8.GetString(ReadBytes()); }
		public byte[] ReadBytes() { return ReadFixed((int)ReadVarint()); }

		byte[] ReadFixed(int count)
		{
			byte[] data = new byte[count];
			int read = 0;
			while (read < count)
			{
				int n = stream.Read(data, read, count - read);
				if (n <= 0)
					throw new InvalidPacketException(0, "unexpected end of message");
				read += n;
			}
			return data;
		}

		public T ReadMessage<T>(T message) where T : IMessage
		{
			long length = (long)ReadVarint();
			long outer = limit;
			limit = stream.Position + length;
			message.Deserialize(this);
			stream.Position = limit;
			limit = outer;
			return message;
		}

		public void Skip<T>(int fieldNumber, T wireType) where T : struct, Enum
		{
			switch ((WireType)Convert.ToUInt32(wireType))
			{
				case WireType.Varint: ReadVarint(); break;
				case WireType.Fixed64: ReadFixed(8); break;
				case WireType.LengthDelimited: ReadBytes(); break;
				case WireType.Fixed32: ReadFixed(4); break;
				default: throw new InvalidPacketException(fieldNumber, "unsupported wire type " + wireType);
			}
		}
	}

	/// <summary>
	/// Sizes of encoded values, as <see cref="Writer"/> writes them.
	/// </summary>
	public abstract class MessageSize
	{
		public static int GetVarintSize(ulong value)
		{
			int size = 1;
			while (value > 0x7F) { value >>= 7; size++; }
			return size;
		}

		public static int GetTagSize(int fieldNumber) { return GetVarintSize((uint)fieldNumber << 3); }
		public static int GetInt32Size(int value) { return GetVarintSize((ulong)(long)value); }
		public static int GetUInt32Size(uint value) { return GetVarintSize(value); }
		public static int GetInt64Size(long value) { return GetVarintSize((ulong)value); }
		public static int GetBoolSize(bool value) { return 1; }
		public static int GetFloatSize(float value) { return 4; }
		public static int GetDoubleSize(double value) { return 8; }
		public static int GetStringSize(string value) { return GetBytesSize(Encoding.UTF8.GetBytes(value)); }
		public static int GetBytesSize(byte[] value) { return GetVarintSize((uint)value.Length) + value.Length; }

		public static int GetMessageSize(IMessage message, object sizeCacheId)
		{
			int size = message.CalculateSize(sizeCacheId);
			return GetVarintSize((uint)size) + size;
		}
	}

	/// <summary>
	/// Turns a whole message into bytes and back (the body of a web-API request or response).
	/// </summary>
	public static class MessageSerializer
	{
		public static byte[] Serialize(IMessage message)
		{
			object sizeCacheId = new object();
			MemoryStream stream = new MemoryStream(message.CalculateSize(sizeCacheId));
			message.Serialize(new Writer(stream), sizeCacheId);
			return stream.ToArray();
		}

		public static O Deserialize<O>(Stream stream) where O : IMessage, new()
		{
			O message = new O();
			message.Deserialize(new Reader(stream));
			return message;
		}
	}

	/// <summary>
	/// A field arrived with a wire type its message does not expect, or the data ended early.
	/// </summary>
	public class InvalidPacketException : Exception
	{
		public InvalidPacketException(int fieldNumber, string fieldName)
			: base("Invalid protocol buffer data at field " + fieldNumber + " (" + fieldName + ")") { }
	}
}
