using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("PlayerIOServer")]
[assembly: InternalsVisibleTo("Tests")]

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Writes and reads messages in the room connection's binary format: the type (length-prefixed UTF-8), the value
	/// count (uint), then each value as its DataType byte and its bytes (little-endian; a byte array, an array or an
	/// object starts with its length; an object's entries are key and value)
	/// </summary>
	internal static class BinarySerializer
	{
		public static void Write(BinaryWriter writer, Message message)
		{
			writer.Write(message.Type);
			writer.Write(message.Count);
			for (uint i = 0; i < message.Count; i++)
			{
				WriteValue(writer, message[i]);
			}
			writer.Flush();
		}

		public static Message Read(BinaryReader reader, CreateMessageDel createMessage)
		{
			string type = reader.ReadString();
			object[] values = new object[reader.ReadUInt32()];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = ReadValue(reader);
			}
			return createMessage(type, values);
		}

		private static void WriteValue(BinaryWriter writer, object value)
		{
			switch (value)
			{
				case string v: writer.Write((byte)DataType.String); writer.Write(v); break;
				case int v: writer.Write((byte)DataType.Int); writer.Write(v); break;
				case uint v: writer.Write((byte)DataType.UInt); writer.Write(v); break;
				case long v: writer.Write((byte)DataType.Long); writer.Write(v); break;
				case bool v: writer.Write((byte)DataType.Bool); writer.Write(v); break;
				case float v: writer.Write((byte)DataType.Float); writer.Write(v); break;
				case double v: writer.Write((byte)DataType.Double); writer.Write(v); break;
				case byte[] v: writer.Write((byte)DataType.ByteArray); writer.Write(v.Length); writer.Write(v); break;
				case DateTime v: writer.Write((byte)DataType.DateTime); writer.Write(v.ToBinary()); break;
				case object[] v:
					writer.Write((byte)DataType.Array);
					writer.Write(v.Length);
					foreach (object item in v)
					{
						WriteValue(writer, item);
					}
					break;
				case IDictionary<string, object> v:
					writer.Write((byte)DataType.Obj);
					writer.Write(v.Count);
					foreach (KeyValuePair<string, object> entry in v)
					{
						writer.Write(entry.Key);
						WriteValue(writer, entry.Value);
					}
					break;
				default:
					throw new ArgumentException("A message cannot carry a value of type " + (value == null ? "null" : value.GetType().Name));
			}
		}

		private static object ReadValue(BinaryReader reader)
		{
			DataType type = (DataType)reader.ReadByte();
			switch (type)
			{
				case DataType.String: return reader.ReadString();
				case DataType.Int: return reader.ReadInt32();
				case DataType.UInt: return reader.ReadUInt32();
				case DataType.Long: return reader.ReadInt64();
				case DataType.Bool: return reader.ReadBoolean();
				case DataType.Float: return reader.ReadSingle();
				case DataType.Double: return reader.ReadDouble();
				case DataType.ByteArray: return reader.ReadBytes(reader.ReadInt32());
				case DataType.DateTime: return DateTime.FromBinary(reader.ReadInt64());
				case DataType.Array:
					object[] array = new object[reader.ReadInt32()];
					for (int i = 0; i < array.Length; i++)
					{
						array[i] = ReadValue(reader);
					}
					return array;
				case DataType.Obj:
					int count = reader.ReadInt32();
					Dictionary<string, object> obj = new Dictionary<string, object>(count);
					for (int i = 0; i < count; i++)
					{
						obj[reader.ReadString()] = ReadValue(reader);
					}
					return obj;
				default:
					throw new InvalidDataException("Unknown value type " + type);
			}
		}
	}
}
