/*
 * Defines the request and reply messages for creating and joining rooms, a server endpoint
 * message, and two generic call wrappers that send those messages over a PlayerIOChannel. Each
 * message writes its set fields as numbered tags with a wire type. It reads them back in a loop
 * that throws on a known field with the wrong wire type and skips unknown ones. It computes its
 * encoded size with a one-entry cache keyed by a caller-supplied object. CreateRoomCall and
 * JoinRoomCall copy their public fields into an input message, send it as call 21 or 24, and pass
 * the reply through a subclass Convert, either returned directly or handed to a success callback.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal
{
	public abstract partial class PlayerIOChannel
	{
		public partial class CreateRoomInput : IMessage
		{
			/// <summary>
			/// Wraps isDevRoom; it travels as field 5, and because it is a bool it is only written
			/// when true.
			/// </summary>
			public bool IsDevRoom { get { return isDevRoom; } set { isDevRoom = value; } }
			
			/// <summary>
			/// Writes fields in ascending number, each tag followed by its value; null strings,
			/// false bools and null or empty lists write nothing, so a reader sees them as absent.
			/// For example, RoomId "lobby", RoomType null, Visible false and IsDevRoom true produce
			/// tag 1 with "lobby" and then tag 5 with true, with no tag 2 or 3.
			/// </summary>
			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (RoomId != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(RoomId);
				}
				if (RoomType != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(RoomType);
				}
				if (Visible != default(bool))
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(Visible);
				}
				// Each non-null pair becomes its own length-delimited field-4 entry, so three
				// pairs give three tagged entries; null entries are dropped, which writes fewer
				// entries than RoomData.Count.
				if (RoomData != null && RoomData.Count > 0)
				  foreach (PlayerIOChannel.KeyValuePair val in RoomData)
				  {
				    if ((object)val != null) {
				      writer.WriteTag(4, WireType.LengthDelimited);
				      // The same sizeCacheId goes to each nested pair, matching the call
				      // CalculateSize makes for that pair.
				      writer.WriteMessage(val, sizeCacheId);
				    }
				  }
				if (IsDevRoom != default(bool))
				{
					writer.WriteTag(5, WireType.Varint);
					writer.WriteBool(IsDevRoom);
				}
			}
			
			/// <summary>
			/// Reads headers until the reader reports none left, so fields may arrive in any order;
			/// a scalar field seen twice keeps its last value, and a field that never appears
			/// leaves its property as it was.
			/// </summary>
			public void Deserialize(Reader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1:
                            // A known field number carrying a different wire type is treated as a
                            // malformed packet: the whole read stops with the field number and
                            // name instead of skipping that field.
                            if (wireType == WireType.LengthDelimited)
								RoomId = reader.ReadString();
							else
								throw new InvalidPacketException(1, "RoomId");
							break;
						case 2:
                            if (wireType == WireType.LengthDelimited)
								RoomType = reader.ReadString();
							else
								throw new InvalidPacketException(2, "RoomType");
							break;
						case 3:
                            if (wireType == WireType.Varint)
								Visible = reader.ReadBool();
							else
								throw new InvalidPacketException(3, "Visible");
							break;
						case 4:
                            if (wireType == WireType.LengthDelimited)
							{
								// The list is created only when the first field-4 entry arrives,
								// so a message without room data leaves RoomData null; if a list
								// already exists, new pairs are appended to it rather than
								// replacing it.
								if (RoomData == null)
									RoomData = new List<PlayerIOChannel.KeyValuePair>();
								RoomData.Add(reader.ReadMessage<PlayerIOChannel.KeyValuePair>(new PlayerIOChannel.KeyValuePair()));
							}
							else
								throw new InvalidPacketException(4, "RoomData");
							break;
						case 5:
                            if (wireType == WireType.Varint)
								IsDevRoom = reader.ReadBool();
							else
								throw new InvalidPacketException(5, "IsDevRoom");
							break;
						// Unknown field numbers are skipped according to their wire type, so extra
						// fields from the sender do not stop the read.
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}
			}
			
			/// <summary>
			/// One-entry size cache: the last sizeCacheId object seen and the size computed for it.
			/// </summary>
			private object @__cachedSizeId = null;
			private int @__cachedSize = 0;
          
			/// <summary>
			/// Adds tag size plus value size for exactly the fields Serialize would write. The
			/// cache compares sizeCacheId by reference, so a repeated call with the same object
			/// returns the stored number even if properties changed in between; pass a new object
			/// to force a recount.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (@__cachedSizeId == sizeCacheId)
					return @__cachedSize;
				
				int size = 0;
				// Each condition mirrors the matching check in Serialize; if the two drift apart,
				// the computed size no longer matches the bytes written.
				if (RoomId != null)
					size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(RoomId);
				if (RoomType != null)
					size += MessageSize.GetTagSize(2) + MessageSize.GetStringSize(RoomType);
				if (Visible != default(bool))
					size += MessageSize.GetTagSize(3) + MessageSize.GetBoolSize(Visible);
				if (RoomData != null && RoomData.Count > 0)
				  foreach (PlayerIOChannel.KeyValuePair val in RoomData)
				  {
				    // Null pairs are skipped here just as Serialize skips them, which keeps the
				    // count in step with the output.
				    if ((object)val != null)
						size += MessageSize.GetTagSize(4) + MessageSize.GetMessageSize(val, sizeCacheId);
				  }
				if (IsDevRoom != default(bool))
					size += MessageSize.GetTagSize(5) + MessageSize.GetBoolSize(IsDevRoom);

				// Stores the key and result only after the full sum, so a later call with the same
				// key reuses this total.
				@__cachedSizeId = sizeCacheId;
				@__cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// The reply type for call 21, carrying only the room id as field 1; a null RoomId
		/// serializes to zero bytes.
		/// </summary>
		public class CreateRoomOutput : IMessage
		{
			private string @__roomId;
			public string RoomId { get { return @__roomId; } set { @__roomId = value; } }
			
			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (RoomId != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(RoomId);
				}
			}
			
			/// <summary>
			/// The same header loop as the request types: a wrong wire type on field 1 throws, and
			/// any other field is skipped.
			/// </summary>
			public void Deserialize(Reader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1:
                            if (wireType == WireType.LengthDelimited)
								RoomId = reader.ReadString();
							else
								throw new InvalidPacketException(1, "RoomId");
							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}
			}
			
			private object @__cachedSizeId = null;
			private int @__cachedSize = 0;
          
			/// <summary>
			/// Same reference-keyed cache as the other messages; with RoomId null the result is 0.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (@__cachedSizeId == sizeCacheId)
					return @__cachedSize;
				
				int size = 0;
				if (RoomId != null)
					size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(RoomId);

				@__cachedSizeId = sizeCacheId;
				@__cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// Base for issuing call 21. Set Channel and the request fields first; a subclass supplies
		/// Convert to turn the CreateRoomOutput into T.
		/// </summary>
		public abstract class CreateRoomCall<T>
		{
			public PlayerIOChannel Channel;
			private Callback<T> onSuccess;

			public string RoomId;
			public string RoomType;
			public bool Visible;
			public Dictionary<string, string> RoomData;
			public bool IsDevRoom;
			/// <summary>
			/// Called on every reply, both in Call and in the async success path, to produce the
			/// value handed back.
			/// </summary>
			public abstract T Convert(CreateRoomOutput output);

			/// <summary>
			/// Synchronous path: it builds a fresh request from the current field values, with the
			/// RoomData dictionary converted into the pair list the message carries, and returns
			/// Convert of the reply.
			/// </summary>
			public T Call() {
				return Convert(Channel.Call<CreateRoomInput, CreateRoomOutput, PlayerIOError> (
					21, new CreateRoomInput {
						RoomId = RoomId,
						RoomType = RoomType,
						Visible = Visible,
						RoomData = DictionaryConverter.Convert(RoomData),
						IsDevRoom = IsDevRoom,
					}));
			}

			/// <summary>
			/// Set by the first CallAsync and not cleared anywhere in this class, so each instance
			/// allows a single asynchronous call and a second one throws.
			/// </summary>
			private bool inUse = false;
		
			/// <summary>
			/// Stores onSuccess in a field because the channel is given the private success method,
			/// which converts the reply before forwarding it; onError is passed to the channel as
			/// is.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if(inUse)
					throw new Exception("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;

				Channel.Call<CreateRoomInput, CreateRoomOutput, PlayerIOError>(
					21, new CreateRoomInput {
						RoomId = RoomId,
						RoomType = RoomType,
						Visible = Visible,
						RoomData = DictionaryConverter.Convert(RoomData),
						IsDevRoom = IsDevRoom,
					}, 
					new Callback<CreateRoomOutput>(success), onError);
			}

			/// <summary>
			/// Convert runs even when no success callback was supplied, so its work, and any
			/// exception it throws, still happens.
			/// </summary>
			private void success(CreateRoomOutput output)
			{
				T r = Convert(output);
				if(onSuccess != null)
					onSuccess(r);
			}
		}
		
		/// <summary>
		/// Request for call 24: room id as field 1, repeated join pairs as field 2, and the dev
		/// flag as field 3.
		/// </summary>
		public class JoinRoomInput : IMessage
		{
			private string @__roomId;
			public string RoomId { get { return @__roomId; } set { @__roomId = value; } }
			
			private List<PlayerIOChannel.KeyValuePair> @__joinData;
			
			public List<PlayerIOChannel.KeyValuePair> JoinData { get { return @__joinData; } set { @__joinData = value; } }
			
			private bool @__isDevRoom;
			public bool IsDevRoom { get { return @__isDevRoom; } set { @__isDevRoom = value; } }
			
			/// <summary>
			/// Same write rules as CreateRoomInput, but the numbering differs: IsDevRoom is field 3
			/// here, not 5, so the two requests are not interchangeable on the wire.
			/// </summary>
			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (RoomId != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(RoomId);
				}
				if (JoinData != null && JoinData.Count > 0)
				  foreach (PlayerIOChannel.KeyValuePair val in JoinData)
				  {
				    if ((object)val != null) {
				      writer.WriteTag(2, WireType.LengthDelimited);
				      writer.WriteMessage(val, sizeCacheId);
				    }
				  }
				if (IsDevRoom != default(bool))
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(IsDevRoom);
				}
			}
			
			/// <summary>
			/// Field 2 may appear many times; each occurrence adds one pair to JoinData.
			/// </summary>
			public void Deserialize(Reader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1:
                            if (wireType == WireType.LengthDelimited)
								RoomId = reader.ReadString();
							else
								throw new InvalidPacketException(1, "RoomId");
							break;
						case 2:
                            if (wireType == WireType.LengthDelimited)
							{
								// JoinData stays null until a field-2 entry is read.
								if (JoinData == null)
									JoinData = new List<PlayerIOChannel.KeyValuePair>();
								JoinData.Add(reader.ReadMessage<PlayerIOChannel.KeyValuePair>(new PlayerIOChannel.KeyValuePair()));
							}
							else
								throw new InvalidPacketException(2, "JoinData");
							break;
						case 3:
                            if (wireType == WireType.Varint)
								IsDevRoom = reader.ReadBool();
							else
								throw new InvalidPacketException(3, "IsDevRoom");
							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}
			}
			
			private object @__cachedSizeId = null;
			private int @__cachedSize = 0;
          
			/// <summary>
			/// The sum uses the same null, empty and false checks as Serialize, cached per
			/// sizeCacheId object.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (@__cachedSizeId == sizeCacheId)
					return @__cachedSize;
				
				int size = 0;
				if (RoomId != null)
					size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(RoomId);
				if (JoinData != null && JoinData.Count > 0)
				  foreach (PlayerIOChannel.KeyValuePair val in JoinData)
				  {
				    if ((object)val != null)
						size += MessageSize.GetTagSize(2) + MessageSize.GetMessageSize(val, sizeCacheId);
				  }
				if (IsDevRoom != default(bool))
					size += MessageSize.GetTagSize(3) + MessageSize.GetBoolSize(IsDevRoom);

				@__cachedSizeId = sizeCacheId;
				@__cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// Reply to call 24: a join key as field 1 and a repeated list of server endpoints as field
		/// 2.
		/// </summary>
		public class JoinRoomOutput : IMessage
		{
			private string @__joinKey;
			public string JoinKey { get { return @__joinKey; } set { @__joinKey = value; } }
			
			private List<PlayerIOChannel.ServerEndpoint> @__endpoints;
			
			public List<PlayerIOChannel.ServerEndpoint> Endpoints { get { return @__endpoints; } set { @__endpoints = value; } }

			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (JoinKey != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(JoinKey);
				}
				// Each non-null endpoint is written as its own field-2 sub-message, in list order.
				if (Endpoints != null && Endpoints.Count > 0)
				  foreach (PlayerIOChannel.ServerEndpoint val in Endpoints)
				  {
				    if ((object)val != null) {
				      writer.WriteTag(2, WireType.LengthDelimited);
				      writer.WriteMessage(val, sizeCacheId);
				    }
				  }
			}
			
			public void Deserialize(Reader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1:
                            if (wireType == WireType.LengthDelimited)
								JoinKey = reader.ReadString();
							else
								throw new InvalidPacketException(1, "JoinKey");
							break;
						case 2:
                            if (wireType == WireType.LengthDelimited)
							{
								// The endpoint list is created on the first field-2 entry; a reply
								// with no endpoints leaves Endpoints null rather than empty.
								if (Endpoints == null)
									Endpoints = new List<PlayerIOChannel.ServerEndpoint>();
								Endpoints.Add(reader.ReadMessage<PlayerIOChannel.ServerEndpoint>(new PlayerIOChannel.ServerEndpoint()));
							}
							else
								throw new InvalidPacketException(2, "Endpoints");
							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}
			}
			
			private object @__cachedSizeId = null;
			private int @__cachedSize = 0;
          
			/// <summary>
			/// Counts the join key and each non-null endpoint, passing sizeCacheId down to the
			/// nested endpoint sizes.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (@__cachedSizeId == sizeCacheId)
					return @__cachedSize;
				
				int size = 0;
				if (JoinKey != null)
					size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(JoinKey);
				if (Endpoints != null && Endpoints.Count > 0)
				  foreach (PlayerIOChannel.ServerEndpoint val in Endpoints)
				  {
				    if ((object)val != null)
						size += MessageSize.GetTagSize(2) + MessageSize.GetMessageSize(val, sizeCacheId);
				  }

				@__cachedSizeId = sizeCacheId;
				@__cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// Same pattern as CreateRoomCall, issuing call 24 with JoinRoomInput and converting the
		/// JoinRoomOutput.
		/// </summary>
		public abstract class JoinRoomCall<T>
		{
			public PlayerIOChannel Channel;
			private Callback<T> onSuccess;

			public string RoomId;
			public Dictionary<string, string> JoinData;
			public bool IsDevRoom;
			public abstract T Convert(JoinRoomOutput output);

			/// <summary>
			/// Builds the request from the current RoomId, JoinData and IsDevRoom, blocks on the
			/// channel, and returns Convert of the reply.
			/// </summary>
			public T Call() {
				return Convert(Channel.Call<JoinRoomInput, JoinRoomOutput, PlayerIOError> (
					24, new JoinRoomInput {
						RoomId = RoomId,
						JoinData = DictionaryConverter.Convert(JoinData),
						IsDevRoom = IsDevRoom,
					}));
			}

			private bool inUse = false;
		
			/// <summary>
			/// As in CreateRoomCall, a second CallAsync on the same instance throws, because inUse
			/// is never reset.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if(inUse)
					throw new Exception("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;

				Channel.Call<JoinRoomInput, JoinRoomOutput, PlayerIOError>(
					24, new JoinRoomInput {
						RoomId = RoomId,
						JoinData = DictionaryConverter.Convert(JoinData),
						IsDevRoom = IsDevRoom,
					}, 
					new Callback<JoinRoomOutput>(success), onError);
			}

			/// <summary>
			/// Converts first and then forwards the result only if a success callback was given.
			/// </summary>
			private void success(JoinRoomOutput output)
			{
				T r = Convert(output);
				if(onSuccess != null)
					onSuccess(r);
			}
		}
		
		/// <summary>
		/// A host address as field 1 and a port as a varint field 2.
		/// </summary>
		public class ServerEndpoint : IMessage
		{
			private string @__address;
			public string Address { get { return @__address; } set { @__address = value; } }
			
			private int @__port;
			public int Port { get { return @__port; } set { @__port = value; } }
			
			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (Address != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Address);
				}
				// A port of 0 is not written; reading a message without field 2 leaves Port at its
				// current value, which is 0 for a new instance.
				if (Port != default(int))
				{
					writer.WriteTag(2, WireType.Varint);
					writer.WriteInt32(Port);
				}
			}
			
			public void Deserialize(Reader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1:
                            if (wireType == WireType.LengthDelimited)
								Address = reader.ReadString();
							else
								throw new InvalidPacketException(1, "Address");
							break;
						case 2:
                            // Port accepts only the varint wire type; any other type on field 2
                            // throws.
                            if (wireType == WireType.Varint)
								Port = reader.ReadInt32();
							else
								throw new InvalidPacketException(2, "Port");
							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}
			}
			
			private object @__cachedSizeId = null;
			private int @__cachedSize = 0;
          
			/// <summary>
			/// Counts only the address and non-zero port, using the same reference-keyed cache.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (@__cachedSizeId == sizeCacheId)
					return @__cachedSize;
				
				int size = 0;
				if (Address != null)
					size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(Address);
				if (Port != default(int))
					size += MessageSize.GetTagSize(2) + MessageSize.GetInt32Size(Port);

				@__cachedSizeId = sizeCacheId;
				@__cachedSize = size;
				return size;
			}
		}
		
		public partial class JoinRoom : IMessage
		{
			/// <summary>
			/// Carries the combined create-and-join fields: room id 1, room type 2, visibility 3,
			/// room data 4, join data 5 and dev flag 6.
			/// </summary>
			private string @__roomId;
			public string RoomId { get { return @__roomId; } set { @__roomId = value; } }
			
			private string @__roomType;
			public string RoomType { get { return @__roomType; } set { @__roomType = value; } }
			
			private bool @__visible;
			public bool Visible { get { return @__visible; } set { @__visible = value; } }
			
			private List<PlayerIOChannel.KeyValuePair> @__roomData;
			
			public List<PlayerIOChannel.KeyValuePair> RoomData { get { return @__roomData; } set { @__roomData = value; } }
			
			private List<PlayerIOChannel.KeyValuePair> @__joinData;
			
			public List<PlayerIOChannel.KeyValuePair> JoinData { get { return @__joinData; } set { @__joinData = value; } }
			
			private bool @__isDevRoom;
			public bool IsDevRoom { get { return @__isDevRoom; } set { @__isDevRoom = value; } }
			
			/// <summary>
			/// Writes the six fields in number order, under the same skip rules for null, false and
			/// empty values.
			/// </summary>
			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (RoomId != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(RoomId);
				}
				if (RoomType != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(RoomType);
				}
				if (Visible != default(bool))
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(Visible);
				}
				if (RoomData != null && RoomData.Count > 0)
				  foreach (PlayerIOChannel.KeyValuePair val in RoomData)
				  {
				    if ((object)val != null) {
				      writer.WriteTag(4, WireType.LengthDelimited);
				      writer.WriteMessage(val, sizeCacheId);
				    }
				  }
				// Join pairs use field 5 while room pairs use field 4; both are KeyValuePair, so
				// only the number keeps them apart when read back.
				if (JoinData != null && JoinData.Count > 0)
				  foreach (PlayerIOChannel.KeyValuePair val in JoinData)
				  {
				    if ((object)val != null) {
				      writer.WriteTag(5, WireType.LengthDelimited);
				      writer.WriteMessage(val, sizeCacheId);
				    }
				  }
				if (IsDevRoom != default(bool))
				{
					writer.WriteTag(6, WireType.Varint);
					writer.WriteBool(IsDevRoom);
				}
			}
			
			/// <summary>
			/// Fields 4 and 5 each fill their own lazily created list, so room and join pairs never
			/// mix.
			/// </summary>
			public void Deserialize(Reader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1:
                            if (wireType == WireType.LengthDelimited)
								RoomId = reader.ReadString();
							else
								throw new InvalidPacketException(1, "RoomId");
							break;
						case 2:
                            if (wireType == WireType.LengthDelimited)
								RoomType = reader.ReadString();
							else
								throw new InvalidPacketException(2, "RoomType");
							break;
						case 3:
                            if (wireType == WireType.Varint)
								Visible = reader.ReadBool();
							else
								throw new InvalidPacketException(3, "Visible");
							break;
						case 4:
                            if (wireType == WireType.LengthDelimited)
							{
								if (RoomData == null)
									RoomData = new List<PlayerIOChannel.KeyValuePair>();
								RoomData.Add(reader.ReadMessage<PlayerIOChannel.KeyValuePair>(new PlayerIOChannel.KeyValuePair()));
							}
							else
								throw new InvalidPacketException(4, "RoomData");
							break;
						// JoinData is appended to, so calling Deserialize twice on one instance
						// accumulates pairs from both reads.
						case 5:
                            if (wireType == WireType.LengthDelimited)
							{
								if (JoinData == null)
									JoinData = new List<PlayerIOChannel.KeyValuePair>();
								JoinData.Add(reader.ReadMessage<PlayerIOChannel.KeyValuePair>(new PlayerIOChannel.KeyValuePair()));
							}
							else
								throw new InvalidPacketException(5, "JoinData");
							break;
						case 6:
                            if (wireType == WireType.Varint)
								IsDevRoom = reader.ReadBool();
							else
								throw new InvalidPacketException(6, "IsDevRoom");
							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}
			}
			
			private object @__cachedSizeId = null;
			private int @__cachedSize = 0;
          
			/// <summary>
			/// Mirrors Serialize field for field, including the separate field-4 and field-5 loops
			/// over non-null pairs.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (@__cachedSizeId == sizeCacheId)
					return @__cachedSize;
				
				int size = 0;
				if (RoomId != null)
					size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(RoomId);
				if (RoomType != null)
					size += MessageSize.GetTagSize(2) + MessageSize.GetStringSize(RoomType);
				if (Visible != default(bool))
					size += MessageSize.GetTagSize(3) + MessageSize.GetBoolSize(Visible);
				if (RoomData != null && RoomData.Count > 0)
				  foreach (PlayerIOChannel.KeyValuePair val in RoomData)
				  {
				    if ((object)val != null)
						size += MessageSize.GetTagSize(4) + MessageSize.GetMessageSize(val, sizeCacheId);
				  }
				if (JoinData != null && JoinData.Count > 0)
				  foreach (PlayerIOChannel.KeyValuePair val in JoinData)
				  {
				    if ((object)val != null)
						size += MessageSize.GetTagSize(5) + MessageSize.GetMessageSize(val, sizeCacheId);
				  }
				if (IsDevRoom != default(bool))
					size += MessageSize.GetTagSize(6) + MessageSize.GetBoolSize(IsDevRoom);

				@__cachedSizeId = sizeCacheId;
				@__cachedSize = size;
				return size;
			}
		}
		
		public partial class JoinResult : IMessage
		{
			private string @__roomId;
			public string RoomId { get { return @__roomId; } set { @__roomId = value; } }
			
			private string @__roomType;
			public string JoinKey { get { return @__roomType; } set { @__roomType = value; } }
			
			private List<PlayerIOChannel.ServerEndpoint> @__managerEndpoints;
			
			public List<PlayerIOChannel.ServerEndpoint> Endpoints { get { return @__managerEndpoints; } set { @__managerEndpoints = value; } }
			
			/// <summary>
			/// Writes the fields in number order, with endpoints under number 3 here, unlike
			/// JoinRoomOutput, which uses 2.
			/// </summary>
			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (RoomId != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(RoomId);
				}
				if (JoinKey != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(JoinKey);
				}
				// Each non-null endpoint is written as a separate field-3 sub-message; a null or
				// empty list writes nothing.
				if (Endpoints != null && Endpoints.Count > 0)
				  foreach (PlayerIOChannel.ServerEndpoint val in Endpoints)
				  {
				    if ((object)val != null) {
				      writer.WriteTag(3, WireType.LengthDelimited);
				      writer.WriteMessage(val, sizeCacheId);
				    }
				  }
			}
		}
	}
}
