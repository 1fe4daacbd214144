using System;
using System.Collections.Generic;
using PlayerIOClient;
using PlayerIOClient.Internal.MPB;
using PlayerIOClient.Internal;

namespace PlayerIOClient.Internal {
	public abstract partial class PlayerIOChannel {
		public partial class @identifier385:PlayerIOClient.Internal.MPB.IMessage {
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"VaultContents");
						identifier386=reader.ReadMessage<PlayerIOChannel.VaultContents>(new PlayerIOChannel.VaultContents());
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				if(identifier386!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetMessageSize(identifier386,sizeCacheId);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		public abstract class @identifier387<T> {
			public PlayerIOChannel Channel;
			private bool inUse=false;
			private Callback<T> onSuccess;
			public uint Amount;
			public string Reason;
			public abstract T Convert(PlayerIOChannel.identifier385 output);
			public T Call(){
				return Convert(Channel.Call<PlayerIOChannel.AwardCoinsInput,PlayerIOChannel.identifier385,PlayerIOError>(172,new PlayerIOChannel.AwardCoinsInput{Amount=Amount,Reason=Reason}));
			}
			public void CallAsync(Callback<T> onSuccess,Callback<PlayerIOError> onError){
				if(!inUse){
					inUse=true;
					this.onSuccess=onSuccess;
					Channel.Call<PlayerIOChannel.AwardCoinsInput,PlayerIOChannel.identifier385,PlayerIOError>(172,new PlayerIOChannel.AwardCoinsInput{Amount=Amount,Reason=Reason},success,onError);
				}
				else throw new Exception("Caller already in use");
			}
			private void success(PlayerIOChannel.identifier385 output){
				var returnValue=Convert(output);
				if(onSuccess!=null) onSuccess(returnValue);
			}
		}
		public class @identifier388:PlayerIOClient.Internal.MPB.IMessage {
			private System.Collections.Generic.List<PlayerIOChannel.identifier391>@items;
			private bool @storeItems;
			public System.Collections.Generic.List<PlayerIOChannel.identifier391>@identifier389{
				get{return @items;}
				set{@items=(value);}
			}
			public bool @identifier390{
				get{return @storeItems;}
				set{@storeItems=(value);}
			}
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer,object sizeCacheId){
				if(identifier389!=null&&identifier389.Count>0)
				foreach(PlayerIOChannel.identifier391 msg in identifier389){
					if(msg!=null){
						writer.WriteTag(1,WireType.LengthDelimited);
						writer.WriteMessage(msg,sizeCacheId);
					}
				}
				if(identifier390){
					writer.WriteTag(2,WireType.Varint);
					writer.WriteBool(identifier390);
				}
			}
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"Items");
						if(identifier389==null) identifier389=new System.Collections.Generic.List<PlayerIOChannel.identifier391>();
						identifier389.Add(reader.ReadMessage<PlayerIOChannel.identifier391>(new PlayerIOChannel.identifier391()));
						break;
					case 2:
						if(wireType!=WireType.Varint)throw new InvalidPacketException(2,"StoreItems");
						identifier390=reader.ReadBool();
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				if(identifier389!=null&&identifier389.Count>0)
				foreach(PlayerIOChannel.identifier391 msg in identifier389)
					if(msg!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetMessageSize(msg,sizeCacheId);
				if(identifier390) size+=MessageSize.GetTagSize(2)+MessageSize.GetBoolSize(identifier390);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		public class @identifier391:PlayerIOClient.Internal.MPB.IMessage {
			private string @itemKey;
			private System.Collections.Generic.List<PlayerIOChannel.ObjectProperty>@payload;
			public string @identifier392{
				get{return @itemKey;}
				set{@itemKey=(value);}
			}
			public System.Collections.Generic.List<PlayerIOChannel.ObjectProperty>@identifier393{
				get{return @payload;}
				set{@payload=(value);}
			}
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer,object sizeCacheId){
				if(identifier392!=null){
					writer.WriteTag(1,WireType.LengthDelimited);
					writer.WriteString(identifier392);
				}
				if(identifier393!=null&&identifier393.Count>0)
				foreach(PlayerIOChannel.ObjectProperty msg in identifier393){
					if(msg!=null){
						writer.WriteTag(2,WireType.LengthDelimited);
						writer.WriteMessage(msg,sizeCacheId);
					}
				}
			}
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"ItemKey");
						identifier392=reader.ReadString();
						break;
					case 2:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(2,"Payload");
						if(identifier393==null) identifier393=new System.Collections.Generic.List<PlayerIOChannel.ObjectProperty>();
						identifier393.Add(reader.ReadMessage<PlayerIOChannel.ObjectProperty>(new PlayerIOChannel.ObjectProperty()));
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				if(identifier392!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetStringSize(identifier392);
				if(identifier393!=null&&identifier393.Count>0)
				foreach(PlayerIOChannel.ObjectProperty msg in identifier393)
					if(msg!=null) size+=MessageSize.GetTagSize(2)+MessageSize.GetMessageSize(msg,sizeCacheId);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		public class @identifier394:PlayerIOClient.Internal.MPB.IMessage {
			private PlayerIOChannel.VaultContents@vaultContents;
			public PlayerIOChannel.VaultContents@identifier395{
				get{return @vaultContents;}
				set{@vaultContents=(value);}
			}
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer,object sizeCacheId){
				if(identifier395!=null){
					writer.WriteTag(1,WireType.LengthDelimited);
					writer.WriteMessage(identifier395,sizeCacheId);
				}
			}
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"VaultContents");
						identifier395=reader.ReadMessage<PlayerIOChannel.VaultContents>(new PlayerIOChannel.VaultContents());
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				if(identifier395!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetMessageSize(identifier395,sizeCacheId);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		public abstract class @identifier396<T> {
			public PlayerIOChannel Channel;
			private bool inUse=false;
			private Callback<T> onSuccess;
			public System.Collections.Generic.List<PlayerIOChannel.identifier391> Items;
			public bool StoreItems;
			public abstract T Convert(PlayerIOChannel.identifier394 output);
			public T Call(){
				return Convert(Channel.Call<PlayerIOChannel.identifier388,PlayerIOChannel.identifier394,PlayerIOError>(175,new PlayerIOChannel.identifier388{identifier389=Items,identifier390=StoreItems}));
			}
			public void CallAsync(Callback<T> onSuccess,Callback<PlayerIOError> onError){
				if(!inUse){
					inUse=true;
					this.onSuccess=onSuccess;
					Channel.Call<PlayerIOChannel.identifier388,PlayerIOChannel.identifier394,PlayerIOError>(175,new PlayerIOChannel.identifier388{identifier389=Items,identifier390=StoreItems},success,onError);
				}
				else throw new Exception("Caller already in use");
			}
			private void success(PlayerIOChannel.identifier394 output){
				var returnValue=Convert(output);
				if(onSuccess!=null) onSuccess(returnValue);
			}
		}
		public class @identifier397:PlayerIOClient.Internal.MPB.IMessage {
			private System.Collections.Generic.List<PlayerIOChannel.identifier391>@items;
			public System.Collections.Generic.List<PlayerIOChannel.identifier391>@identifier398{
				get{return @items;}
				set{@items=(value);}
			}
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer,object sizeCacheId){
				if(identifier398!=null&&identifier398.Count>0)
				foreach(PlayerIOChannel.identifier391 msg in identifier398){
					if(msg!=null){
						writer.WriteTag(1,WireType.LengthDelimited);
						writer.WriteMessage(msg,sizeCacheId);
					}
				}
			}
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"Items");
						if(identifier398==null) identifier398=new System.Collections.Generic.List<PlayerIOChannel.identifier391>();
						identifier398.Add(reader.ReadMessage<PlayerIOChannel.identifier391>(new PlayerIOChannel.identifier391()));
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				if(identifier398!=null&&identifier398.Count>0)
				foreach(PlayerIOChannel.identifier391 msg in identifier398)
					if(msg!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetMessageSize(msg,sizeCacheId);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		public class @identifier399:PlayerIOClient.Internal.MPB.IMessage {
			private PlayerIOChannel.VaultContents@vaultContents;
			public PlayerIOChannel.VaultContents@identifier400{
				get{return @vaultContents;}
				set{@vaultContents=(value);}
			}
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer,object sizeCacheId){
				if(identifier400!=null){
					writer.WriteTag(1,WireType.LengthDelimited);
					writer.WriteMessage(identifier400,sizeCacheId);
				}
			}
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"VaultContents");
						identifier400=reader.ReadMessage<PlayerIOChannel.VaultContents>(new PlayerIOChannel.VaultContents());
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				if(identifier400!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetMessageSize(identifier400,sizeCacheId);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		public abstract class @identifier401<T> {
			public PlayerIOChannel Channel;
			private bool inUse=false;
			private Callback<T> onSuccess;
			public System.Collections.Generic.List<PlayerIOChannel.identifier391> Items;
			public abstract T Convert(PlayerIOChannel.identifier399 output);
			public T Call(){
				return Convert(Channel.Call<PlayerIOChannel.identifier397,PlayerIOChannel.identifier399,PlayerIOError>(178,new PlayerIOChannel.identifier397{identifier398=Items}));
			}
			public void CallAsync(Callback<T> onSuccess,Callback<PlayerIOError> onError){
				if(!inUse){
					inUse=true;
					this.onSuccess=onSuccess;
					Channel.Call<PlayerIOChannel.identifier397,PlayerIOChannel.identifier399,PlayerIOError>(178,new PlayerIOChannel.identifier397{identifier398=Items},success,onError);
				}
				else throw new Exception("Caller already in use");
			}
			private void success(PlayerIOChannel.identifier399 output){
				var returnValue=Convert(output);
				if(onSuccess!=null) onSuccess(returnValue);
			}
		}
		public class @identifier402:PlayerIOClient.Internal.MPB.IMessage {
			private string@provider;
			private System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>@purchaseArguments;
			private System.Collections.Generic.List<PlayerIOChannel.identifier391>@items;
			public string@identifier403{
				get{return @provider;}
				set{@provider=(value);}
			}
			public System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>@identifier404{
				get{return @purchaseArguments;}
				set{@purchaseArguments=(value);}
			}
			public System.Collections.Generic.List<PlayerIOChannel.identifier391>@identifier405{
				get{return @items;}
				set{@items=(value);}
			}
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer,object sizeCacheId){
				if(identifier403!=null){
					writer.WriteTag(1,WireType.LengthDelimited);
					writer.WriteString(identifier403);
				}
				if(identifier404!=null&&identifier404.Count>0)
				foreach(PlayerIOChannel.KeyValuePair msg in identifier404){
					if(msg!=null){
						writer.WriteTag(2,WireType.LengthDelimited);
						writer.WriteMessage(msg,sizeCacheId);
					}
				}
				if(identifier405!=null&&identifier405.Count>0)
				foreach(PlayerIOChannel.identifier391 msg in identifier405){
					if(msg!=null){
						writer.WriteTag(3,WireType.LengthDelimited);
						writer.WriteMessage(msg,sizeCacheId);
					}
				}
			}
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"Provider");
						identifier403=reader.ReadString();
						break;
					case 2:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(2,"PurchaseArguments");
						if(identifier404==null) identifier404=new System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>();
						identifier404.Add(reader.ReadMessage<PlayerIOChannel.KeyValuePair>(new PlayerIOChannel.KeyValuePair()));
						break;
					case 3:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(3,"Items");
						if(identifier405==null) identifier405=new System.Collections.Generic.List<PlayerIOChannel.identifier391>();
						identifier405.Add(reader.ReadMessage<PlayerIOChannel.identifier391>(new PlayerIOChannel.identifier391()));
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				if(identifier403!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetStringSize(identifier403);
				if(identifier404!=null&&identifier404.Count>0)
				foreach(PlayerIOChannel.KeyValuePair msg in identifier404)
					if(msg!=null) size+=MessageSize.GetTagSize(2)+MessageSize.GetMessageSize(msg,sizeCacheId);
				if(identifier405!=null&&identifier405.Count>0)
				foreach(PlayerIOChannel.identifier391 msg in identifier405)
					if(msg!=null) size+=MessageSize.GetTagSize(3)+MessageSize.GetMessageSize(msg,sizeCacheId);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		public class @identifier406:PlayerIOClient.Internal.MPB.IMessage {
			private System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>@providerArguments;
			public System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>@identifier407{
				get{return @providerArguments;}
				set{@providerArguments=(value);}
			}
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer,object sizeCacheId){
				if(identifier407!=null&&identifier407.Count>0)
				foreach(PlayerIOChannel.KeyValuePair msg in identifier407){
					if(msg!=null){
						writer.WriteTag(1,WireType.LengthDelimited);
						writer.WriteMessage(msg,sizeCacheId);
					}
				}
			}
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"ProviderArguments");
						if(identifier407==null) identifier407=new System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>();
						identifier407.Add(reader.ReadMessage<PlayerIOChannel.KeyValuePair>(new PlayerIOChannel.KeyValuePair()));
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				if(identifier407!=null&&identifier407.Count>0)
				foreach(PlayerIOChannel.KeyValuePair msg in identifier407)
					if(msg!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetMessageSize(msg,sizeCacheId);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		public abstract class @identifier408<T> {
			public PlayerIOChannel Channel;
			private bool inUse=false;
			private Callback<T> onSuccess;
			public string Provider;
			public System.Collections.Generic.Dictionary<string,string>PurchaseArguments;
			public System.Collections.Generic.List<PlayerIOChannel.identifier391> Items;
			public abstract T Convert(PlayerIOChannel.identifier406 output);
			public T Call(){
				return Convert(Channel.Call<PlayerIOChannel.identifier402,PlayerIOChannel.identifier406,PlayerIOError>(181,new PlayerIOChannel.identifier402{identifier403=Provider,identifier404=DictionaryConverter.Convert(PurchaseArguments),identifier405=Items}));
			}
			public void CallAsync(Callback<T> onSuccess,Callback<PlayerIOError> onError){
				if(!inUse){
					inUse=true;
					this.onSuccess=onSuccess;
					Channel.Call<PlayerIOChannel.identifier402,PlayerIOChannel.identifier406,PlayerIOError>(181,new PlayerIOChannel.identifier402{identifier403=Provider,identifier404=DictionaryConverter.Convert(PurchaseArguments),identifier405=Items},success,onError);
				}
				else throw new Exception("Caller already in use");
			}
			private void success(PlayerIOChannel.identifier406 output){
				var returnValue=Convert(output);
				if(onSuccess!=null) onSuccess(returnValue);
			}
		}
		public partial class @identifier409:PlayerIOClient.Internal.MPB.IMessage {
			private string@provider;
			private System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>@providerArguments;
			public string@identifier410{
				get{return @provider;}
				set{@provider=(value);}
			}
			public System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>@identifier411{
				get{return @providerArguments;}
				set{@providerArguments=(value);}
			}
			public void Serialize(PlayerIOClient.Internal.MPB.Writer writer,object sizeCacheId){
				if(identifier410!=null){
					writer.WriteTag(1,WireType.LengthDelimited);
					writer.WriteString(identifier410);
				}
				if(identifier411!=null&&identifier411.Count>0)
				foreach(PlayerIOChannel.KeyValuePair msg in identifier411){
					if(msg!=null){
						writer.WriteTag(2,WireType.LengthDelimited);
						writer.WriteMessage(msg,sizeCacheId);
					}
				}
			}
			public void Deserialize(PlayerIOClient.Internal.MPB.Reader reader){
				int tag;
				PlayerIOClient.Internal.MPB.WireType wireType;
				while(reader.ReadHeader(out tag,out wireType))switch(tag){
					case 1:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(1,"Provider");
						identifier410=reader.ReadString();
						break;
					case 2:
						if(wireType!=WireType.LengthDelimited)throw new InvalidPacketException(2,"ProviderArguments");
						if(identifier411==null) identifier411=new System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>();
						identifier411.Add(reader.ReadMessage<PlayerIOChannel.KeyValuePair>(new PlayerIOChannel.KeyValuePair()));
						break;
					default:reader.Skip(tag,wireType);break;
				}
			}
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId) return cachedSize;
				int size=0;
				if(identifier410!=null) size+=MessageSize.GetTagSize(1)+MessageSize.GetStringSize(identifier410);
				if(identifier411!=null&&identifier411.Count>0)
				foreach(PlayerIOChannel.KeyValuePair msg in identifier411)
					if(msg!=null) size+=MessageSize.GetTagSize(2)+MessageSize.GetMessageSize(msg,sizeCacheId);
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
			private object cachedSizeId=null;
			private int cachedSize=0;
		}
		public partial class @CommerceGetProvidersOutput:PlayerIOClient.Internal.MPB.IMessage {
			private System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>@keyValues;
			private PlayerIOChannel.VaultContents@vaultContents;
			public System.Collections.Generic.List<PlayerIOChannel.KeyValuePair>@identifier413{
				get{return @keyValues;}
				set{@keyValues=(value);}
			}
			public PlayerIOChannel.VaultContents@identifier414{
				get{return @vaultContents;}
				set{@vaultContents=(value);}
			}
		}
	}
}
