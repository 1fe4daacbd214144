/*
 * Defines the wire messages and call wrappers for vault operations on a PlayerIOChannel: awarding
 * coins, buying and giving items, fetching payment info, and the fields of a provider lookup. Each
 * message class writes its set fields as tagged entries in Serialize and reads them back in
 * Deserialize by switching on the tag. CalculateSize reports the encoded length and caches it per
 * sizeCacheId. Each abstract Call<T> class holds request fields in public members and builds a
 * fresh input message from them on every call. It sends that input through Channel.Call with a
 * fixed number and turns the output into T through the subclass's Convert, so Channel must be set
 * before Call or CallAsync is used.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;
using PlayerIOClient.Internal.MPB;
using PlayerIOClient.Internal;

namespace PlayerIOClient.Internal {
	public abstract partial class PlayerIOChannel {
		public partial class AwardCoinsOutput:PlayerIOClient.Internal.MPB.IMessage {
			/// <summary>
			/// Reads headers until the reader reports none left. Tag 1 must be length-delimited and
			/// is read into a new VaultContents, so a second tag-1 entry replaces the first. Any
			/// other tag is skipped, so fields this class does not know do not stop parsing.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"VaultContents");
						VaultContents=reader.ReadMessage<PlayerIOChannel.VaultContents>(new PlayerIOChannel.VaultContents());
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			/// <summary>
			/// The result is cached against the sizeCacheId object, compared by reference. Asking
			/// again with the same object returns the stored number without looking at
			/// VaultContents, so a change made between two calls with one id goes unseen; a new id
			/// object forces a recount.
			/// </summary>
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				// A null VaultContents adds nothing. Otherwise the count is the tag size plus the
				// nested message size, and the same id is passed down so nested size caches are
				// keyed the same way.
				if(VaultContents!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetMessageSize(VaultContents,sizeCacheId);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			/// <summary>
			/// Id object of the last size calculation; CalculateSize compares against it by
			/// reference before reusing cachedSize.
			/// </summary>
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		/// <summary>
		/// Subclasses supply Convert. Callers set Channel, Amount and Reason, then use either the
		/// blocking Call or the callback-based CallAsync.
		/// </summary>
		public abstract class AwardCoinsCall<T> {
			public PlayerIOChannel Channel;
			/// <summary>
			/// CallAsync sets this and nothing in this class clears it, so each instance can start
			/// at most one asynchronous call; Call never checks it.
			/// </summary>
			private bool inUse=false;
			private Callback<T> onSuccess;
			public uint Amount;
			public string Reason;
			public abstract T Convert(PlayerIOChannel.AwardCoinsOutput output);
			/// <summary>
			/// Builds an input from the current Amount and Reason, sends it with number 172 and
			/// passes the output to Convert. No error callback is given on this path, so how
			/// failures surface is up to Channel.Call.
			/// </summary>
			public T Call(){
				return Convert(Channel.Call<PlayerIOChannel.AwardCoinsInput,PlayerIOChannel.AwardCoinsOutput,PlayerIOError>(172,new PlayerIOChannel.AwardCoinsInput{Amount=Amount,Reason=Reason}));
			}
			/// <summary>
			/// A second CallAsync on the same instance throws before anything is sent. onError goes
			/// straight to the channel. A successful output goes through success, so Convert runs
			/// before the caller's callback. The number must stay equal to the one in Call.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess,Callback<PlayerIOError> onError){
				if(!inUse){
					inUse=true;
					this.onSuccess=onSuccess;
					Channel.Call<PlayerIOChannel.AwardCoinsInput,PlayerIOChannel.AwardCoinsOutput,PlayerIOError>(172,new PlayerIOChannel.AwardCoinsInput{Amount=Amount,Reason=Reason},success,onError);
				}
				else throw new Exception("Caller already in use");
			}
			/// <summary>
			/// Convert runs even when onSuccess is null; in that case its result is dropped.
			/// </summary>
			private void success(PlayerIOChannel.AwardCoinsOutput output){
				var returnValue=Convert(output);
				if(onSuccess!=null) onSuccess(returnValue);
			}
		}
		/// <summary>
		/// Purchase request: a repeated list of item infos under tag 1 and a boolean under tag 2.
		/// </summary>
		public class PayVaultBuyInput:PlayerIOClient.Internal.MPB.IMessage {
			private System.Collections.Generic.List<PlayerIOChannel.PayVaultBuyItemInfo>@items;
			private bool @storeItems;
			public System.Collections.Generic.List<PlayerIOChannel.PayVaultBuyItemInfo>Items{
				get{return @items;}
				set{@items=(value);}
			}
			public bool StoreItems{
				get{return @storeItems;}
				set{@storeItems=(value);}
			}
			/// <summary>
			/// Each non-null item becomes its own tag-1 entry in list order, and null entries are
			/// dropped, so [a, null, b] goes out as two entries. StoreItems is written only when
			/// true, so a reader sees false and absent alike.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer,object sizeCacheId){
				if(Items!=null&&Items.Count>0)
				foreach(PlayerIOChannel.PayVaultBuyItemInfo msg in Items){
					if(msg!=null){
						writer.WriteTag(1,WireType.LengthDelimited);
						writer.WriteMessage(msg,sizeCacheId);
					}
				}
				if(StoreItems){
					writer.WriteTag(2,WireType.Varint);
					writer.WriteBool(StoreItems);
				}
			}
			/// <summary>
			/// Each tag-1 entry is appended, and the list is created on the first one. Entries
			/// already in Items are kept, with the new ones added after them. If tag 2 never
			/// arrives, StoreItems keeps its current value.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"Items");
						if(Items==null) Items=new System.Collections.Generic.List<PlayerIOChannel.PayVaultBuyItemInfo>();
						Items.Add(reader.ReadMessage<PlayerIOChannel.PayVaultBuyItemInfo>(new PlayerIOChannel.PayVaultBuyItemInfo()));
						break;
					case 2:
						if(wireType!=WireType.Varint)throw new InvalidPacketException(2,"StoreItems");
						StoreItems=reader.ReadBool();
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			/// <summary>
			/// Uses the same conditions as Serialize, field by field, so the count matches the
			/// bytes written. Example: two non-null items and StoreItems true give two tag-1 sizes
			/// plus two message sizes, then one tag-2 size plus the bool size.
			/// </summary>
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				if(Items!=null&&Items.Count>0)
				foreach(PlayerIOChannel.PayVaultBuyItemInfo msg in Items)
					if(msg!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetMessageSize(msg,sizeCacheId);
				if(StoreItems) size+=MessageSize.GetTagSize(2)+MessageSize.GetBoolSize(StoreItems);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		/// <summary>
		/// One item in a buy, give or payment-info request: a key string under tag 1 and a repeated
		/// list of object properties under tag 2.
		/// </summary>
		public class PayVaultBuyItemInfo:PlayerIOClient.Internal.MPB.IMessage {
			private string @itemKey;
			private System.Collections.Generic.List<PlayerIOChannel.ObjectProperty>@payload;
			public string ItemKey{
				get{return @itemKey;}
				set{@itemKey=(value);}
			}
			public System.Collections.Generic.List<PlayerIOChannel.ObjectProperty>Payload{
				get{return @payload;}
				set{@payload=(value);}
			}
			/// <summary>
			/// ItemKey is written only when non-null. Each non-null payload entry gets its own
			/// tag-2 entry.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer,object sizeCacheId){
				if(ItemKey!=null){
					writer.WriteTag(1,WireType.LengthDelimited);
					writer.WriteString(ItemKey);
				}
				if(Payload!=null&&Payload.Count>0)
				foreach(PlayerIOChannel.ObjectProperty msg in Payload){
					if(msg!=null){
						writer.WriteTag(2,WireType.LengthDelimited);
						writer.WriteMessage(msg,sizeCacheId);
					}
				}
			}
			/// <summary>
			/// Fields may come in any order. Tag-2 entries append to Payload, while a repeated tag
			/// 1 overwrites ItemKey with the last value.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"ItemKey");
						ItemKey=reader.ReadString();
						break;
					case 2:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(2,"Payload");
						if(Payload==null) Payload=new System.Collections.Generic.List<PlayerIOChannel.ObjectProperty>();
						Payload.Add(reader.ReadMessage<PlayerIOChannel.ObjectProperty>(new PlayerIOChannel.ObjectProperty()));
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			/// <summary>
			/// Same null checks as Serialize, so a null ItemKey and null payload entries add
			/// nothing to the count.
			/// </summary>
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				if(ItemKey!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetStringSize(ItemKey);
				if(Payload!=null&&Payload.Count>0)
				foreach(PlayerIOChannel.ObjectProperty msg in Payload)
					if(msg!=null) size+=MessageSize.GetTagSize(2)+MessageSize.GetMessageSize(msg,sizeCacheId);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		/// <summary>
		/// Reply to the buy call; its only field is a VaultContents under tag 1.
		/// </summary>
		public class PayVaultBuyOutput:PlayerIOClient.Internal.MPB.IMessage {
			private PlayerIOChannel.VaultContents@vaultContents;
			public PlayerIOChannel.VaultContents@VaultContents{
				get{return @vaultContents;}
				set{@vaultContents=(value);}
			}
			/// <summary>
			/// With VaultContents null nothing is written, which matches the zero that
			/// CalculateSize returns in that case.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer,object sizeCacheId){
				if(VaultContents!=null){
					writer.WriteTag(1,WireType.LengthDelimited);
					writer.WriteMessage(VaultContents,sizeCacheId);
				}
			}
			/// <summary>
			/// Same tag-1 handling as AwardCoinsOutput: a wrong wire type throws, and unknown tags
			/// are skipped.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"VaultContents");
						VaultContents=reader.ReadMessage<PlayerIOChannel.VaultContents>(new PlayerIOChannel.VaultContents());
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			/// <summary>
			/// Cached per sizeCacheId in the same way as the other messages, so the count is reused
			/// for a repeated id even if VaultContents has changed.
			/// </summary>
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				if(VaultContents!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetMessageSize(VaultContents,sizeCacheId);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		/// <summary>
		/// Same flow as AwardCoinsCall, but it sends Items and StoreItems with number 175.
		/// </summary>
		public abstract class PayVaultBuyCall<T> {
			public PlayerIOChannel Channel;
			private bool inUse=false;
			private Callback<T> onSuccess;
			/// <summary>
			/// Assigned to the input message by reference, so the input and this object share one
			/// list.
			/// </summary>
			public System.Collections.Generic.List<PlayerIOChannel.PayVaultBuyItemInfo> Items;
			public bool StoreItems;
			public abstract T Convert(PlayerIOChannel.PayVaultBuyOutput output);
			public T Call(){
				return Convert(Channel.Call<PlayerIOChannel.PayVaultBuyInput,PlayerIOChannel.PayVaultBuyOutput,PlayerIOError>(175,new PlayerIOChannel.PayVaultBuyInput{Items=Items,StoreItems=StoreItems}));
			}
			/// <summary>
			/// Guarded by inUse like the other wrappers. The number 175 here must match the one in
			/// Call.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess,Callback<PlayerIOError> onError){
				if(!inUse){
					inUse=true;
					this.onSuccess=onSuccess;
					Channel.Call<PlayerIOChannel.PayVaultBuyInput,PlayerIOChannel.PayVaultBuyOutput,PlayerIOError>(175,new PlayerIOChannel.PayVaultBuyInput{Items=Items,StoreItems=StoreItems},success,onError);
				}
				else throw new Exception("Caller already in use");
			}
			/// <summary>
			/// Converts first, then calls onSuccess if one was given.
			/// </summary>
			private void success(PlayerIOChannel.PayVaultBuyOutput output){
				var returnValue=Convert(output);
				if(onSuccess!=null) onSuccess(returnValue);
			}
		}
		/// <summary>
		/// Same item encoding as PayVaultBuyInput without the boolean; tag 1 is the only field.
		/// </summary>
		public class PayVaultGiveInput:PlayerIOClient.Internal.MPB.IMessage {
			private System.Collections.Generic.List<PlayerIOChannel.PayVaultBuyItemInfo>@items;
			public System.Collections.Generic.List<PlayerIOChannel.PayVaultBuyItemInfo>Items{
				get{return @items;}
				set{@items=(value);}
			}
			/// <summary>
			/// Null list entries are dropped. A null or empty list writes zero bytes.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer,object sizeCacheId){
				if(Items!=null&&Items.Count>0)
				foreach(PlayerIOChannel.PayVaultBuyItemInfo msg in Items){
					if(msg!=null){
						writer.WriteTag(1,WireType.LengthDelimited);
						writer.WriteMessage(msg,sizeCacheId);
					}
				}
			}
			/// <summary>
			/// Appends to any Items already present rather than replacing them.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"Items");
						if(Items==null) Items=new System.Collections.Generic.List<PlayerIOChannel.PayVaultBuyItemInfo>();
						Items.Add(reader.ReadMessage<PlayerIOChannel.PayVaultBuyItemInfo>(new PlayerIOChannel.PayVaultBuyItemInfo()));
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			/// <summary>
			/// Adds a tag-1 size plus the message size for each non-null item, matching Serialize.
			/// </summary>
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				if(Items!=null&&Items.Count>0)
				foreach(PlayerIOChannel.PayVaultBuyItemInfo msg in Items)
					if(msg!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetMessageSize(msg,sizeCacheId);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		/// <summary>
		/// Reply to the give call, shaped exactly like PayVaultBuyOutput.
		/// </summary>
		public class PayVaultGiveOutput:PlayerIOClient.Internal.MPB.IMessage {
			private PlayerIOChannel.VaultContents@vaultContents;
			public PlayerIOChannel.VaultContents@VaultContents{
				get{return @vaultContents;}
				set{@vaultContents=(value);}
			}
			/// <summary>
			/// Omitted when null, in step with CalculateSize.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer,object sizeCacheId){
				if(VaultContents!=null){
					writer.WriteTag(1,WireType.LengthDelimited);
					writer.WriteMessage(VaultContents,sizeCacheId);
				}
			}
			/// <summary>
			/// A non-length-delimited tag 1 throws InvalidPacketException naming the field.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"VaultContents");
						VaultContents=reader.ReadMessage<PlayerIOChannel.VaultContents>(new PlayerIOChannel.VaultContents());
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			/// <summary>
			/// Zero when VaultContents is null; otherwise tag size plus nested size.
			/// </summary>
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				if(VaultContents!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetMessageSize(VaultContents,sizeCacheId);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		/// <summary>
		/// Same flow as PayVaultBuyCall, but it sends only Items and uses number 178.
		/// </summary>
		public abstract class PayVaultGiveCall<T> {
			public PlayerIOChannel Channel;
			private bool inUse=false;
			private Callback<T> onSuccess;
			public System.Collections.Generic.List<PlayerIOChannel.PayVaultBuyItemInfo> Items;
			public abstract T Convert(PlayerIOChannel.PayVaultGiveOutput output);
			public T Call(){
				return Convert(Channel.Call<PlayerIOChannel.PayVaultGiveInput,PlayerIOChannel.PayVaultGiveOutput,PlayerIOError>(178,new PlayerIOChannel.PayVaultGiveInput{Items=Items}));
			}
			/// <summary>
			/// The number 178 must match Call. A second CallAsync on this instance throws.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess,Callback<PlayerIOError> onError){
				if(!inUse){
					inUse=true;
					this.onSuccess=onSuccess;
					Channel.Call<PlayerIOChannel.PayVaultGiveInput,PlayerIOChannel.PayVaultGiveOutput,PlayerIOError>(178,new PlayerIOChannel.PayVaultGiveInput{Items=Items},success,onError);
				}
				else throw new Exception("Caller already in use");
			}
			/// <summary>
			/// Convert runs before the optional success callback.
			/// </summary>
			private void success(PlayerIOChannel.PayVaultGiveOutput output){
				var returnValue=Convert(output);
				if(onSuccess!=null) onSuccess(returnValue);
			}
		}
		/// <summary>
		/// Three fields: a provider string under tag 1, repeated key-value pairs under tag 2, and
		/// repeated item infos under tag 3.
		/// </summary>
		public class PayVaultPaymentInfoInput:PlayerIOClient.Internal.MPB.IMessage {
			private string@provider;
			private System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>@purchaseArguments;
			private System.Collections.Generic.List<PlayerIOChannel.PayVaultBuyItemInfo>@items;
			public string@Provider{
				get{return @provider;}
				set{@provider=(value);}
			}
			public System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>PurchaseArguments{
				get{return @purchaseArguments;}
				set{@purchaseArguments=(value);}
			}
			public System.Collections.Generic.List<PlayerIOChannel.PayVaultBuyItemInfo>Items{
				get{return @items;}
				set{@items=(value);}
			}
			/// <summary>
			/// Fields are written in tag order 1, 2, 3. Each non-null list element is its own
			/// entry, and Provider is written only when non-null.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer,object sizeCacheId){
				if(Provider!=null){
					writer.WriteTag(1,WireType.LengthDelimited);
					writer.WriteString(Provider);
				}
				if(PurchaseArguments!=null&&PurchaseArguments.Count>0)
				foreach(PlayerIOChannel.KeyValuePair msg in PurchaseArguments){
					if(msg!=null){
						writer.WriteTag(2,WireType.LengthDelimited);
						writer.WriteMessage(msg,sizeCacheId);
					}
				}
				if(Items!=null&&Items.Count>0)
				foreach(PlayerIOChannel.PayVaultBuyItemInfo msg in Items){
					if(msg!=null){
						writer.WriteTag(3,WireType.LengthDelimited);
						writer.WriteMessage(msg,sizeCacheId);
					}
				}
			}
			/// <summary>
			/// Each repeated tag appends to its own list, so interleaved tag-2 and tag-3 entries
			/// still land in the right lists.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"Provider");
						Provider=reader.ReadString();
						break;
					case 2:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(2,"PurchaseArguments");
						if(PurchaseArguments==null) PurchaseArguments=new System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>();
						PurchaseArguments.Add(reader.ReadMessage<PlayerIOChannel.KeyValuePair>(new PlayerIOChannel.KeyValuePair()));
						break;
					case 3:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(3,"Items");
						if(Items==null) Items=new System.Collections.Generic.List<PlayerIOChannel.PayVaultBuyItemInfo>();
						Items.Add(reader.ReadMessage<PlayerIOChannel.PayVaultBuyItemInfo>(new PlayerIOChannel.PayVaultBuyItemInfo()));
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			/// <summary>
			/// Applies the same three conditions as Serialize. Example: a provider, one argument
			/// and two items give three tag sizes plus one string size and three message sizes.
			/// </summary>
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				if(Provider!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetStringSize(Provider);
				if(PurchaseArguments!=null&&PurchaseArguments.Count>0)
				foreach(PlayerIOChannel.KeyValuePair msg in PurchaseArguments)
					if(msg!=null) size+=MessageSize.GetTagSize(2)+MessageSize.GetMessageSize(msg,sizeCacheId);
				if(Items!=null&&Items.Count>0)
				foreach(PlayerIOChannel.PayVaultBuyItemInfo msg in Items)
					if(msg!=null) size+=MessageSize.GetTagSize(3)+MessageSize.GetMessageSize(msg,sizeCacheId);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		/// <summary>
		/// Reply to the payment-info call: a repeated list of key-value pairs under tag 1.
		/// </summary>
		public class PayVaultPaymentInfoOutput:PlayerIOClient.Internal.MPB.IMessage {
			private System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>@providerArguments;
			public System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>ProviderArguments{
				get{return @providerArguments;}
				set{@providerArguments=(value);}
			}
			/// <summary>
			/// Null entries are dropped, and an empty list writes nothing.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer,object sizeCacheId){
				if(ProviderArguments!=null&&ProviderArguments.Count>0)
				foreach(PlayerIOChannel.KeyValuePair msg in ProviderArguments){
					if(msg!=null){
						writer.WriteTag(1,WireType.LengthDelimited);
						writer.WriteMessage(msg,sizeCacheId);
					}
				}
			}
			/// <summary>
			/// Entries append to ProviderArguments, which is created on the first tag-1 entry.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"ProviderArguments");
						if(ProviderArguments==null) ProviderArguments=new System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>();
						ProviderArguments.Add(reader.ReadMessage<PlayerIOChannel.KeyValuePair>(new PlayerIOChannel.KeyValuePair()));
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			/// <summary>
			/// Matches Serialize: one tag size plus message size for each non-null entry.
			/// </summary>
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				if(ProviderArguments!=null&&ProviderArguments.Count>0)
				foreach(PlayerIOChannel.KeyValuePair msg in ProviderArguments)
					if(msg!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetMessageSize(msg,sizeCacheId);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		/// <summary>
		/// Same flow as the other wrappers, with number 181. PurchaseArguments is held as a
		/// dictionary and turned into the list form of the input message by
		/// DictionaryConverter.Convert.
		/// </summary>
		public abstract class PayVaultPaymentInfoCall<T> {
			public PlayerIOChannel Channel;
			private bool inUse=false;
			private Callback<T> onSuccess;
			public string Provider;
			/// <summary>
			/// Converted inside each Call or CallAsync, so the dictionary's contents at that moment
			/// are what gets sent.
			/// </summary>
			public System.Collections.Generic.Dictionary<string,string>PurchaseArguments;
			public System.Collections.Generic.List<PlayerIOChannel.PayVaultBuyItemInfo> Items;
			public abstract T Convert(PlayerIOChannel.PayVaultPaymentInfoOutput output);
			public T Call(){
				// Provider and Items go into the input unchanged; only PurchaseArguments is
				// converted.
				return Convert(Channel.Call<PlayerIOChannel.PayVaultPaymentInfoInput,PlayerIOChannel.PayVaultPaymentInfoOutput,PlayerIOError>(181,new PlayerIOChannel.PayVaultPaymentInfoInput{Provider=Provider,PurchaseArguments=DictionaryConverter.Convert(PurchaseArguments),Items=Items}));
			}
			/// <summary>
			/// The number 181 must match Call. The inUse guard allows one asynchronous call per
			/// instance.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess,Callback<PlayerIOError> onError){
				if(!inUse){
					inUse=true;
					this.onSuccess=onSuccess;
					Channel.Call<PlayerIOChannel.PayVaultPaymentInfoInput,PlayerIOChannel.PayVaultPaymentInfoOutput,PlayerIOError>(181,new PlayerIOChannel.PayVaultPaymentInfoInput{Provider=Provider,PurchaseArguments=DictionaryConverter.Convert(PurchaseArguments),Items=Items},success,onError);
				}
				else throw new Exception("Caller already in use");
			}
			/// <summary>
			/// Convert runs before the optional success callback.
			/// </summary>
			private void success(PlayerIOChannel.PayVaultPaymentInfoOutput output){
				var returnValue=Convert(output);
				if(onSuccess!=null) onSuccess(returnValue);
			}
		}
		public partial class CommerceGetProvidersInput:PlayerIOClient.Internal.MPB.IMessage {
			/// <summary>
			/// Laid out like the first two fields of PayVaultPaymentInfoInput: a provider string
			/// under tag 1 and key-value pairs under tag 2.
			/// </summary>
			private string@provider;
			private System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>@providerArguments;
			public string@Provider{
				get{return @provider;}
				set{@provider=(value);}
			}
			public System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>ProviderArguments{
				get{return @providerArguments;}
				set{@providerArguments=(value);}
			}
			/// <summary>
			/// Provider is written only when non-null. Each non-null argument gets its own tag-2
			/// entry.
			/// </summary>
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer,object sizeCacheId){
				if(Provider!=null){
					writer.WriteTag(1,WireType.LengthDelimited);
					writer.WriteString(Provider);
				}
				if(ProviderArguments!=null&&ProviderArguments.Count>0)
				foreach(PlayerIOChannel.KeyValuePair msg in ProviderArguments){
					if(msg!=null){
						writer.WriteTag(2,WireType.LengthDelimited);
						writer.WriteMessage(msg,sizeCacheId);
					}
				}
			}
			/// <summary>
			/// Wrong wire types throw with the field name. Repeated tag-2 entries append, and a
			/// repeated tag 1 keeps the last string.
			/// </summary>
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"Provider");
						Provider=reader.ReadString();
						break;
					case 2:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(2,"ProviderArguments");
						if(ProviderArguments==null) ProviderArguments=new System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>();
						ProviderArguments.Add(reader.ReadMessage<PlayerIOChannel.KeyValuePair>(new PlayerIOChannel.KeyValuePair()));
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			/// <summary>
			/// Uses the same conditions as Serialize, and caches per sizeCacheId like the other
			/// messages.
			/// </summary>
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				if(Provider!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetStringSize(Provider);
				if(ProviderArguments!=null&&ProviderArguments.Count>0)
				foreach(PlayerIOChannel.KeyValuePair msg in ProviderArguments)
					if(msg!=null) size+=MessageSize.GetTagSize(2)+MessageSize.GetMessageSize(msg,sizeCacheId);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		public partial class @CommerceGetProvidersOutput:PlayerIOClient.Internal.MPB.IMessage {
			/// <summary>
			/// Backs the ProviderResults property; despite the different names, the field and the
			/// property are one value.
			/// </summary>
			private System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>@keyValues;
			/// <summary>
			/// Backs the VaultContents property.
			/// </summary>
			private PlayerIOChannel.VaultContents@vaultContents;
			public System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>ProviderResults{
				get{return @keyValues;}
				set{@keyValues=(value);}
			}
			public PlayerIOChannel.VaultContents@VaultContents{
				get{return @vaultContents;}
				set{@vaultContents=(value);}
			}
		}
	}
}
