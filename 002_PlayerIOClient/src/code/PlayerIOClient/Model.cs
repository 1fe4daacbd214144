/*
 * Defines request and response messages for vault and coin calls, plus generic caller classes that
 * send those requests over the channel. Each message writes its non-default properties to a Writer
 * as numbered, wire-typed fields, rebuilds itself from a Reader, and caches its encoded size per
 * sizeCacheId. Each caller copies its public fields into a fresh input message and passes it to
 * Channel.Call with a fixed numeric method id. The matching output message comes back and goes
 * through the subclass's Convert to become T. Nested messages receive the same sizeCacheId as
 * their parent, so one id can stand for one size-then-write pass.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient.Internal.MPB;

//---------------------------------
//       Generated File
//---------------------------------

namespace PlayerIOClient.Internal {
	using Runtime = PlayerIOChannel;
	using WireFormat = MPB.MessageSize;
	using Serializer = MPB.ProtocolErrors;
	
	public abstract partial class PlayerIOChannel {
		
		/// <summary>
		/// Caller for method 160, which sends a ReadPaymentHistoryArgs built from Page and PageSize
		/// and gets back a ReadPaymentHistoryOutput. Subclasses choose the result type by
		/// implementing Convert. Channel must be assigned before either call method is used.
		/// </summary>
		public abstract class GetCoins<T> {
			public Runtime Channel;
			
			/// <summary>
			/// Stored by CallAsync so that success, which the channel invokes, knows where to
			/// forward the converted result.
			/// </summary>
			private Callback<T> onSuccess = null;
			
			/// <summary>
			/// Read on every call rather than captured once, so changing Page between Call
			/// invocations requests a different page with the same instance.
			/// </summary>
			public uint Page;
			public uint PageSize;
			
			public abstract T Convert(Runtime.ReadPaymentHistoryOutput output);
			
			/// <summary>
			/// Blocking form: the three-type-argument Channel.Call overload returns the output
			/// directly, and Convert's result is returned as is; this path neither checks nor sets
			/// inUse.
			/// </summary>
			public T Call() {
				return Convert(Channel.Call<Runtime.ReadPaymentHistoryArgs, Runtime.ReadPaymentHistoryOutput, PlayerIOError>(160, new Runtime.ReadPaymentHistoryArgs(){
				    Page=Page, PageSize=PageSize
				  }));
			}
			
			/// <summary>
			/// Asynchronous form, with at most one per instance. The code shown never clears inUse,
			/// so a second CallAsync on the same object throws "Caller already in use" even after
			/// the first has finished.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				if (!inUse) {
					// Set before the request is issued, so a CallAsync made while this one is
					// still being set up is refused rather than replacing onSuccess.
					inUse = true;
					this.onSuccess = onSuccess;
					// The private success method is registered as the channel's success callback
					// so that Convert runs before the user's callback; onError is handed over
					// unchanged, so errors reach the caller without passing through Convert.
					Channel.Call<Runtime.ReadPaymentHistoryArgs, Runtime.ReadPaymentHistoryOutput, PlayerIOError>(160, new Runtime.ReadPaymentHistoryArgs(){
					    Page=Page, PageSize=PageSize
					  }
					, success, onError);
				} else
					throw new Exception("Caller already in use");
			}
			
			/// <summary>
			/// Convert runs even when onSuccess is null, and its result is then dropped.
			/// </summary>
			private void success(Runtime.ReadPaymentHistoryOutput output) {
				T packed = Convert(output);
				if(onSuccess != null) onSuccess(packed);
			}
			
			private bool inUse = false;
		}
		
		/// <summary>
		/// Request for method 163 with one optional string at field 1. A null LastVersion produces
		/// an empty message.
		/// </summary>
		public class getVaultVersionInput : PlayerIOClient.Internal.MPB.Message {
			private string _LastVersion;
			public string LastVersion { get { return _LastVersion; } set { _LastVersion = value; } }
			
			/// <summary>
			/// sizeCacheId is unused here because there is no nested message. An empty string is
			/// still written, as a tag plus a zero-length string; only null is omitted.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
				if (LastVersion != null) {
						writer.WriteTag(1, WireType.LengthDelimited);
						writer.WriteString(LastVersion);
				}
			}
			
			/// <summary>
			/// Reads headers until ReadHeader reports none remain. A known field number with the
			/// wrong wire type throws MissingFieldException; unknown field numbers are skipped. A
			/// repeated field 1 overwrites the earlier value.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
				int field; 
				WireType type;
				while (reader.ReadHeader(out field, out type)) {
					switch (field) {
					case 1: 
						if(type == WireType.LengthDelimited)
							LastVersion = reader.ReadString();
						else
							throw new Serializer.MissingFieldException(1, "LastVersion");
						// Returns to the loop before the shared Skip below, so Skip only runs for
						// field numbers the switch does not handle.
						continue;
					}
					reader.Skip(field, type);
				}
			}
			
			/// <summary>
			/// Size cache keyed by reference identity of the caller's id object. Both fields start
			/// null and 0.
			/// </summary>
			private object cachedSizeId = null; private int cachedSize = 0;
			/// <summary>
			/// If sizeCacheId is the same reference as last time, the stored total is returned and
			/// the properties are not looked at again. Editing a property and asking again with the
			/// same id therefore returns the old size. A null id on a new instance matches the
			/// initial null and yields 0.
			/// </summary>
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int totalSize = 0;
				
				if (LastVersion != null) {
					totalSize += WireFormat.GetTagSize(1) + WireFormat.GetStringSize(LastVersion);
				}
				// The id and total are stored together so later calls with this id skip the
				// computation.
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		
		/// <summary>
		/// Response of method 163: a single optional VaultContents at field 1.
		/// </summary>
		public class getVaultVersionOutput : PlayerIOClient.Internal.MPB.Message {
			private PlayerIOClient.Internal.PlayerIOChannel.VaultContents _VaultContents;
			public PlayerIOClient.Internal.PlayerIOChannel.VaultContents VaultContents { get { return _VaultContents; } set { _VaultContents = value; } }
			
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
				if (VaultContents != null) {
						writer.WriteTag(1, WireType.LengthDelimited);
						// The nested message gets the same sizeCacheId that was used when sizes
						// were computed, so its cached size can be matched for this pass.
						writer.WriteMessage(VaultContents, sizeCacheId);
				}
			}
			
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
				int field; 
				WireType type;
				while (reader.ReadHeader(out field, out type)) {
					switch (field) {
					case 1: 
						if(type == WireType.LengthDelimited)
							VaultContents = (PlayerIOClient.Internal.PlayerIOChannel.VaultContents)reader.ReadMessage(new PlayerIOClient.Internal.PlayerIOChannel.VaultContents());
						else
							throw new Serializer.MissingFieldException(1, "VaultContents");
						continue;
					}
					reader.Skip(field, type);
				}
			}
			
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int totalSize = 0;
				
				if (VaultContents != null) {
					// Delegates to the nested message's size, which fills that message's own cache
					// under the same id.
					totalSize += WireFormat.GetTagSize(1) + WireFormat.GetMessageSize(VaultContents, sizeCacheId);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		
		/// <summary>
		/// Vault snapshot made of a version string (field 1), a signed coin count (field 2) and a
		/// repeated list of VaultItem (field 3). Several outputs in this document reuse it.
		/// </summary>
		public class VaultContents : PlayerIOClient.Internal.MPB.Message {
			private string _Version;
			public string Version { get { return _Version; } set { _Version = value; } }
			
			private int _Coins;
			public int Coins { get { return _Coins; } set { _Coins = value; } }
			
			private List<PlayerIOClient.Internal.PlayerIOChannel.VaultItem> _Items;
			public List<PlayerIOClient.Internal.PlayerIOChannel.VaultItem> Items { get { return _Items; } set { _Items = value; } }
			
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
				if (Version != null) {
						writer.WriteTag(1, WireType.LengthDelimited);
						writer.WriteString(Version);
				}
				// Zero coins is never written, so a reader that receives no field 2 keeps the
				// default 0; negative counts are written through WriteInt32.
				if (Coins != 0) {
						writer.WriteTag(2, WireType.Varint);
						writer.WriteInt32(Coins);
				}
				// Each non-null item is written as its own field-3 entry. Null entries are
				// dropped, so [a, null, b] produces two entries and reads back as two items.
				if (Items != null && Items.Count > 0) {
					foreach(PlayerIOClient.Internal.PlayerIOChannel.VaultItem p in Items){
						if(p != null) {
						  writer.WriteTag(3, WireType.LengthDelimited);
						  writer.WriteMessage(p, sizeCacheId);
						}
					}
				}
			}
			
			/// <summary>
			/// Field 3 may appear any number of times, and each occurrence appends one item in
			/// stream order.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
				int field; 
				WireType type;
				while (reader.ReadHeader(out field, out type)) {
					switch (field) {
					case 1: 
						if(type == WireType.LengthDelimited)
							Version = reader.ReadString();
						else
							throw new Serializer.MissingFieldException(1, "Version");
						continue;
					case 2: 
						if(type == WireType.Varint)
							Coins = reader.ReadInt32();
						else
							throw new Serializer.MissingFieldException(2, "Coins");
						continue;
					case 3: 
						if(type == WireType.LengthDelimited) {
							// The list is created on the first item only. When no field 3 is
							// present, Items stays null instead of becoming an empty list.
							if (Items == null) Items = new List<PlayerIOClient.Internal.PlayerIOChannel.VaultItem>();
							Items.Add((PlayerIOClient.Internal.PlayerIOChannel.VaultItem)reader.ReadMessage(new PlayerIOClient.Internal.PlayerIOChannel.VaultItem()));
						} else
							throw new Serializer.MissingFieldException(3, "Items");
						continue;
					}
					reader.Skip(field, type);
				}
			}
			
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int totalSize = 0;
				
				if (Version != null) {
					totalSize += WireFormat.GetTagSize(1) + WireFormat.GetStringSize(Version);
				}
				if (Coins != 0) {
					totalSize += WireFormat.GetTagSize(2) + WireFormat.GetInt32Size(Coins);
				}
				// Mirrors Serialize: with items [a, null, b] the total adds tag(3)+size(a) and
				// tag(3)+size(b) and skips the null, so the count matches what is written.
				if (Items != null && Items.Count > 0) {
					foreach (PlayerIOClient.Internal.PlayerIOChannel.VaultItem p in Items) {
					  if(p != null) totalSize += WireFormat.GetTagSize(3) + WireFormat.GetMessageSize(p, sizeCacheId);
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		
		/// <summary>
		/// One vault entry: Id (field 1), ItemKey (field 2), PurchaseDate as a 64-bit integer
		/// (field 3) and repeated ObjectProperty entries (field 4).
		/// </summary>
		public class VaultItem : PlayerIOClient.Internal.MPB.Message {
			private string _Id;
			public string Id { get { return _Id; } set { _Id = value; } }
			
			private string _ItemKey;
			public string ItemKey { get { return _ItemKey; } set { _ItemKey = value; } }
			
			private long _PurchaseDate;
			public long PurchaseDate { get { return _PurchaseDate; } set { _PurchaseDate = value; } }
			
			private List<PlayerIOClient.Internal.PlayerIOChannel.ObjectProperty> _Properties;
			public List<PlayerIOClient.Internal.PlayerIOChannel.ObjectProperty> Properties { get { return _Properties; } set { _Properties = value; } }
			
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
				if (Id != null) {
						writer.WriteTag(1, WireType.LengthDelimited);
						writer.WriteString(Id);
				}
				if (ItemKey != null) {
						writer.WriteTag(2, WireType.LengthDelimited);
						writer.WriteString(ItemKey);
				}
				// A PurchaseDate of 0 is left out and reads back as 0.
				if (PurchaseDate != 0) {
						writer.WriteTag(3, WireType.Varint);
						writer.WriteInt64(PurchaseDate);
				}
				// Null properties are skipped here and in CalculateSize alike, keeping the written
				// bytes and the computed size consistent.
				if (Properties != null && Properties.Count > 0) {
					foreach(PlayerIOClient.Internal.PlayerIOChannel.ObjectProperty p in Properties){
						if(p != null) {
						  writer.WriteTag(4, WireType.LengthDelimited);
						  writer.WriteMessage(p, sizeCacheId);
						}
					}
				}
			}
			
			/// <summary>
			/// Same rules as the other readers: a wrong wire type on a known field throws, unknown
			/// fields are skipped, and scalar fields are overwritten by later occurrences.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
				int field; 
				WireType type;
				while (reader.ReadHeader(out field, out type)) {
					switch (field) {
					case 1: 
						if(type == WireType.LengthDelimited)
							Id = reader.ReadString();
						else
							throw new Serializer.MissingFieldException(1, "Id");
						continue;
					case 2: 
						if(type == WireType.LengthDelimited)
							ItemKey = reader.ReadString();
						else
							throw new Serializer.MissingFieldException(2, "ItemKey");
						continue;
					case 3: 
						if(type == WireType.Varint)
							PurchaseDate = reader.ReadInt64();
						else
							throw new Serializer.MissingFieldException(3, "PurchaseDate");
						continue;
					case 4: 
						if(type == WireType.LengthDelimited) {
							// Lazily created, so an item without properties keeps Properties null.
							if (Properties == null) Properties = new List<PlayerIOClient.Internal.PlayerIOChannel.ObjectProperty>();
							Properties.Add((PlayerIOClient.Internal.PlayerIOChannel.ObjectProperty)reader.ReadMessage(new PlayerIOClient.Internal.PlayerIOChannel.ObjectProperty()));
						} else
							throw new Serializer.MissingFieldException(4, "Properties");
						continue;
					}
					reader.Skip(field, type);
				}
			}
			
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int totalSize = 0;
				
				if (Id != null) {
					totalSize += WireFormat.GetTagSize(1) + WireFormat.GetStringSize(Id);
				}
				if (ItemKey != null) {
					totalSize += WireFormat.GetTagSize(2) + WireFormat.GetStringSize(ItemKey);
				}
				if (PurchaseDate != 0) {
					totalSize += WireFormat.GetTagSize(3) + WireFormat.GetInt64Size(PurchaseDate);
				}
				// Each non-null property contributes one tag plus its nested size, computed under
				// the same sizeCacheId.
				if (Properties != null && Properties.Count > 0) {
					foreach (PlayerIOClient.Internal.PlayerIOChannel.ObjectProperty p in Properties) {
					  if(p != null) totalSize += WireFormat.GetTagSize(4) + WireFormat.GetMessageSize(p, sizeCacheId);
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		
		
		/// <summary>
		/// Caller for method 163: sends LastVersion and converts the returned
		/// getVaultVersionOutput. It has the same single-use CallAsync rule as the other callers.
		/// </summary>
		public abstract class GetVaultVersion<T> {
			public Runtime Channel;
			
			private Callback<T> onSuccess = null;
			
			/// <summary>
			/// Copied into a new getVaultVersionInput on each call. If left null, field 1 is
			/// omitted from the request.
			/// </summary>
			public string LastVersion;
			
			public abstract T Convert(Runtime.getVaultVersionOutput output);
			
			public T Call() {
				return Convert(Channel.Call<Runtime.getVaultVersionInput, Runtime.getVaultVersionOutput, PlayerIOError>(163, new Runtime.getVaultVersionInput(){
				    LastVersion=LastVersion
				  }));
			}
			
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<Runtime.getVaultVersionInput, Runtime.getVaultVersionOutput, PlayerIOError>(163, new Runtime.getVaultVersionInput(){
					    LastVersion=LastVersion
					  }
					, success, onError);
				} else
					throw new Exception("Caller already in use");
			}
			
			/// <summary>
			/// Converts before checking onSuccess, so Convert runs even when no callback was
			/// supplied.
			/// </summary>
			private void success(Runtime.getVaultVersionOutput output) {
				T packed = Convert(output);
				if(onSuccess != null) onSuccess(packed);
			}
			
			private bool inUse = false;
		}
		
		/// <summary>
		/// Request for method 166: a repeated string field 1, with one entry for each id.
		/// </summary>
		public class GetManyItemsInput : PlayerIOClient.Internal.MPB.Message {
			private List<string> _Ids;
			public List<string> Ids { get { return _Ids; } set { _Ids = value; } }
			
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
				// Null ids are skipped. An empty or null list gives an empty message.
				if (Ids != null && Ids.Count > 0) {
					foreach(string p in Ids){
						if(p != null) {
						  writer.WriteTag(1, WireType.LengthDelimited);
						  writer.WriteString(p);
						}
					}
				}
			}
			
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
				int field; 
				WireType type;
				while (reader.ReadHeader(out field, out type)) {
					switch (field) {
					case 1: 
						if(type == WireType.LengthDelimited) {
							// Created on the first id read. Ids stays null when the stream has no
							// field 1.
							if (Ids == null) Ids = new List<string>();
							Ids.Add((string)reader.ReadString());
						} else
							throw new Serializer.MissingFieldException(1, "Ids");
						continue;
					}
					reader.Skip(field, type);
				}
			}
			
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int totalSize = 0;
				
				if (Ids != null && Ids.Count > 0) {
					foreach (string p in Ids) {
					  if(p != null) totalSize += WireFormat.GetTagSize(1) + WireFormat.GetStringSize(p);
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		
		/// <summary>
		/// Response of method 166: a single optional VaultContents at field 1, in the same layout
		/// as getVaultVersionOutput.
		/// </summary>
		public class GetManyItemsOutput : PlayerIOClient.Internal.MPB.Message {
			private PlayerIOClient.Internal.PlayerIOChannel.VaultContents _VaultContents;
			public PlayerIOClient.Internal.PlayerIOChannel.VaultContents VaultContents { get { return _VaultContents; } set { _VaultContents = value; } }
			
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
				if (VaultContents != null) {
						writer.WriteTag(1, WireType.LengthDelimited);
						writer.WriteMessage(VaultContents, sizeCacheId);
				}
			}
			
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
				int field; 
				WireType type;
				while (reader.ReadHeader(out field, out type)) {
					switch (field) {
					case 1: 
						// A wrong wire type on field 1 throws; any other field number falls
						// through to Skip.
						if(type == WireType.LengthDelimited)
							VaultContents = (PlayerIOClient.Internal.PlayerIOChannel.VaultContents)reader.ReadMessage(new PlayerIOClient.Internal.PlayerIOChannel.VaultContents());
						else
							throw new Serializer.MissingFieldException(1, "VaultContents");
						continue;
					}
					reader.Skip(field, type);
				}
			}
			
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int totalSize = 0;
				
				if (VaultContents != null) {
					totalSize += WireFormat.GetTagSize(1) + WireFormat.GetMessageSize(VaultContents, sizeCacheId);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		
		/// <summary>
		/// Caller for method 166. It assigns the same List object, not a copy, to the input
		/// message, so changes made to that list before it is serialized are included in the
		/// request.
		/// </summary>
		public abstract class GetManyItems<T> {
			public Runtime Channel;
			
			private Callback<T> onSuccess = null;
			
			public List<string> Ids;
			
			public abstract T Convert(Runtime.GetManyItemsOutput output);
			
			public T Call() {
				return Convert(Channel.Call<Runtime.GetManyItemsInput, Runtime.GetManyItemsOutput, PlayerIOError>(166, new Runtime.GetManyItemsInput(){
				    Ids=Ids
				  }));
			}
			
			/// <summary>
			/// Follows the same single-use rule as the other callers: the first CallAsync sets
			/// inUse, and any later one throws.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<Runtime.GetManyItemsInput, Runtime.GetManyItemsOutput, PlayerIOError>(166, new Runtime.GetManyItemsInput(){
					    Ids=Ids
					  }
					, success, onError);
				} else
					throw new Exception("Caller already in use");
			}
			
			private void success(Runtime.GetManyItemsOutput output) {
				T packed = Convert(output);
				if(onSuccess != null) onSuccess(packed);
			}
			
			private bool inUse = false;
		}
		
		/// <summary>
		/// Request for method 169: an unsigned Amount at field 1 and an optional Reason string at
		/// field 2.
		/// </summary>
		public class SpendCoinsInput : PlayerIOClient.Internal.MPB.Message {
			private uint _Amount;
			public uint Amount { get { return _Amount; } set { _Amount = value; } }
			
			private string _Reason;
			public string Reason { get { return _Reason; } set { _Reason = value; } }
			
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
				// An Amount of 0 is not written, so on the reading side it is indistinguishable
				// from an absent field; both give 0.
				if (Amount != 0) {
						writer.WriteTag(1, WireType.Varint);
						writer.WriteUInt32(Amount);
				}
				if (Reason != null) {
						writer.WriteTag(2, WireType.LengthDelimited);
						writer.WriteString(Reason);
				}
			}
			
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
				int field; 
				WireType type;
				while (reader.ReadHeader(out field, out type)) {
					switch (field) {
					case 1: 
						if(type == WireType.Varint)
							Amount = reader.ReadUInt32();
						else
							throw new Serializer.MissingFieldException(1, "Amount");
						continue;
					case 2: 
						if(type == WireType.LengthDelimited)
							Reason = reader.ReadString();
						else
							throw new Serializer.MissingFieldException(2, "Reason");
						continue;
					}
					reader.Skip(field, type);
				}
			}
			
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int totalSize = 0;
				
				// The size is the tag plus the unsigned varint for Amount, plus the tag and string
				// size for Reason, each counted only when its value is written.
				if (Amount != 0) {
					totalSize += WireFormat.GetTagSize(1) + WireFormat.GetUInt32Size(Amount);
				}
				if (Reason != null) {
					totalSize += WireFormat.GetTagSize(2) + WireFormat.GetStringSize(Reason);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		
		/// <summary>
		/// Response of method 169: a single optional VaultContents at field 1.
		/// </summary>
		public class SpendCoinsOutput : PlayerIOClient.Internal.MPB.Message {
			private PlayerIOClient.Internal.PlayerIOChannel.VaultContents _VaultContents;
			public PlayerIOClient.Internal.PlayerIOChannel.VaultContents VaultContents { get { return _VaultContents; } set { _VaultContents = value; } }
			
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
				if (VaultContents != null) {
						writer.WriteTag(1, WireType.LengthDelimited);
						writer.WriteMessage(VaultContents, sizeCacheId);
				}
			}
			
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
				int field; 
				WireType type;
				while (reader.ReadHeader(out field, out type)) {
					switch (field) {
					case 1: 
						if(type == WireType.LengthDelimited)
							VaultContents = (PlayerIOClient.Internal.PlayerIOChannel.VaultContents)reader.ReadMessage(new PlayerIOClient.Internal.PlayerIOChannel.VaultContents());
						else
							throw new Serializer.MissingFieldException(1, "VaultContents");
						continue;
					}
					reader.Skip(field, type);
				}
			}
			
			private object cachedSizeId = null; private int cachedSize = 0;
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int totalSize = 0;
				
				if (VaultContents != null) {
					totalSize += WireFormat.GetTagSize(1) + WireFormat.GetMessageSize(VaultContents, sizeCacheId);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		
		/// <summary>
		/// Caller for method 169: sends Amount and Reason and converts the returned
		/// SpendCoinsOutput.
		/// </summary>
		public abstract class SpendCoins<T> {
			public Runtime Channel;
			
			private Callback<T> onSuccess = null;
			
			public uint Amount;
			public string Reason;
			
			public abstract T Convert(Runtime.SpendCoinsOutput output);
			
			/// <summary>
			/// Both fields are read when Call runs, so values set after construction but before
			/// Call are the ones sent.
			/// </summary>
			public T Call() {
				return Convert(Channel.Call<Runtime.SpendCoinsInput, Runtime.SpendCoinsOutput, PlayerIOError>(169, new Runtime.SpendCoinsInput(){
				    Amount=Amount, Reason=Reason
				  }));
			}
			
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<Runtime.SpendCoinsInput, Runtime.SpendCoinsOutput, PlayerIOError>(169, new Runtime.SpendCoinsInput(){
					    Amount=Amount, Reason=Reason
					  }
					, success, onError);
				} else
					throw new Exception("Caller already in use");
			}
			
			/// <summary>
			/// Forwards Convert's result only when a success callback was given.
			/// </summary>
			private void success(Runtime.SpendCoinsOutput output) {
				T packed = Convert(output);
				if(onSuccess != null) onSuccess(packed);
			}
			
			private bool inUse = false;
		}
		
		
		/// <summary>
		/// Request message with the same field layout as SpendCoinsInput: unsigned Amount at field
		/// 1 and Reason at field 2.
		/// </summary>
		public class AwardCoinsInput : PlayerIOClient.Internal.MPB.Message {
			private uint _Amount;
			public uint Amount { get { return _Amount; } set { _Amount = value; } }
			
			private string _Reason;
			public string Reason { get { return _Reason; } set { _Reason = value; } }
			
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
				if (Amount != 0) {
						writer.WriteTag(1, WireType.Varint);
						writer.WriteUInt32(Amount);
				}
				if (Reason != null) {
						writer.WriteTag(2, WireType.LengthDelimited);
						writer.WriteString(Reason);
				}
			}
			
			/// <summary>
			/// Amount must arrive as a varint and Reason as length-delimited; either mismatch
			/// throws MissingFieldException naming the field.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader) {
				int field; 
				WireType type;
				while (reader.ReadHeader(out field, out type)) {
					switch (field) {
					case 1: 
						if(type == WireType.Varint)
							Amount = reader.ReadUInt32();
						else
							throw new Serializer.MissingFieldException(1, "Amount");
						continue;
					case 2: 
						if(type == WireType.LengthDelimited)
							Reason = reader.ReadString();
						else
							throw new Serializer.MissingFieldException(2, "Reason");
						continue;
					}
					reader.Skip(field, type);
				}
			}
			
			private object cachedSizeId = null; private int cachedSize = 0;
			/// <summary>
			/// Uses the same reference-keyed cache as the other messages, so a repeated id returns
			/// the stored total.
			/// </summary>
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int totalSize = 0;
				
				if (Amount != 0) {
					totalSize += WireFormat.GetTagSize(1) + WireFormat.GetUInt32Size(Amount);
				}
				if (Reason != null) {
					totalSize += WireFormat.GetTagSize(2) + WireFormat.GetStringSize(Reason);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		
		public partial class AwardCoinsOutput : PlayerIOClient.Internal.MPB.Message {
			/// <summary>
			/// Holds the vault snapshot carried at field 1 of this message.
			/// </summary>
			private PlayerIOClient.Internal.PlayerIOChannel.VaultContents _VaultContents;
			public PlayerIOClient.Internal.PlayerIOChannel.VaultContents VaultContents { get { return _VaultContents; } set { _VaultContents = value; } }
			
			/// <summary>
			/// Writes the snapshot only when it is set and passes sizeCacheId on so the nested size
			/// cache can be reused.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer, object sizeCacheId) {
				if (VaultContents != null) {
						writer.WriteTag(1, WireType.LengthDelimited);
						writer.WriteMessage(VaultContents, sizeCacheId);
				}
			}
		}
		
	}
}
