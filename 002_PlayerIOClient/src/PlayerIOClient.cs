/*
 * Defines message classes that encode database requests and replies as numbered, typed fields,
 * plus two generic callers that send a request under a numeric method id and convert the reply.
 * Each message writes its non-default fields in Serialize and computes the matching byte count in
 * CalculateSize. Deserialize rebuilds the message by reading field headers until the reader stops
 * returning them, and appends repeated fields to lists it creates on first use. Nested messages
 * recurse through the writer and reader, and the same sizeCacheId is passed down so each
 * sub-message can reuse a size it already computed for that id. The callers build an input message
 * from their public fields, hand it to Channel.Call, and pass the output to an abstract Convert.
 */
using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	using Messages = PlayerIOChannel;
	public abstract partial class PlayerIOChannel
	{
		#region classes

		/// <summary>
		/// Holds a stored object's key, version, creator and properties. The field numbers are 1
		/// Key, 2 Version, 3 Properties (one tag per item) and 4 Creator, and Serialize,
		/// Deserialize and CalculateSize must all use the same numbers and wire types.
		/// </summary>
		public class DatabaseObject : PlayerIOClient.Internal.MPB.IMessage
		{
			public string Key
			{
				get { return _key; }
				set { _key = value; }
			}
			string _key;

			public string Version
			{
				get { return _version; }
				set { _version = value; }
			}
			string _version;

			public uint Creator
			{
				get { return _creator; }
				set { _creator = value; }
			}
			uint _creator;

			/// <summary>Properties of the object.</summary>
			public System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.ObjectProperty> Properties
			{
				get { return _properties; }
				set { _properties = value; }
			}
			System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.ObjectProperty> _properties;

			/// <summary>
			/// Writes only fields that are set: a null string, a null or empty Properties list and
			/// a Creator of 0 produce no bytes, so a reader sees them as absent and keeps its
			/// defaults. Each non-null property gets its own tag 3 followed by the nested message,
			/// and null entries are dropped, so a list of [p, null, q] writes two entries.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
			{
				if (Key != null)
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(Key);
				}
				if (Version != null)
				{
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(Version);
				}
				if (Properties != null && Properties.Count > 0)
				{
					foreach (var item in Properties)
					{
						if (item != null)
						{
							writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
				// Creator is written after Properties, so fields are not emitted in field-number
				// order. Deserialize here accepts any order because it switches on each header as
				// it arrives.
				if (Creator != 0)
				{
					writer.WriteTag(4, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteUInt32(Creator);
				}
			}

			/// <summary>
			/// Loops until ReadHeader returns false. A known field with an unexpected wire type
			/// throws InvalidPacketException carrying the field's number and name, and unknown
			/// field numbers are skipped. Scalar fields keep the last value seen, and Properties
			/// entries are appended to any list already present rather than replacing it.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
			{
				int field;
				PlayerIOClient.Internal.MPB.WireType type;

				while (reader.ReadHeader(out field, out type))
				{
					switch (field)
					{
						// Key
						case 1:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
								Key = reader.ReadString();
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "Key");
							break;

						// Version
						case 2:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
								Version = reader.ReadString();
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "Version");
							break;

						// Properties
						case 3:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								// The list is created only when the first tag 3 arrives, so a
								// message with no properties leaves Properties null rather than
								// empty.
								if (Properties == null)
									Properties = new List<PlayerIOClient.Internal.PlayerIOChannel.ObjectProperty>();

								Properties.Add(reader.ReadMessage<PlayerIOClient.Internal.PlayerIOChannel.ObjectProperty>(new PlayerIOClient.Internal.PlayerIOChannel.ObjectProperty()));
							}
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(3, "Properties");
							break;

						// Creator
						case 4:
							if (type == PlayerIOClient.Internal.MPB.WireType.Varint)
								Creator = reader.ReadUInt32();
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(4, "Creator");
							break;

						// Skipping unknown fields lets a payload that carries extra fields still
						// be read without error.
						default:
							reader.Skip(field, type);
							break;
					}
				}
			}

			/// <summary>
			/// Counts tag plus payload for exactly the fields Serialize writes, under the same
			/// conditions, so the two must change together or the count will not match the bytes.
			/// The result is cached per sizeCacheId, compared by reference, so a second call with
			/// the same id returns the stored size even if fields changed in between.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				// Compares object references. A fresh instance holds a null id and a size of 0, so
				// a null sizeCacheId returns 0 here without counting anything.
				if (cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if (Key != null)
				{
					size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageWriter.GetStringSize(Key);
				}

				if (Version != null)
				{
					size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageWriter.GetStringSize(Version);
				}

				if (Properties != null && Properties.Count > 0)
				{
					foreach (var item in Properties)
					{
						if (item != null)
						{
							// Passing sizeCacheId down lets each nested property reuse its own
							// cached size within the same pass.
							size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(3) + PlayerIOClient.Internal.MPB.MessageWriter.GetMessageSize(item, sizeCacheId);
						}
					}
				}

				if (Creator != 0)
				{
					size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(4) + PlayerIOClient.Internal.MPB.MessageWriter.GetUInt32Size(Creator);
				}

				// The cache is updated only after a full count, so an exception partway through
				// leaves the previous cached id and size in place.
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

			/// <summary>
			/// Cache state used only by CalculateSize. Nothing else in the class reads or clears
			/// it.
			/// </summary>
			object cachedSizeId = null;
			int cachedSize = 0;
		}

		/// <summary>
		/// Reply to the get-objects call: repeated field 1 of DatabaseObject, with each object
		/// written as its own tagged nested message.
		/// </summary>
		public class GetObjectsOutput : PlayerIOClient.Internal.MPB.IMessage
		{

			public System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.DatabaseObject> Objects
			{
				get { return _objects; }
				set { _objects = value; }
			}
			System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.DatabaseObject> _objects;

			/// <summary>
			/// A null or empty Objects list writes nothing, and Deserialize on such bytes leaves
			/// Objects null. Consumers must therefore handle null as well as an empty list.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
			{
				if (Objects != null && Objects.Count > 0)
				{
					foreach (var item in Objects)
					{
						if (item != null)
						{
							writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
			}

			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
			{
				int field;
				PlayerIOClient.Internal.MPB.WireType type;

				while (reader.ReadHeader(out field, out type))
				{
					switch (field)
					{
						// Objects
						case 1:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								if (Objects == null)
									Objects = new List<PlayerIOClient.Internal.PlayerIOChannel.DatabaseObject>();

								Objects.Add(reader.ReadMessage<PlayerIOClient.Internal.PlayerIOChannel.DatabaseObject>(new PlayerIOClient.Internal.PlayerIOChannel.DatabaseObject()));
							}
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "Objects");
							break;

						default:
							reader.Skip(field, type);
							break;
					}
				}
			}

			/// <summary>
			/// Uses the same per-id caching as DatabaseObject. The total is the sum, over non-null
			/// items, of one tag size plus that item's nested message size.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if (Objects != null && Objects.Count > 0)
				{
					foreach (var item in Objects)
					{
						if (item != null)
						{
							size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageWriter.GetMessageSize(item, sizeCacheId);
						}
					}
				}

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

			object cachedSizeId = null;
			int cachedSize = 0;
		}

		/// <summary>
		/// Pairs an integer Index (field 1, varint) with a ValueObject (field 2, nested message).
		/// </summary>
		public class PropertyBagItem : PlayerIOClient.Internal.MPB.IMessage
		{
			public int Index
			{
				get { return _index; }
				set { _index = value; }
			}
			int _index;

			public PlayerIOClient.Internal.PlayerIOChannel.ValueObject Value
			{
				get { return _value; }
				set { _value = value; }
			}
			PlayerIOClient.Internal.PlayerIOChannel.ValueObject _value;

			/// <summary>
			/// An Index of 0 is not written, and a reader that sees no field 1 keeps Index at its
			/// default of 0, so zero round-trips without any bytes. Any nonzero Index, including a
			/// negative one, is written with WriteInt32.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
			{
				if (Index != 0)
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteInt32(Index);
				}
				if (Value != null)
				{
					writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteMessage(Value, sizeCacheId);
				}
			}

			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
			{
				int field;
				PlayerIOClient.Internal.MPB.WireType type;

				while (reader.ReadHeader(out field, out type))
				{
					switch (field)
					{
						// Index
						case 1:
							if (type == PlayerIOClient.Internal.MPB.WireType.Varint)
								Index = reader.ReadInt32();
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "Index");
							break;

						// Value
						case 2:
							// Each field 2 is read into a new ValueObject that replaces any
							// earlier Value, so if the field repeats, only the last one is kept.
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
								Value = reader.ReadMessage<PlayerIOClient.Internal.PlayerIOChannel.ValueObject>(new PlayerIOClient.Internal.PlayerIOChannel.ValueObject());
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "Value");
							break;

						default:
							reader.Skip(field, type);
							break;
					}
				}
			}

			/// <summary>
			/// Mirrors Serialize: Index counts only when nonzero and Value only when non-null, each
			/// as a tag plus its payload, with the same per-id caching.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if (Index != 0)
				{
					size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageWriter.GetInt32Size(Index);
				}

				if (Value != null)
				{
					size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageWriter.GetMessageSize(Value, sizeCacheId);
				}

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

			object cachedSizeId = null;
			int cachedSize = 0;
		}

		public partial class ValueObject : PlayerIOClient.Internal.MPB.IMessage
		{
			/// <summary>
			/// Decodes ValueObject fields 1 to 12, and each field requires a specific wire type.
			/// The type code, Int, UInt, Long, Bool and DateTime use varint, Float uses Fixed32 and
			/// Double uses Fixed64. String, ByteArray and the two property lists are
			/// length-delimited.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
			{
				int field;
				PlayerIOClient.Internal.MPB.WireType type;

				while (reader.ReadHeader(out field, out type))
				{
					switch (field)
					{
						// ValueType
						case 1:
							// The integer is cast to the enum without a range check, so an
							// unrecognised code still produces an enum value holding that number.
							if (type == PlayerIOClient.Internal.MPB.WireType.Varint)
								ValueType = (PlayerIOClient.Internal.PlayerIOChannel.ValueType)reader.ReadInt32();
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "ValueType");
							break;

						// String
						case 2:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
								String = reader.ReadString();
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "String");
							break;

						// Int
						case 3:
							if (type == PlayerIOClient.Internal.MPB.WireType.Varint)
								Int = reader.ReadInt32();
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(3, "Int");
							break;

						// UInt
						case 4:
							if (type == PlayerIOClient.Internal.MPB.WireType.Varint)
								UInt = reader.ReadUInt32();
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(4, "UInt");
							break;

						// Long
						case 5:
							if (type == PlayerIOClient.Internal.MPB.WireType.Varint)
								Long = reader.ReadInt64();
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(5, "Long");
							break;

						// Bool
						case 6:
							if (type == PlayerIOClient.Internal.MPB.WireType.Varint)
								Bool = reader.ReadBool();
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(6, "Bool");
							break;

						// Float
						case 7:
							if (type == PlayerIOClient.Internal.MPB.WireType.Fixed32)
								Float = reader.ReadFloat();
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(7, "Float");
							break;

						// Double
						case 8:
							if (type == PlayerIOClient.Internal.MPB.WireType.Fixed64)
								Double = reader.ReadDouble();
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(8, "Double");
							break;

						// ByteArray
						case 9:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
								ByteArray = reader.ReadBytes();
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(9, "ByteArray");
							break;

						// DateTime
						case 10:
							// Read as a signed 64-bit varint, and this method does no conversion
							// of the value.
							if (type == PlayerIOClient.Internal.MPB.WireType.Varint)
								DateTime = reader.ReadInt64();
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(10, "DateTime");
							break;

						// ArrayProperties
						case 11:
							// ArrayProperties and ObjectProperties gain one entry per tag, so an
							// array of three elements arrives as three field 11 entries, each a
							// PropertyBagItem with its own Index.
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								if (ArrayProperties == null)
									ArrayProperties = new List<PlayerIOClient.Internal.PlayerIOChannel.PropertyBagItem>();

								ArrayProperties.Add(reader.ReadMessage<PlayerIOClient.Internal.PlayerIOChannel.PropertyBagItem>(new PlayerIOClient.Internal.PlayerIOChannel.PropertyBagItem()));
							}
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(11, "ArrayProperties");
							break;

						// ObjectProperties
						case 12:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								if (ObjectProperties == null)
									ObjectProperties = new List<PlayerIOClient.Internal.PlayerIOChannel.ObjectProperty>();

								ObjectProperties.Add(reader.ReadMessage<PlayerIOClient.Internal.PlayerIOChannel.ObjectProperty>(new PlayerIOClient.Internal.PlayerIOChannel.ObjectProperty()));
							}
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(12, "ObjectProperties");
							break;

						default:
							reader.Skip(field, type);
							break;
					}
				}
			}

			/// <summary>
			/// Counts each field only when it differs from its default. The type code is omitted
			/// when it equals ValueType.String, so a string value costs only field 2. Any other
			/// type costs tag 1 plus the code as an Int32 varint.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				// A String-typed ValueObject whose String is null counts to zero bytes in total.
				if (ValueType != PlayerIOClient.Internal.PlayerIOChannel.ValueType.String)
				{
					size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageWriter.GetInt32Size((int)ValueType);
				}

				if (String != null)
				{
					size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageWriter.GetStringSize(String);
				}

				if (Int != 0)
				{
					size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(3) + PlayerIOClient.Internal.MPB.MessageWriter.GetInt32Size(Int);
				}

				if (UInt != 0)
				{
					size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(4) + PlayerIOClient.Internal.MPB.MessageWriter.GetUInt32Size(UInt);
				}

				if (Long != 0L)
				{
					size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(5) + PlayerIOClient.Internal.MPB.MessageWriter.GetInt64Size(Long);
				}

				if (Bool != false)
				{
					size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(6) + PlayerIOClient.Internal.MPB.MessageWriter.GetBoolSize(Bool);
				}

				// Negative zero equals 0f, so -0.0 counts as absent. NaN never equals 0f, so a NaN
				// value is counted.
				if (Float != 0f)
				{
					size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(7) + PlayerIOClient.Internal.MPB.MessageWriter.GetFloatSize(Float);
				}

				if (Double != 0d)
				{
					size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(8) + PlayerIOClient.Internal.MPB.MessageWriter.GetDoubleSize(Double);
				}

				if (ByteArray != null)
				{
					size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(9) + PlayerIOClient.Internal.MPB.MessageWriter.GetBytesSize(ByteArray);
				}

				// A DateTime of 0 is treated as absent, just like the other zero numeric fields.
				if (DateTime != 0L)
				{
					size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(10) + PlayerIOClient.Internal.MPB.MessageWriter.GetInt64Size(DateTime);
				}

				// Each non-null list item adds tag 11 plus its nested size, and null items and
				// empty lists add nothing.
				if (ArrayProperties != null && ArrayProperties.Count > 0)
				{
					foreach (var item in ArrayProperties)
					{
						if (item != null)
						{
							size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(11) + PlayerIOClient.Internal.MPB.MessageWriter.GetMessageSize(item, sizeCacheId);
						}
					}
				}

				if (ObjectProperties != null && ObjectProperties.Count > 0)
				{
					foreach (var item in ObjectProperties)
					{
						if (item != null)
						{
							size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(12) + PlayerIOClient.Internal.MPB.MessageWriter.GetMessageSize(item, sizeCacheId);
						}
					}
				}

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

			object cachedSizeId = null;
			int cachedSize = 0;
		}

		/// <summary>
		/// Request for the get-objects call: repeated field 1 of ObjectID entries, each naming a
		/// table and its keys.
		/// </summary>
		public class GetObjectsInput : PlayerIOClient.Internal.MPB.IMessage
		{
			public System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.ObjectID> ObjectIds
			{
				get { return _objectIds; }
				set { _objectIds = value; }
			}
			System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.ObjectID> _objectIds;

			/// <summary>
			/// Null entries are skipped, so only the non-null ObjectIDs are written, in list order.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
			{
				if (ObjectIds != null && ObjectIds.Count > 0)
				{
					foreach (var item in ObjectIds)
					{
						if (item != null)
						{
							writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
			}

			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
			{
				int field;
				PlayerIOClient.Internal.MPB.WireType type;

				while (reader.ReadHeader(out field, out type))
				{
					switch (field)
					{
						// ObjectIds
						case 1:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								if (ObjectIds == null)
									ObjectIds = new List<PlayerIOClient.Internal.PlayerIOChannel.ObjectID>();

								ObjectIds.Add(reader.ReadMessage<PlayerIOClient.Internal.PlayerIOChannel.ObjectID>(new PlayerIOClient.Internal.PlayerIOChannel.ObjectID()));
							}
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "ObjectIds");
							break;

						default:
							reader.Skip(field, type);
							break;
					}
				}
			}

			/// <summary>
			/// The sum over non-null ObjectIds of tag 1 plus each nested size, cached per
			/// sizeCacheId.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if (ObjectIds != null && ObjectIds.Count > 0)
				{
					foreach (var item in ObjectIds)
					{
						if (item != null)
						{
							size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageWriter.GetMessageSize(item, sizeCacheId);
						}
					}
				}

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

			object cachedSizeId = null;
			int cachedSize = 0;
		}

		/// <summary>
		/// Base for callers of remote method 85. A subclass supplies Convert to turn
		/// GetObjectsOutput into T, and callers set Channel and ObjectIds before calling.
		/// </summary>
		public abstract class InvokeGetObjectsOutput<T>
		{
			public Messages Channel;

			/// <summary>Runs the function and returns with the desired output.</summary>
			
			public T Call()
			{
				// The synchronous path. It builds a fresh input from the current ObjectIds,
				// returns Convert of the reply, and neither checks nor sets inUse.
				return Convert(Channel.Call<Messages.GetObjectsInput, Messages.GetObjectsOutput, PlayerIOError>(85, new Messages.GetObjectsInput() { ObjectIds = this.ObjectIds }));
			}

			/// <summary>
			/// Runs the specified method asynchronously
			/// </summary>
			/// <param name="onSuccess">OnSuccess is called when the output is ready</param>
			/// <param name="onError">OnError is called if an error during execution occurs</param>
			
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				// inUse becomes true on the first CallAsync and nothing in this class resets it,
				// so any second CallAsync on the same instance throws. Each instance therefore
				// serves one asynchronous request.
				if (inUse)
					throw new Exception("Caller already in use");

				inUse = true;

				// Stored before Channel.Call so that it is already in place whenever success runs.
				this.onSuccess = onSuccess;
				// onError goes straight to Channel.Call, and only the success path passes through
				// success, which converts first.
				Channel.Call<Messages.GetObjectsInput, Messages.GetObjectsOutput, PlayerIOError>(85, new Messages.GetObjectsInput() { ObjectIds = ObjectIds }, success, onError);
			}
			Callback<T> onSuccess;

			/// <summary>
			/// Converts the output before checking onSuccess, so Convert runs even when no callback
			/// was given. An exception from Convert leaves this method rather than being passed to
			/// onError.
			/// </summary>
			void success(Messages.GetObjectsOutput output)
			{
				T result = Convert(output);
				if (onSuccess != null) onSuccess(result);
			}


			/// <summary>List of objectIds to get.</summary>
			public List<Messages.ObjectID> ObjectIds;

			/// <summary>
			/// Implemented by subclasses and used on both the synchronous and the asynchronous
			/// path.
			/// </summary>
			public abstract T Convert(Messages.GetObjectsOutput output);
			bool inUse = false;
		}

		/// <summary>
		/// Names a table (field 1) and any number of keys (field 2, one string per tag).
		/// </summary>
		public class ObjectID : PlayerIOClient.Internal.MPB.IMessage
		{
			public string Table
			{
				get { return _table; }
				set { _table = value; }
			}
			string _table;

			public System.Collections.Generic.List<string> Keys
			{
				get { return _keys; }
				set { _keys = value; }
			}
			System.Collections.Generic.List<string> _keys;

			/// <summary>
			/// For Table "t" and Keys ["a", null, "b"], this writes tag 1 with "t", then tag 2 with
			/// "a" and tag 2 with "b". The null key is dropped, and a null Table writes no tag 1.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
			{
				if (Table != null)
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
					writer.WriteString(Table);
				}
				if (Keys != null && Keys.Count > 0)
				{
					foreach (var item in Keys)
					{
						if (item != null)
						{
							writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteString(item);
						}
					}
				}
			}

			/// <summary>
			/// Each field 2 appends one string to Keys, creating the list on the first one, so key
			/// order on the wire becomes list order.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
			{
				int field;
				PlayerIOClient.Internal.MPB.WireType type;

				while (reader.ReadHeader(out field, out type))
				{
					switch (field)
					{
						// Table
						case 1:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
								Table = reader.ReadString();
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "Table");
							break;

						// Keys
						case 2:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								if (Keys == null)
									Keys = new List<string>();

								Keys.Add(reader.ReadString());
							}
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(2, "Keys");
							break;

						default:
							reader.Skip(field, type);
							break;
					}
				}
			}

			/// <summary>
			/// Counts the table and each non-null key the same way Serialize writes them, so the
			/// example of three keys with one null counts one table and two keys.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if (Table != null)
				{
					size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageWriter.GetStringSize(Table);
				}

				if (Keys != null && Keys.Count > 0)
				{
					foreach (var item in Keys)
					{
						if (item != null)
						{
							size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(2) + PlayerIOClient.Internal.MPB.MessageWriter.GetStringSize(item);
						}
					}
				}

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

			object cachedSizeId = null;
			int cachedSize = 0;
		}

		/// <summary>
		/// Reply to the create-objects call, with the same layout as GetObjectsOutput: repeated
		/// field 1 of DatabaseObject.
		/// </summary>
		public class CreateObjectsOutput : PlayerIOClient.Internal.MPB.IMessage
		{
			public System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.DatabaseObject> Objects
			{
				get { return _objects; }
				set { _objects = value; }
			}
			System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.DatabaseObject> _objects;

			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
			{
				if (Objects != null && Objects.Count > 0)
				{
					foreach (var item in Objects)
					{
						if (item != null)
						{
							writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
			}

			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader)
			{
				int field;
				PlayerIOClient.Internal.MPB.WireType type;

				while (reader.ReadHeader(out field, out type))
				{
					switch (field)
					{
						// Objects
						case 1:
							if (type == PlayerIOClient.Internal.MPB.WireType.LengthDelimited)
							{
								if (Objects == null)
									Objects = new List<PlayerIOClient.Internal.PlayerIOChannel.DatabaseObject>();

								Objects.Add(reader.ReadMessage<PlayerIOClient.Internal.PlayerIOChannel.DatabaseObject>(new PlayerIOClient.Internal.PlayerIOChannel.DatabaseObject()));
							}
							else throw new PlayerIOClient.Internal.MPB.InvalidPacketException(1, "Objects");
							break;

						default:
							reader.Skip(field, type);
							break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;

				int size = 0;

				if (Objects != null && Objects.Count > 0)
				{
					foreach (var item in Objects)
					{
						if (item != null)
						{
							size += PlayerIOClient.Internal.MPB.MessageWriter.GetTagSize(1) + PlayerIOClient.Internal.MPB.MessageWriter.GetMessageSize(item, sizeCacheId);
						}
					}
				}

				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

			object cachedSizeId = null;
			int cachedSize = 0;
		}

		/// <summary>
		/// Follows the same pattern as the get-objects caller, but for remote method 82. The
		/// request carries Objects and LoadExisting, taken from the public fields.
		/// </summary>
		public abstract class InvokeCreateObjectsOutput<T>
		{
			public Messages Channel;

			/// <summary>Runs the function and returns with the desired output.</summary>
			
			public T Call()
			{
				// Builds the input from the current values of Objects and LoadExisting on every
				// call, and does not touch inUse.
				return Convert(Channel.Call<Messages.CreateObjectsInput, Messages.CreateObjectsOutput, PlayerIOError>(82, new Messages.CreateObjectsInput() { Objects = this.Objects, LoadExisting = this.LoadExisting }));
			}

			/// <summary>
			/// Runs the specified method asynchronously
			/// </summary>
			/// <param name="onSuccess">OnSuccess is called when the output is ready</param>
			/// <param name="onError">OnError is called if an error during execution occurs</param>
			
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				// The same single-use rule as the get-objects caller: once set, inUse stays true
				// for this instance.
				if (inUse)
					throw new Exception("Caller already in use");

				inUse = true;

				this.onSuccess = onSuccess;
				Channel.Call<Messages.CreateObjectsInput, Messages.CreateObjectsOutput, PlayerIOError>(82, new Messages.CreateObjectsInput() { Objects = Objects, LoadExisting = LoadExisting }, success, onError);
			}
			Callback<T> onSuccess;

			/// <summary>
			/// Convert runs before onSuccess is checked, and its exceptions are not routed to
			/// onError.
			/// </summary>
			void success(Messages.CreateObjectsOutput output)
			{
				T result = Convert(output);
				if (onSuccess != null) onSuccess(result);
			}


			/// <summary>
			/// The objects to create, sent as the request's Objects field.
			/// </summary>
			public List<Messages.NewDatabaseObject> Objects;

			public bool LoadExisting;

			public abstract T Convert(Messages.CreateObjectsOutput output);
			bool inUse = false;
		}

		public partial class SaveObjectChangesArgs : PlayerIOClient.Internal.MPB.IMessage
		{
			/// <summary>
			/// LockType is field 1, and NoLocks is the value left off the wire.
			/// </summary>
			public PlayerIOClient.Internal.PlayerIOChannel.LoadLockType LockType
			{
				get { return _lockType; }
				set { _lockType = value; }
			}
			PlayerIOClient.Internal.PlayerIOChannel.LoadLockType _lockType;

			/// <summary>
			/// Holds ObjectChangeset entries, written as repeated field 2.
			/// </summary>
			public System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.ObjectChangeset> ObjectIds
			{
				get { return _objectIds; }
				set { _objectIds = value; }
			}
			System.Collections.Generic.List<PlayerIOClient.Internal.PlayerIOChannel.ObjectChangeset> _objectIds;

			public bool LoadExisting
			{
				get { return _loadExisting; }
				set { _loadExisting = value; }
			}
			bool _loadExisting;

			/// <summary>
			/// Writes LockType as an Int32 varint only when it is not NoLocks, each non-null
			/// changeset under its own tag 2, and LoadExisting only when true. A default instance
			/// with no changesets writes no bytes.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId)
			{
				if (LockType != PlayerIOClient.Internal.PlayerIOChannel.LoadLockType.NoLocks)
				{
					writer.WriteTag(1, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteInt32((int)LockType);
				}
				if (ObjectIds != null && ObjectIds.Count > 0)
				{
					foreach (var item in ObjectIds)
					{
						if (item != null)
						{
							writer.WriteTag(2, PlayerIOClient.Internal.MPB.WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
				// A false value is left off the wire, and true is written as a varint boolean
				// under tag 3.
				if (LoadExisting != false)
				{
					writer.WriteTag(3, PlayerIOClient.Internal.MPB.WireType.Varint);
					writer.WriteBool(LoadExisting);
				}
			}
		}
		#endregion
	}
}
