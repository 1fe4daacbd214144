using System;
using System.Collections.Generic;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal
{
	public abstract partial class PlayerIOChannel
	{
		public partial class identifier188 : IMessage
		{
			public bool identifier193 { get { return gi; } set { gi = value; } }
			
			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (identifier189 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier189);
				}
				if (identifier190 != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(identifier190);
				}
				if (identifier191 != default(bool))
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(identifier191);
				}
				if (identifier192 != null && identifier192.Count > 0)
				  foreach (PlayerIOChannel.KeyValuePair val in identifier192)
				  {
				    if ((object)val != null) {
				      writer.WriteTag(4, WireType.LengthDelimited);
				      writer.WriteMessage(val, sizeCacheId);
				    }
				  }
				if (identifier193 != default(bool))
				{
					writer.WriteTag(5, WireType.Varint);
					writer.WriteBool(identifier193);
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
								identifier189 = reader.ReadString();
							else
								throw new InvalidPacketException(1, "RoomId");
							break;
						case 2:
                            if (wireType == WireType.LengthDelimited)
								identifier190 = reader.ReadString();
							else
								throw new InvalidPacketException(2, "RoomType");
							break;
						case 3:
                            if (wireType == WireType.Varint)
								identifier191 = reader.ReadBool();
							else
								throw new InvalidPacketException(3, "Visible");
							break;
						case 4:
                            if (wireType == WireType.LengthDelimited)
							{
								if (identifier192 == null)
									identifier192 = new List<PlayerIOChannel.KeyValuePair>();
								identifier192.Add(reader.ReadMessage<PlayerIOChannel.KeyValuePair>(new PlayerIOChannel.KeyValuePair()));
							}
							else
								throw new InvalidPacketException(4, "RoomData");
							break;
						case 5:
                            if (wireType == WireType.Varint)
								identifier193 = reader.ReadBool();
							else
								throw new InvalidPacketException(5, "IsDevRoom");
							break;
						default:
							reader.Skip(fieldNumber, wireType);
							break;
					}
				}
			}
			
			private object @__cachedSizeId = null;
			private int @__cachedSize = 0;
          
			public int CalculateSize(object sizeCacheId)
			{
				if (@__cachedSizeId == sizeCacheId)
					return @__cachedSize;
				
				int size = 0;
				if (identifier189 != null)
					size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(identifier189);
				if (identifier190 != null)
					size += MessageSize.GetTagSize(2) + MessageSize.GetStringSize(identifier190);
				if (identifier191 != default(bool))
					size += MessageSize.GetTagSize(3) + MessageSize.GetBoolSize(identifier191);
				if (identifier192 != null && identifier192.Count > 0)
				  foreach (PlayerIOChannel.KeyValuePair val in identifier192)
				  {
				    if ((object)val != null)
						size += MessageSize.GetTagSize(4) + MessageSize.GetMessageSize(val, sizeCacheId);
				  }
				if (identifier193 != default(bool))
					size += MessageSize.GetTagSize(5) + MessageSize.GetBoolSize(identifier193);

				@__cachedSizeId = sizeCacheId;
				@__cachedSize = size;
				return size;
			}
		}
		
		public class identifier194 : IMessage
		{
			private string @__roomId;
			public string identifier195 { get { return @__roomId; } set { @__roomId = value; } }
			
			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (identifier195 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier195);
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
								identifier195 = reader.ReadString();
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
          
			public int CalculateSize(object sizeCacheId)
			{
				if (@__cachedSizeId == sizeCacheId)
					return @__cachedSize;
				
				int size = 0;
				if (identifier195 != null)
					size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(identifier195);

				@__cachedSizeId = sizeCacheId;
				@__cachedSize = size;
				return size;
			}
		}
		
		public abstract class identifier196<T>
		{
			public PlayerIOChannel Channel;
			private Callback<T> onSuccess;

			public string RoomId;
			public string RoomType;
			public bool Visible;
			public Dictionary<string, string> RoomData;
			public bool IsDevRoom;
			public abstract T Convert(identifier194 output);

			public T Call() {
				return Convert(Channel.Call<identifier188, identifier194, PlayerIOError> (
					21, new identifier188 {
						identifier189 = RoomId,
						identifier190 = RoomType,
						identifier191 = Visible,
						identifier192 = DictionaryConverter.Convert(RoomData),
						identifier193 = IsDevRoom,
					}));
			}

			private bool inUse = false;
		
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if(inUse)
					throw new Exception("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;

				Channel.Call<identifier188, identifier194, PlayerIOError>(
					21, new identifier188 {
						identifier189 = RoomId,
						identifier190 = RoomType,
						identifier191 = Visible,
						identifier192 = DictionaryConverter.Convert(RoomData),
						identifier193 = IsDevRoom,
					}, 
					new Callback<identifier194>(success), onError);
			}

			private void success(identifier194 output)
			{
				T r = Convert(output);
				if(onSuccess != null)
					onSuccess(r);
			}
		}
		
		public class identifier197 : IMessage
		{
			private string @__roomId;
			public string identifier198 { get { return @__roomId; } set { @__roomId = value; } }
			
			private List<PlayerIOChannel.KeyValuePair> @__joinData;
			
			public List<PlayerIOChannel.KeyValuePair> identifier199 { get { return @__joinData; } set { @__joinData = value; } }
			
			private bool @__isDevRoom;
			public bool identifier200 { get { return @__isDevRoom; } set { @__isDevRoom = value; } }
			
			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (identifier198 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier198);
				}
				if (identifier199 != null && identifier199.Count > 0)
				  foreach (PlayerIOChannel.KeyValuePair val in identifier199)
				  {
				    if ((object)val != null) {
				      writer.WriteTag(2, WireType.LengthDelimited);
				      writer.WriteMessage(val, sizeCacheId);
				    }
				  }
				if (identifier200 != default(bool))
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(identifier200);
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
								identifier198 = reader.ReadString();
							else
								throw new InvalidPacketException(1, "RoomId");
							break;
						case 2:
                            if (wireType == WireType.LengthDelimited)
							{
								if (identifier199 == null)
									identifier199 = new List<PlayerIOChannel.KeyValuePair>();
								identifier199.Add(reader.ReadMessage<PlayerIOChannel.KeyValuePair>(new PlayerIOChannel.KeyValuePair()));
							}
							else
								throw new InvalidPacketException(2, "JoinData");
							break;
						case 3:
                            if (wireType == WireType.Varint)
								identifier200 = reader.ReadBool();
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
          
			public int CalculateSize(object sizeCacheId)
			{
				if (@__cachedSizeId == sizeCacheId)
					return @__cachedSize;
				
				int size = 0;
				if (identifier198 != null)
					size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(identifier198);
				if (identifier199 != null && identifier199.Count > 0)
				  foreach (PlayerIOChannel.KeyValuePair val in identifier199)
				  {
				    if ((object)val != null)
						size += MessageSize.GetTagSize(2) + MessageSize.GetMessageSize(val, sizeCacheId);
				  }
				if (identifier200 != default(bool))
					size += MessageSize.GetTagSize(3) + MessageSize.GetBoolSize(identifier200);

				@__cachedSizeId = sizeCacheId;
				@__cachedSize = size;
				return size;
			}
		}
		
		public class identifier201 : IMessage
		{
			private string @__joinKey;
			public string identifier202 { get { return @__joinKey; } set { @__joinKey = value; } }
			
			private List<PlayerIOChannel.identifier204> @__endpoints;
			
			public List<PlayerIOChannel.identifier204> identifier203 { get { return @__endpoints; } set { @__endpoints = value; } }

			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (identifier202 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier202);
				}
				if (identifier203 != null && identifier203.Count > 0)
				  foreach (PlayerIOChannel.identifier204 val in identifier203)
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
								identifier202 = reader.ReadString();
							else
								throw new InvalidPacketException(1, "JoinKey");
							break;
						case 2:
                            if (wireType == WireType.LengthDelimited)
							{
								if (identifier203 == null)
									identifier203 = new List<PlayerIOChannel.identifier204>();
								identifier203.Add(reader.ReadMessage<PlayerIOChannel.identifier204>(new PlayerIOChannel.identifier204()));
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
          
			public int CalculateSize(object sizeCacheId)
			{
				if (@__cachedSizeId == sizeCacheId)
					return @__cachedSize;
				
				int size = 0;
				if (identifier202 != null)
					size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(identifier202);
				if (identifier203 != null && identifier203.Count > 0)
				  foreach (PlayerIOChannel.identifier204 val in identifier203)
				  {
				    if ((object)val != null)
						size += MessageSize.GetTagSize(2) + MessageSize.GetMessageSize(val, sizeCacheId);
				  }

				@__cachedSizeId = sizeCacheId;
				@__cachedSize = size;
				return size;
			}
		}
		
		public abstract class identifier207<T>
		{
			public PlayerIOChannel Channel;
			private Callback<T> onSuccess;

			public string RoomId;
			public Dictionary<string, string> JoinData;
			public bool IsDevRoom;
			public abstract T Convert(identifier201 output);

			public T Call() {
				return Convert(Channel.Call<identifier197, identifier201, PlayerIOError> (
					24, new identifier197 {
						identifier198 = RoomId,
						identifier199 = DictionaryConverter.Convert(JoinData),
						identifier200 = IsDevRoom,
					}));
			}

			private bool inUse = false;
		
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if(inUse)
					throw new Exception("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;

				Channel.Call<identifier197, identifier201, PlayerIOError>(
					24, new identifier197 {
						identifier198 = RoomId,
						identifier199 = DictionaryConverter.Convert(JoinData),
						identifier200 = IsDevRoom,
					}, 
					new Callback<identifier201>(success), onError);
			}

			private void success(identifier201 output)
			{
				T r = Convert(output);
				if(onSuccess != null)
					onSuccess(r);
			}
		}
		
		public class identifier204 : IMessage
		{
			private string @__address;
			public string identifier205 { get { return @__address; } set { @__address = value; } }
			
			private int @__port;
			public int identifier206 { get { return @__port; } set { @__port = value; } }
			
			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (identifier205 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier205);
				}
				if (identifier206 != default(int))
				{
					writer.WriteTag(2, WireType.Varint);
					writer.WriteInt32(identifier206);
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
								identifier205 = reader.ReadString();
							else
								throw new InvalidPacketException(1, "Address");
							break;
						case 2:
                            if (wireType == WireType.Varint)
								identifier206 = reader.ReadInt32();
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
          
			public int CalculateSize(object sizeCacheId)
			{
				if (@__cachedSizeId == sizeCacheId)
					return @__cachedSize;
				
				int size = 0;
				if (identifier205 != null)
					size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(identifier205);
				if (identifier206 != default(int))
					size += MessageSize.GetTagSize(2) + MessageSize.GetInt32Size(identifier206);

				@__cachedSizeId = sizeCacheId;
				@__cachedSize = size;
				return size;
			}
		}
		
		public partial class JoinRoom : IMessage
		{
			private string @__roomId;
			public string identifier209 { get { return @__roomId; } set { @__roomId = value; } }
			
			private string @__roomType;
			public string identifier210 { get { return @__roomType; } set { @__roomType = value; } }
			
			private bool @__visible;
			public bool identifier211 { get { return @__visible; } set { @__visible = value; } }
			
			private List<PlayerIOChannel.KeyValuePair> @__roomData;
			
			public List<PlayerIOChannel.KeyValuePair> identifier212 { get { return @__roomData; } set { @__roomData = value; } }
			
			private List<PlayerIOChannel.KeyValuePair> @__joinData;
			
			public List<PlayerIOChannel.KeyValuePair> identifier213 { get { return @__joinData; } set { @__joinData = value; } }
			
			private bool @__isDevRoom;
			public bool identifier214 { get { return @__isDevRoom; } set { @__isDevRoom = value; } }
			
			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (identifier209 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier209);
				}
				if (identifier210 != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(identifier210);
				}
				if (identifier211 != default(bool))
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(identifier211);
				}
				if (identifier212 != null && identifier212.Count > 0)
				  foreach (PlayerIOChannel.KeyValuePair val in identifier212)
				  {
				    if ((object)val != null) {
				      writer.WriteTag(4, WireType.LengthDelimited);
				      writer.WriteMessage(val, sizeCacheId);
				    }
				  }
				if (identifier213 != null && identifier213.Count > 0)
				  foreach (PlayerIOChannel.KeyValuePair val in identifier213)
				  {
				    if ((object)val != null) {
				      writer.WriteTag(5, WireType.LengthDelimited);
				      writer.WriteMessage(val, sizeCacheId);
				    }
				  }
				if (identifier214 != default(bool))
				{
					writer.WriteTag(6, WireType.Varint);
					writer.WriteBool(identifier214);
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
								identifier209 = reader.ReadString();
							else
								throw new InvalidPacketException(1, "RoomId");
							break;
						case 2:
                            if (wireType == WireType.LengthDelimited)
								identifier210 = reader.ReadString();
							else
								throw new InvalidPacketException(2, "RoomType");
							break;
						case 3:
                            if (wireType == WireType.Varint)
								identifier211 = reader.ReadBool();
							else
								throw new InvalidPacketException(3, "Visible");
							break;
						case 4:
                            if (wireType == WireType.LengthDelimited)
							{
								if (identifier212 == null)
									identifier212 = new List<PlayerIOChannel.KeyValuePair>();
								identifier212.Add(reader.ReadMessage<PlayerIOChannel.KeyValuePair>(new PlayerIOChannel.KeyValuePair()));
							}
							else
								throw new InvalidPacketException(4, "RoomData");
							break;
						case 5:
                            if (wireType == WireType.LengthDelimited)
							{
								if (identifier213 == null)
									identifier213 = new List<PlayerIOChannel.KeyValuePair>();
								identifier213.Add(reader.ReadMessage<PlayerIOChannel.KeyValuePair>(new PlayerIOChannel.KeyValuePair()));
							}
							else
								throw new InvalidPacketException(5, "JoinData");
							break;
						case 6:
                            if (wireType == WireType.Varint)
								identifier214 = reader.ReadBool();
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
          
			public int CalculateSize(object sizeCacheId)
			{
				if (@__cachedSizeId == sizeCacheId)
					return @__cachedSize;
				
				int size = 0;
				if (identifier209 != null)
					size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(identifier209);
				if (identifier210 != null)
					size += MessageSize.GetTagSize(2) + MessageSize.GetStringSize(identifier210);
				if (identifier211 != default(bool))
					size += MessageSize.GetTagSize(3) + MessageSize.GetBoolSize(identifier211);
				if (identifier212 != null && identifier212.Count > 0)
				  foreach (PlayerIOChannel.KeyValuePair val in identifier212)
				  {
				    if ((object)val != null)
						size += MessageSize.GetTagSize(4) + MessageSize.GetMessageSize(val, sizeCacheId);
				  }
				if (identifier213 != null && identifier213.Count > 0)
				  foreach (PlayerIOChannel.KeyValuePair val in identifier213)
				  {
				    if ((object)val != null)
						size += MessageSize.GetTagSize(5) + MessageSize.GetMessageSize(val, sizeCacheId);
				  }
				if (identifier214 != default(bool))
					size += MessageSize.GetTagSize(6) + MessageSize.GetBoolSize(identifier214);

				@__cachedSizeId = sizeCacheId;
				@__cachedSize = size;
				return size;
			}
		}
		
		public partial class JoinResult : IMessage
		{
			private string @__roomId;
			public string identifier216 { get { return @__roomId; } set { @__roomId = value; } }
			
			private string @__roomType;
			public string identifier217 { get { return @__roomType; } set { @__roomType = value; } }
			
			private List<PlayerIOChannel.identifier204> @__managerEndpoints;
			
			public List<PlayerIOChannel.identifier204> identifier218 { get { return @__managerEndpoints; } set { @__managerEndpoints = value; } }
			
			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (identifier216 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier216);
				}
				if (identifier217 != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(identifier217);
				}
				if (identifier218 != null && identifier218.Count > 0)
				  foreach (PlayerIOChannel.identifier204 val in identifier218)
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
