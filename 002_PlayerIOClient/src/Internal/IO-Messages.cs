/*
 * Defines protocol-buffer style request and reply messages for a room channel, plus caller classes
 * that send them. Each message writes its non-default fields in ascending field-number order. It
 * reads fields back in a header loop that throws when a known field arrives with the wrong wire
 * type and skips field numbers it does not know. It computes its encoded size with a cache keyed
 * by a caller-supplied id. JoinRoom<T>, ListRooms<T> and SubscribeCall copy their public fields
 * into a request message and pass it to the channel with method number 27, 30 or 40. Each of their
 * instances allows one CallAsync.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PlayerIOClient.Internal.MPB;
using System.Linq;

namespace PlayerIOClient.Internal {
	using IO = PlayerIOChannel;
	using WireFormat = MPB.WireType;
	using Exceptions = MPB.ProtocolErrors;
	using Dictionary = DictionaryConverter;
	
	public abstract partial class PlayerIOChannel {
		public partial class JoinResult: IMessage {
			/// <summary>
			/// cachedSize and cachedSizeId hold the last CalculateSize result and the id it was
			/// computed for. The id is compared by reference, so a stored size is reused only when
			/// the very same id object is passed again.
			/// </summary>
			private Int32 cachedSize = 0;
			private Object cachedSizeId = null;

			/// <summary>
			/// Reads until ReadHeader reports no further field. A repeated RoomId or JoinKey
			/// overwrites the earlier value, while each field-3 entry appends one more endpoint.
			/// </summary>
			public void Deserialize(Reader reader) {
				Int32 fieldNumber;
				WireFormat wireFormat;

				while (reader.ReadHeader(out fieldNumber, out wireFormat)) {
					switch (fieldNumber) {
						case 1: {
							// A known field number with the wrong wire type means the payload does
							// not match this layout, so it throws with the field number and name
							// instead of reading bytes as the wrong type.
							if (wireFormat == WireFormat.LengthDelimited) {
								RoomId = reader.ReadString();
							} else {
								throw new Exceptions.InvalidProtocolBufferException(1, "RoomId");
							}
							break;
						}
						case 2: {
							if (wireFormat == WireFormat.LengthDelimited) {
								JoinKey = reader.ReadString();
							} else {
								throw new Exceptions.InvalidProtocolBufferException(2, "JoinKey");
							}
							break;
						}
						case 3: {
							if (wireFormat == WireFormat.LengthDelimited) {
								// The list is created on the first endpoint and entries are
								// appended, so deserializing into an instance that already holds
								// endpoints adds to them rather than replacing them.
								if (Endpoints == null) { Endpoints = new List<IO.ServerEndpoint>(); }
								Endpoints.Add(reader.ReadMessage(new IO.ServerEndpoint()));
							} else {
								throw new Exceptions.InvalidProtocolBufferException(3, "Endpoints");
							}
							break;
						}
						// Field numbers this class does not handle are passed over using their
						// wire type instead of failing the read.
						default: reader.Skip(fieldNumber, wireFormat); break;
					}
				}
			}

			/// <summary>
			/// Example: the first call with id A sums the parts and stores A. A second call with A
			/// returns that stored sum even if RoomId changed in between, and a call with a new id
			/// B recomputes. After changing fields, callers need a fresh id to get a current size.
			/// </summary>
			public Int32 CalculateSize(Object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) {
					return cachedSize;
				} else {
					Int32 serializedSize = 0;
					if (RoomId != null) {
						serializedSize += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(RoomId);
					}
					if (JoinKey != null) {
						serializedSize += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(JoinKey);
					}
					// Each non-null endpoint adds its own tag plus its message size, computed with
					// the same id so nested messages cache under the same pass. Null entries add
					// nothing.
					if (Endpoints != null) {
						if ((Endpoints).Count > 0) {
							foreach (var sizeItem in Endpoints) {
								if (sizeItem != null) {
									serializedSize += SizeCalculator.GetTagSize(3) + SizeCalculator.GetMessageSize(sizeItem, sizeCacheId);
								}
							}
						}
					}
					cachedSizeId = sizeCacheId;
					cachedSize = serializedSize;
					return serializedSize;
				}
			}
		}

		/// <summary>
		/// Collects join arguments in public fields and sends them as method 27 over Channel. A
		/// subclass supplies Convert to turn the JoinResult into T. Channel must be set before
		/// either call.
		/// </summary>
		public abstract class JoinRoom<T> {
			public IO Channel;
			private Callback<T> onSuccess;

			///<Summary>Id of the room.</Summary>
			public string RoomId;
			///<Summary>The key for the roomtype</Summary>
			public string RoomType;
			///<Summary>Whether the room is visible.</Summary>
			public bool Visible;
			///<Summary>Some additional search data that'll be searchable.</Summary>
			public Dictionary<string, string> RoomData;
			///<Summary>Data sent to the room when a player joins.</Summary>
			public Dictionary<string, string> JoinData;
			///<Summary>Whether this room is a development room</Summary>
			public bool IsDevRoom;

			/// <summary>
			/// Set by the first CallAsync and cleared nowhere in this class, so each instance
			/// serves one asynchronous call. Call neither checks nor sets it.
			/// </summary>
			private bool inUse = false;

			/// <summary>
			/// Implemented by a subclass
			/// </summary>
			/// <param name="output">Output for the call</param>
			/// <returns>The converted value of Output</returns>
			public abstract T Convert(IO.JoinResult output);

			/// <summary>
			/// Synchronous path. It builds the request from the current field values and turns
			/// RoomData and JoinData into the wire list form with DictionaryConverter. It then
			/// hands the channel's returned JoinResult straight to Convert.
			/// </summary>
			public T Call() {
				return Convert(Channel.Call<IO.JoinRoom, IO.JoinResult, PlayerIOError>(27, new IO.JoinRoom {
					RoomId = RoomId,
					RoomType = RoomType,
					Visible = Visible,
					RoomData = Dictionary.Convert(RoomData),
					JoinData = Dictionary.Convert(JoinData),
					IsDevRoom = IsDevRoom
				}));
			}

			/// <summary>
			/// Errors are passed to onError directly. Success is routed through the private success
			/// method so that Convert runs before the caller's callback.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				// The flag is checked and set before the request is sent, so a second CallAsync on
				// this instance throws whether or not the first has finished.
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					
					Channel.Call(
						27,
						new IO.JoinRoom {
							RoomId = RoomId,
							RoomType = RoomType,
							Visible = Visible,
							RoomData = Dictionary.Convert(RoomData),
							JoinData = Dictionary.Convert(JoinData),
							IsDevRoom = IsDevRoom
						},
						new Callback<IO.JoinResult>(success),
						onError
					);
				} else {
					throw(new Exception("Caller already in use"));
				}
			}

			/// <summary>
			/// Convert runs even when onSuccess is null; only the callback invocation is guarded.
			/// </summary>
			private void success(IO.JoinResult output) {
				T result = Convert(output);
				if (onSuccess != null) onSuccess(result);
			}
		}
		/// <summary>
		/// Listing request with room type, repeated search criteria pairs, result limit, offset and
		/// a dev-room flag as fields 1 to 5. The private fields start at their defaults, so
		/// searchCriteria is null until set.
		/// </summary>
		public class ListRooms: IMessage {
			private Int32 cachedSize = 0;
			private Object cachedSizeId = null;

			private System.String roomType;
			private System.Collections.Generic.List<IO.KeyValuePair> searchCriteria;
			private System.Int32 resultLimit;
			private System.Int32 resultOffset;
			private System.Boolean onlyDevRooms;

			public String RoomType {
				get { return roomType; }
				set { roomType = value; }
			}

			public System.Collections.Generic.List<IO.KeyValuePair> SearchCriteria {
				get { return searchCriteria; }
				set { searchCriteria = value; }
			}

			public Int32 ResultLimit {
				get { return resultLimit; }
				set { resultLimit = value; }
			}

			public Int32 ResultOffset {
				get { return resultOffset; }
				set { resultOffset = value; }
			}

			public Boolean OnlyDevRooms {
				get { return onlyDevRooms; }
				set { onlyDevRooms = value; }
			}

			/// <summary>
			/// Omits default values: a null RoomType, zero ResultLimit or ResultOffset, or false
			/// OnlyDevRooms produce no bytes. Example: ResultLimit 10 with everything else default
			/// writes only tag 3 as a varint followed by 10. Reading that back leaves the other
			/// fields at their defaults, so the round trip gives the same values.
			/// </summary>
			public void Serialize(Writer writer, Object sizeCacheId) {
				if (RoomType != null) {
					writer.WriteTag(1, WireFormat.LengthDelimited);
					writer.WriteString(RoomType);
				}
				if (SearchCriteria != null) {
					// Each non-null criterion is written as its own field-2 entry. Null items are
					// dropped and an empty list writes nothing, so a reader cannot tell an empty
					// list from a null one.
					if ((SearchCriteria).Count > 0) {
						foreach (var serializeItem in SearchCriteria) {
							if (serializeItem != null) {
								writer.WriteTag(2, WireFormat.LengthDelimited);
								writer.WriteMessage(serializeItem, sizeCacheId);
							}
						}
					}
				}
				if (ResultLimit != 0) {
					writer.WriteTag(3, WireFormat.Varint);
					writer.WriteInt32(ResultLimit);
				}
				if (ResultOffset != 0) {
					writer.WriteTag(4, WireFormat.Varint);
					writer.WriteInt32(ResultOffset);
				}
				if (OnlyDevRooms != false) {
					writer.WriteTag(5, WireFormat.Varint);
					writer.WriteBool(OnlyDevRooms);
				}
			}

			/// <summary>
			/// Mirrors Serialize: fields 3 to 5 must arrive as Varint, and RoomType and criteria as
			/// LengthDelimited. Any mismatch throws.
			/// </summary>
			public void Deserialize(Reader reader) {
				Int32 fieldNumber;
				WireFormat wireFormat;

				while (reader.ReadHeader(out fieldNumber, out wireFormat)) {
					switch (fieldNumber) {
						case 1: {
							if (wireFormat == WireFormat.LengthDelimited) {
								RoomType = reader.ReadString();
							} else {
								throw new Exceptions.InvalidProtocolBufferException(1, "RoomType");
							}
							break;
						}
						case 2: {
							if (wireFormat == WireFormat.LengthDelimited) {
								// Criteria accumulate in arrival order, one KeyValuePair per
								// field-2 entry.
								if (SearchCriteria == null) { SearchCriteria = new List<IO.KeyValuePair>(); }
								SearchCriteria.Add(reader.ReadMessage(new IO.KeyValuePair()));
							} else {
								throw new Exceptions.InvalidProtocolBufferException(2, "SearchCriteria");
							}
							break;
						}
						case 3: {
							if (wireFormat == WireFormat.Varint) {
								ResultLimit = reader.ReadInt32();
							} else {
								throw new Exceptions.InvalidProtocolBufferException(3, "ResultLimit");
							}
							break;
						}
						case 4: {
							if (wireFormat == WireFormat.Varint) {
								ResultOffset = reader.ReadInt32();
							} else {
								throw new Exceptions.InvalidProtocolBufferException(4, "ResultOffset");
							}
							break;
						}
						case 5: {
							if (wireFormat == WireFormat.Varint) {
								OnlyDevRooms = reader.ReadBool();
							} else {
								throw new Exceptions.InvalidProtocolBufferException(5, "OnlyDevRooms");
							}
							break;
						}
						default: reader.Skip(fieldNumber, wireFormat); break;
					}
				}
			}

			/// <summary>
			/// Counts exactly the parts Serialize writes, using the same null, zero and false
			/// checks, so a size and the bytes written for the same field values agree. The cached
			/// result follows the same id rule as JoinResult.CalculateSize.
			/// </summary>
			public Int32 CalculateSize(Object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) {
					return cachedSize;
				} else {
					Int32 serializedSize = 0;
					if (RoomType != null) {
						serializedSize += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(RoomType);
					}
					if (SearchCriteria != null) {
						if ((SearchCriteria).Count > 0) {
							foreach (var sizeItem in SearchCriteria) {
								if (sizeItem != null) {
									serializedSize += SizeCalculator.GetTagSize(2) + SizeCalculator.GetMessageSize(sizeItem, sizeCacheId);
								}
							}
						}
					}
					// A zero limit or offset contributes nothing, matching its omission in
					// Serialize.
					if (ResultLimit != 0) {
						serializedSize += SizeCalculator.GetTagSize(3) + SizeCalculator.GetInt32Size(ResultLimit);
					}
					if (ResultOffset != 0) {
						serializedSize += SizeCalculator.GetTagSize(4) + SizeCalculator.GetInt32Size(ResultOffset);
					}
					if (OnlyDevRooms != false) {
						serializedSize += SizeCalculator.GetTagSize(5) + SizeCalculator.GetBoolSize(OnlyDevRooms);
					}
					cachedSizeId = sizeCacheId;
					cachedSize = serializedSize;
					return serializedSize;
				}
			}
		}
		/// <summary>
		/// Listing reply holding a single repeated field 1 of RoomInfo entries. rooms starts as
		/// null.
		/// </summary>
		public class ListRoomsResult: IMessage {
			private Int32 cachedSize = 0;
			private Object cachedSizeId = null;

			private System.Collections.Generic.List<IO.RoomInfo> rooms;

			public System.Collections.Generic.List<IO.RoomInfo> Rooms {
				get { return rooms; }
				set { rooms = value; }
			}

			/// <summary>
			/// A null or empty Rooms list writes no bytes at all, which is the same encoding as
			/// NoResult.
			/// </summary>
			public void Serialize(Writer writer, Object sizeCacheId) {
				if (Rooms != null) {
					if ((Rooms).Count > 0) {
						foreach (var serializeItem in Rooms) {
							if (serializeItem != null) {
								writer.WriteTag(1, WireFormat.LengthDelimited);
								writer.WriteMessage(serializeItem, sizeCacheId);
							}
						}
					}
				}
			}

			public void Deserialize(Reader reader) {
				Int32 fieldNumber;
				WireFormat wireFormat;

				while (reader.ReadHeader(out fieldNumber, out wireFormat)) {
					switch (fieldNumber) {
						case 1: {
							if (wireFormat == WireFormat.LengthDelimited) {
								// A reply with no rooms never reaches this line, so Rooms stays
								// null on a fresh instance rather than becoming an empty list.
								if (Rooms == null) { Rooms = new List<IO.RoomInfo>(); }
								Rooms.Add(reader.ReadMessage(new IO.RoomInfo()));
							} else {
								throw new Exceptions.InvalidProtocolBufferException(1, "Rooms");
							}
							break;
						}
						default: reader.Skip(fieldNumber, wireFormat); break;
					}
				}
			}

			public Int32 CalculateSize(Object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) {
					return cachedSize;
				} else {
					Int32 serializedSize = 0;
					if (Rooms != null) {
						if ((Rooms).Count > 0) {
							foreach (var sizeItem in Rooms) {
								if (sizeItem != null) {
									// Each room adds tag 1 plus its own nested size.
									// RoomInfo.CalculateSize caches that size under the same id.
									serializedSize += SizeCalculator.GetTagSize(1) + SizeCalculator.GetMessageSize(sizeItem, sizeCacheId);
								}
							}
						}
					}
					cachedSizeId = sizeCacheId;
					cachedSize = serializedSize;
					return serializedSize;
				}
			}
		}
		/// <summary>
		/// One room entry: field 1 Id, 2 RoomType, 3 OnlineUsers and 4 repeated RoomData pairs. The
		/// private fields are declared in a different order, but the wire order follows the field
		/// numbers.
		/// </summary>
		public class RoomInfo: IMessage {
			private System.Int32 onlineUsers;
			private System.String roomType;
			private System.String id;
			private System.Collections.Generic.List<IO.KeyValuePair> roomData;

			public String Id {
				get { return id; }
				set { id = value; }
			}

			public String RoomType {
				get { return roomType; }
				set { roomType = value; }
			}

			public Int32 OnlineUsers {
				get { return onlineUsers; }
				set { onlineUsers = value; }
			}

			public System.Collections.Generic.List<IO.KeyValuePair> RoomData {
				get { return roomData; }
				set { roomData = value; }
			}

			/// <summary>
			/// An OnlineUsers of 0 is not written; the decoded 0 comes only from the int default.
			/// </summary>
			public void Serialize(Writer writer, Object sizeCacheId) {
				if (Id != null) {
					writer.WriteTag(1, WireFormat.LengthDelimited);
					writer.WriteString(Id);
				}
				if (RoomType != null) {
					writer.WriteTag(2, WireFormat.LengthDelimited);
					writer.WriteString(RoomType);
				}
				if (OnlineUsers != 0) {
					writer.WriteTag(3, WireFormat.Varint);
					writer.WriteInt32(OnlineUsers);
				}
				// Room data pairs are written one per non-null item, each with its own tag 4.
				if (RoomData != null) {
					if ((RoomData).Count > 0) {
						foreach (var serializeItem in RoomData) {
							if (serializeItem != null) {
								writer.WriteTag(4, WireFormat.LengthDelimited);
								writer.WriteMessage(serializeItem, sizeCacheId);
							}
						}
					}
				}
			}

			/// <summary>
			/// Same header loop as the other messages: strings and RoomData need LengthDelimited
			/// and OnlineUsers needs Varint.
			/// </summary>
			public void Deserialize(Reader reader) {
				Int32 fieldNumber;
				WireFormat wireFormat;

				while (reader.ReadHeader(out fieldNumber, out wireFormat)) {
					switch (fieldNumber) {
						case 1: {
							if (wireFormat == WireFormat.LengthDelimited) {
								Id = reader.ReadString();
							} else {
								throw new Exceptions.InvalidProtocolBufferException(1, "Id");
							}
							break;
						}
						case 2: {
							if (wireFormat == WireFormat.LengthDelimited) {
								RoomType = reader.ReadString();
							} else {
								throw new Exceptions.InvalidProtocolBufferException(2, "RoomType");
							}
							break;
						}
						case 3: {
							if (wireFormat == WireFormat.Varint) {
								OnlineUsers = reader.ReadInt32();
							} else {
								throw new Exceptions.InvalidProtocolBufferException(3, "OnlineUsers");
							}
							break;
						}
						case 4: {
							if (wireFormat == WireFormat.LengthDelimited) {
								if (RoomData == null) { RoomData = new List<IO.KeyValuePair>(); }
								RoomData.Add(reader.ReadMessage(new IO.KeyValuePair()));
							} else {
								throw new Exceptions.InvalidProtocolBufferException(4, "RoomData");
							}
							break;
						}
						default: reader.Skip(fieldNumber, wireFormat); break;
					}
				}
			}

			/// <summary>
			/// Same per-id size cache as the other messages. It is declared after Deserialize here,
			/// which does not change behaviour.
			/// </summary>
			private Int32 cachedSize = 0;
			private Object cachedSizeId = null;

			/// <summary>
			/// Example: with Id set, RoomType null, OnlineUsers 0 and RoomData empty, only tag 1
			/// plus the string size of Id is counted.
			/// </summary>
			public Int32 CalculateSize(Object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) {
					return cachedSize;
				} else {
					Int32 serializedSize = 0;
					if (Id != null) {
						serializedSize += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(Id);
					}
					if (RoomType != null) {
						serializedSize += SizeCalculator.GetTagSize(2) + SizeCalculator.GetStringSize(RoomType);
					}
					if (OnlineUsers != 0) {
						serializedSize += SizeCalculator.GetTagSize(3) + SizeCalculator.GetInt32Size(OnlineUsers);
					}
					if (RoomData != null) {
						if ((RoomData).Count > 0) {
							foreach (var sizeItem in RoomData) {
								if (sizeItem != null) {
									serializedSize += SizeCalculator.GetTagSize(4) + SizeCalculator.GetMessageSize(sizeItem, sizeCacheId);
								}
							}
						}
					}
					cachedSizeId = sizeCacheId;
					cachedSize = serializedSize;
					return serializedSize;
				}
			}
		}
		/// <summary>
		/// Sends method 30 with the listing arguments and hands the ListRoomsResult to the subclass
		/// Convert. Channel must be set first.
		/// </summary>
		public abstract class ListRooms<T> {
			public IO Channel;
			private Callback<T> onSuccess;

			///<Summary>The type of rooms to list</Summary>
			public string RoomType;
			///<Summary>Search criteria</Summary>
			public Dictionary<string, string> SearchCriteria;
			///<Summary>The max amount of rooms to return</Summary>
			public int ResultLimit;
			///<Summary>Offset. This parameter is used for paging.</Summary>
			public int ResultOffset;
			///<Summary>Whether or not to list only development rooms</Summary>
			public bool OnlyDevRooms;

			/// <summary>
			/// Same single-use rule as JoinRoom&lt;T&gt;: set by the first CallAsync and never
			/// cleared here.
			/// </summary>
			private bool inUse = false;

			/// <summary>
			/// Implemented by a subclass
			/// </summary>
			/// <param name="output">Output for the call</param>
			/// <returns>The converted value of Output</returns>
			public abstract T Convert(IO.ListRoomsResult output);

			/// <summary>
			/// SearchCriteria is converted to key/value pairs by DictionaryConverter. A ResultLimit
			/// or ResultOffset of 0 is left out of the encoded request by ListRooms.Serialize.
			/// </summary>
			public T Call() {
				return Convert(Channel.Call<IO.ListRooms, IO.ListRoomsResult, PlayerIOError>(30, new IO.ListRooms {
					RoomType = RoomType,
					SearchCriteria = Dictionary.Convert(SearchCriteria),
					ResultLimit = ResultLimit,
					ResultOffset = ResultOffset,
					OnlyDevRooms = OnlyDevRooms
				}));
			}

			/// <summary>
			/// The request is built the same way as in Call. Success goes through success so
			/// Convert runs before the callback, and errors go straight to onError.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;

					Channel.Call(
						30,
						new IO.ListRooms {
							RoomType = RoomType,
							SearchCriteria = Dictionary.Convert(SearchCriteria),
							ResultLimit = ResultLimit,
							ResultOffset = ResultOffset,
							OnlyDevRooms = OnlyDevRooms
						},
						new Callback<IO.ListRoomsResult>(success),
						onError
					);
				} else {
					throw(new Exception("Caller already in use"));
				}
			}

			/// <summary>
			/// Convert runs even without a callback; only the onSuccess invocation is guarded.
			/// </summary>
			private void success(IO.ListRoomsResult output) {
				T result = Convert(output);
				if (onSuccess != null) onSuccess(result);
			}
		}

		/// <summary>
		/// Room update message: field 1 ExtendedRoomId, 2 NewPlayerCount and 3 Closed, with the
		/// same default-omission rules as the other messages.
		/// </summary>
		public class Subscribe: IMessage {
			private System.Boolean closed;
			private System.Int32 newPlayerCount;
			private System.String extendedRoomId;

			public String ExtendedRoomId {
				get { return extendedRoomId; }
				set { extendedRoomId = value; }
			}

			public Int32 NewPlayerCount {
				get { return newPlayerCount; }
				set { newPlayerCount = value; }
			}

			public Boolean Closed {
				get { return closed; }
				set { closed = value; }
			}

			/// <summary>
			/// Closed false and NewPlayerCount 0 are not written. On the wire, a count update to 0
			/// therefore looks the same as sending no count.
			/// </summary>
			public void Serialize(Writer writer, Object sizeCacheId) {
				if (ExtendedRoomId != null) {
					writer.WriteTag(1, WireFormat.LengthDelimited);
					writer.WriteString(ExtendedRoomId);
				}
				if (NewPlayerCount != 0) {
					writer.WriteTag(2, WireFormat.Varint);
					writer.WriteInt32(NewPlayerCount);
				}
				if (Closed != false) {
					writer.WriteTag(3, WireFormat.Varint);
					writer.WriteBool(Closed);
				}
			}

			/// <summary>
			/// Reads the three fields with the same wire-type checks; a repeated field keeps its
			/// last value.
			/// </summary>
			public void Deserialize(Reader reader) {
				Int32 fieldNumber;
				WireFormat wireFormat;

				while (reader.ReadHeader(out fieldNumber, out wireFormat)) {
					switch (fieldNumber) {
						case 1: {
							if (wireFormat == WireFormat.LengthDelimited) {
								ExtendedRoomId = reader.ReadString();
							} else {
								throw new Exceptions.InvalidProtocolBufferException(1, "ExtendedRoomId");
							}
							break;
						}
						case 2: {
							if (wireFormat == WireFormat.Varint) {
								NewPlayerCount = reader.ReadInt32();
							} else {
								throw new Exceptions.InvalidProtocolBufferException(2, "NewPlayerCount");
							}
							break;
						}
						case 3: {
							if (wireFormat == WireFormat.Varint) {
								Closed = reader.ReadBool();
							} else {
								throw new Exceptions.InvalidProtocolBufferException(3, "Closed");
							}
							break;
						}
						default: reader.Skip(fieldNumber, wireFormat); break;
					}
				}
			}

			private Int32 cachedSize = 0;
			private Object cachedSizeId = null;

			/// <summary>
			/// Sizes the same three optional parts that Serialize writes, each only when it differs
			/// from its default.
			/// </summary>
			public Int32 CalculateSize(Object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) {
					return cachedSize;
				} else {
					Int32 serializedSize = 0;
					if (ExtendedRoomId != null) {
						serializedSize += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(ExtendedRoomId);
					}
					if (NewPlayerCount != 0) {
						serializedSize += SizeCalculator.GetTagSize(2) + SizeCalculator.GetInt32Size(NewPlayerCount);
					}
					if (Closed != false) {
						serializedSize += SizeCalculator.GetTagSize(3) + SizeCalculator.GetBoolSize(Closed);
					}
					cachedSizeId = sizeCacheId;
					cachedSize = serializedSize;
					return serializedSize;
				}
			}
		}
		/// <summary>
		/// Empty message for calls with no reply data. It writes no bytes, reads by skipping every
		/// field, and always has size 0.
		/// </summary>
		public class NoResult: IMessage {
			private Int32 cachedSize = 0;
			private Object cachedSizeId = null;

			public void Serialize(Writer writer, Object sizeCacheId) {
			}

			public void Deserialize(Reader reader) {
				Int32 fieldNumber;
				WireFormat wireFormat;

				// Every field falls to the default branch, so any well-formed payload is consumed
				// and discarded without error.
				while (reader.ReadHeader(out fieldNumber, out wireFormat)) {
					switch (fieldNumber) {
						default: reader.Skip(fieldNumber, wireFormat); break;
					}
				}
			}

			/// <summary>
			/// Stores and returns 0 for a new id. Because the size is constant, the cache never
			/// changes the result.
			/// </summary>
			public Int32 CalculateSize(Object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) {
					return cachedSize;
				} else {
					Int32 serializedSize = 0;
					cachedSizeId = sizeCacheId;
					cachedSize = serializedSize;
					return serializedSize;
				}
			}
		}
		/// <summary>
		/// Sends a Subscribe as method 40 and expects NoResult. It is not generic and has no
		/// Convert, so success only signals completion.
		/// </summary>
		public class SubscribeCall {
			public IO Channel;
			private Callback onSuccess;

			///<Summary>The extended room id</Summary>
			public string ExtendedRoomId;
			///<Summary>An update to the number of players in the room</Summary>
			public int NewPlayerCount;
			///<Summary>Whether the room was closed</Summary>
			public bool Closed;

			/// <summary>
			/// Set by the first CallAsync and never cleared in this class, so each instance allows
			/// one asynchronous call.
			/// </summary>
			private bool inUse = false;

			/// <summary>
			/// Builds the request from the current fields and discards the NoResult reply. It does
			/// not check or set inUse.
			/// </summary>
			public void Call() {
				Channel.Call<IO.Subscribe, IO.NoResult, PlayerIOError>(40, new IO.Subscribe {
					ExtendedRoomId = ExtendedRoomId,
					NewPlayerCount = NewPlayerCount,
					Closed = Closed
				});
			}

			/// <summary>
			/// Success goes through the private success method, which drops the empty reply. Errors
			/// go straight to onError.
			/// </summary>
			public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;

					Channel.Call(
						40,
						new IO.Subscribe {
							ExtendedRoomId = ExtendedRoomId,
							NewPlayerCount = NewPlayerCount,
							Closed = Closed
						},
						new Callback<IO.NoResult>(success),
						onError
					);
				} else {
					throw(new Exception("Caller already in use"));
				}
			}

			/// <summary>
			/// The reply carries no data and is ignored; only the optional callback runs.
			/// </summary>
			private void success(IO.NoResult output) {
				if (onSuccess != null) onSuccess();
			}
		}

		public partial class LogItemArgs: IMessage {
			/// <summary>
			/// Log entry with source, error, details and stack trace as string fields 1 to 4, and
			/// repeated extra data pairs as field 5.
			/// </summary>
			private System.String source;
			private System.String error;
			private System.String details;
			private System.String stacktrace;
			private System.Collections.Generic.List<IO.KeyValuePair> extraData;

			public String Source {
				get { return source; }
				set { source = value; }
			}

			public String Error {
				get { return error; }
				set { error = value; }
			}

			public String Details {
				get { return details; }
				set { details = value; }
			}

			public String Stacktrace {
				get { return stacktrace; }
				set { stacktrace = value; }
			}

			public System.Collections.Generic.List<IO.KeyValuePair> ExtraData {
				get { return extraData; }
				set { extraData = value; }
			}

			/// <summary>
			/// Each null string is skipped, so only the parts that are set are written. Extra data
			/// pairs go out one per non-null item, each with tag 5.
			/// </summary>
			public void Serialize(Writer writer, Object sizeCacheId) {
				if (Source != null) {
					writer.WriteTag(1, WireFormat.LengthDelimited);
					writer.WriteString(Source);
				}
				if (Error != null) {
					writer.WriteTag(2, WireFormat.LengthDelimited);
					writer.WriteString(Error);
				}
				if (Details != null) {
					writer.WriteTag(3, WireFormat.LengthDelimited);
					writer.WriteString(Details);
				}
				if (Stacktrace != null) {
					writer.WriteTag(4, WireFormat.LengthDelimited);
					writer.WriteString(Stacktrace);
				}
				if (ExtraData != null) {
					if ((ExtraData).Count > 0) {
						foreach (var serializeItem in ExtraData) {
							if (serializeItem != null) {
								writer.WriteTag(5, WireFormat.LengthDelimited);
								writer.WriteMessage(serializeItem, sizeCacheId);
							}
						}
					}
				}
			}

			/// <summary>
			/// Same header loop as the other messages: all five fields must be LengthDelimited.
			/// Repeated ExtraData entries are appended in arrival order to a list created on first
			/// use.
			/// </summary>
			public void Deserialize(Reader reader) {
				Int32 fieldNumber;
				WireFormat wireFormat;

				while (reader.ReadHeader(out fieldNumber, out wireFormat)) {
					switch (fieldNumber) {
						case 1: {
							if (wireFormat == WireFormat.LengthDelimited) {
								Source = reader.ReadString();
							} else {
								throw new Exceptions.InvalidProtocolBufferException(1, "Source");
							}
							break;
						}
						case 2: {
							if (wireFormat == WireFormat.LengthDelimited) {
								Error = reader.ReadString();
							} else {
								throw new Exceptions.InvalidProtocolBufferException(2, "Error");
							}
							break;
						}
						case 3: {
							if (wireFormat == WireFormat.LengthDelimited) {
								Details = reader.ReadString();
							} else {
								throw new Exceptions.InvalidProtocolBufferException(3, "Details");
							}
							break;
						}
						case 4: {
							if (wireFormat == WireFormat.LengthDelimited) {
								Stacktrace = reader.ReadString();
							} else {
								throw new Exceptions.InvalidProtocolBufferException(4, "Stacktrace");
							}
							break;
						}
						case 5: {
							if (wireFormat == WireFormat.LengthDelimited) {
								if (ExtraData == null) { ExtraData = new List<IO.KeyValuePair>(); }
								ExtraData.Add(reader.ReadMessage(new IO.KeyValuePair()));
							} else {
								throw new Exceptions.InvalidProtocolBufferException(5, "ExtraData");
							}
							break;
						}
						default: reader.Skip(fieldNumber, wireFormat); break;
					}
				}
			}
		}
	}
}
