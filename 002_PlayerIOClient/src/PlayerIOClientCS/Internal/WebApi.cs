using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PlayerIOClient.Internal
{
	public abstract partial class PlayerIOChannel
	{
		public void ServerHeartbeat(string clusterAccessKey,string serverId,int appDomains,int serverTypes,int machineCPU,int processCPU,int memoryUsage,int avaliableMemory,int freeMemory,List<PlayerIOChannel.ServerStatusMessageRunningRoom> runningRooms,List<PlayerIOChannel.ServerStatusMessageUsedResources> usedResources,uint aPIRequests,uint aPIRequestsError,uint aPIRequestsFailed,uint aPIRequestsExecuting,uint aPIRequestsQueued,uint aPIRequestsTime,long serverUnixTimeUtc,Callback<PlayerIOChannel.GetLiveMetricsOutput> onSuccess,Callback<PlayerIOError> onError){
			Callback<PlayerIOChannel.GetLiveMetricsOutput> success = onSuccess==null?null:new Callback<PlayerIOChannel.GetLiveMetricsOutput>(delegate(PlayerIOChannel.GetLiveMetricsOutput args){onSuccess(args);});
			PlayerIOChannel.identifier698 input = new PlayerIOChannel.identifier698{identifier699=clusterAccessKey,identifier700=serverId,AppDomains=appDomains,ServerTypes=serverTypes,MachineCPU=machineCPU,ProcessCPU=processCPU,MemoryUsage=memoryUsage,AvaliableMemory=avaliableMemory,FreeMemory=freeMemory,RunningRooms=runningRooms,UsedResources=usedResources,APIRequests=aPIRequests,APIRequestsError=aPIRequestsError,APIRequestsFailed=aPIRequestsFailed,APIRequestsExecuting=aPIRequestsExecuting,APIRequestsQueued=aPIRequestsQueued,APIRequestsTime=aPIRequestsTime,ServerUnixTimeUtc=serverUnixTimeUtc};
			this.Call(510,input,success,onError);
		}
		public List<string> GetGameAssemblyUrl(string clusterAccessKey,string gameCodeId){
			PlayerIOChannel.GetFileUrlsOutput output=this.Call<PlayerIOChannel.GetFileUrlsInput,PlayerIOChannel.GetFileUrlsOutput,PlayerIOError>(513,new PlayerIOChannel.GetFileUrlsInput{ClusterAccessKey=clusterAccessKey,GameCodeId=gameCodeId});
			return output.FileUrls;
		}
		public void GetGameAssemblyUrl(string clusterAccessKey,string gameCodeId,Callback<List<string>> onSuccess,Callback<PlayerIOError> onError){
			Callback<PlayerIOChannel.GetFileUrlsOutput> success = onSuccess==null?null:new Callback<PlayerIOChannel.GetFileUrlsOutput>(delegate(PlayerIOChannel.GetFileUrlsOutput args){onSuccess(args.FileUrls);});
			PlayerIOChannel.GetFileUrlsInput input = new PlayerIOChannel.GetFileUrlsInput{ClusterAccessKey=clusterAccessKey,GameCodeId=gameCodeId};
			this.Call(513,input,success,onError);
		}
		public PlayerIOChannel.CreateUserOutput DevServerLogin(string username,string password){
			PlayerIOChannel.CreateUserOutput output=this.Call<PlayerIOChannel.CreateUserInput,PlayerIOChannel.CreateUserOutput,PlayerIOError>(524,new PlayerIOChannel.CreateUserInput{Username=username,Password=password});
			return output;
		}
		public void DevServerLogin(string username,string password,Callback<PlayerIOChannel.CreateUserOutput> onSuccess,Callback<PlayerIOError> onError){
			Callback<PlayerIOChannel.CreateUserOutput> success = onSuccess==null?null:new Callback<PlayerIOChannel.CreateUserOutput>(delegate(PlayerIOChannel.CreateUserOutput args){onSuccess(args);});
			PlayerIOChannel.CreateUserInput input = new PlayerIOChannel.CreateUserInput{Username=username,Password=password};
			this.Call(524,input,success,onError);
		}
		public string WebserviceOnlineTest(){
			PlayerIOChannel.StringParameter output=this.Call<PlayerIOChannel.EmptyCall,PlayerIOChannel.StringParameter,PlayerIOError>(533,new PlayerIOChannel.EmptyCall());
			return output.Value;
		}
		public void WebserviceOnlineTest(Callback<string> onSuccess,Callback<PlayerIOError> onError){
			Callback<PlayerIOChannel.StringParameter> success = onSuccess==null?null:new Callback<PlayerIOChannel.StringParameter>(delegate(PlayerIOChannel.StringParameter args){onSuccess(args.Value);});
			this.Call(533,new PlayerIOChannel.EmptyCall(),success,onError);
		}
		public PlayerIOChannel.MyProfileOutput SocialRefresh(){
			PlayerIOChannel.MyProfileOutput output=this.Call<PlayerIOChannel.MyProfileInput,PlayerIOChannel.MyProfileOutput,PlayerIOError>(601,new PlayerIOChannel.MyProfileInput());
			return output;
		}
		public void SocialRefresh(Callback<PlayerIOChannel.MyProfileOutput> onSuccess,Callback<PlayerIOError> onError){
			Callback<PlayerIOChannel.MyProfileOutput> success = onSuccess==null?null:new Callback<PlayerIOChannel.MyProfileOutput>(delegate(PlayerIOChannel.MyProfileOutput args){onSuccess(args);});
			this.Call(601,new PlayerIOChannel.MyProfileInput(),success,onError);
		}
		public List<PlayerIOChannel.FriendsOnlineUpdateProfile> SocialLoadProfiles(List<string> userIds){
			PlayerIOChannel.GetProfilesOutput output=this.Call<PlayerIOChannel.GetProfilesInput,PlayerIOChannel.GetProfilesOutput,PlayerIOError>(604,new PlayerIOChannel.GetProfilesInput{UserIds=userIds});
			return output.Profiles;
		}
		public void SocialLoadProfiles(List<string> userIds,Callback<List<PlayerIOChannel.FriendsOnlineUpdateProfile>> onSuccess,Callback<PlayerIOError> onError){
			Callback<PlayerIOChannel.GetProfilesOutput> success = onSuccess==null?null:new Callback<PlayerIOChannel.GetProfilesOutput>(delegate(PlayerIOChannel.GetProfilesOutput args){onSuccess(args.Profiles);});
			PlayerIOChannel.GetProfilesInput input = new PlayerIOChannel.GetProfilesInput{UserIds=userIds};
			this.Call(604,input,success,onError);
		}
		public class identifier138:PlayerIOChannel
		{
			private string endpointUrl;
			public identifier138(string endpointUrl){this.endpointUrl=endpointUrl;}
			private System.Collections.Hashtable headers=new System.Collections.Hashtable();
			public override string identifier137{
				get{return headers["playertoken"]as string;}
				set{headers=new System.Collections.Hashtable{{"playertoken",value}};}
			}
			private WWW getRequest<A>(int method,MPB.IMessage args){
				try{
					byte[] payload=MPB.MessageSerializer.Serialize(args);
					return new WWW(endpointUrl+'/'+method,payload.Length>0?payload:new byte[1],headers);
				}catch(Exception ex){UnityEngine.Debug.LogError(ex.ToString());throw;}
			}
			public override O Call<A,O,E>(int method,A args){
				throw new PlayerIOError(ErrorCode.GeneralError,"Synchronous calls are not support with Unity3D, because they would stall the entire unity runtime");
			}
			public override void Call<A,O,E>(int method,A args,Callback<O> success,Callback<E> error){
				identifier20.Enqueue(call<A,O,E>(method,args,success,error));
			}
			private IEnumerator call<A,O,E>(int method,A args,Callback<O> success,Callback<E> error) where A:MPB.IMessage,new() where O:MPB.IMessage,new() where E:Exception
			{
				WWW www=getRequest<A>(method,args);
				yield return www;
				try{
					if(www.error==null){
						using(MemoryStream response=new MemoryStream(www.bytes)){
							if(readHeader(response)){
								if(success!=null){
									success(MPB.MessageSerializer.Deserialize<O>(response));
								}
							}else{
								if(error!=null){
									error(GetError<E>(response));
								}
							}
						}
					}else
					{
						if(error!=null){
							error(new PlayerIOError(ErrorCode.GeneralError,www.error)as E);
						}else{
							UnityEngine.Debug.LogError(new PlayerIOError(ErrorCode.GeneralError,www.error));
						}
					}
				}catch(Exception ex){UnityEngine.Debug.LogError(ex.ToString());}
			}
			private bool readHeader(Stream responseStream){
				bool isHeader=responseStream.ReadByte()==1;
				if(isHeader){
					ushort len=(ushort)((responseStream.ReadByte()<<8)|responseStream.ReadByte());
					byte[] data=new byte[len];
					responseStream.Read(data,0,data.Length);
					this.identifier137=UTF8Encoding.UTF8.GetString(data,0,data.Length);
				}
				bool success=responseStream.ReadByte()==1;
				return success;
			}
		}
		public partial class identifier143:MPB.IMessage
		{
			private string _gameId;
			private string _connectionId;
			private string _userId;
			private string _auth;
			private string _partnerId;
			private List<string> _playerInsightSegments;
			private string _clientAPI;
			private List<identifier152> _clientInfo;
			public string identifier144{get{return _gameId;}set{_gameId=value;}}
			public string identifier145{get{return _connectionId;}set{_connectionId=value;}}
			public string identifier146{get{return _userId;}set{_userId=value;}}
			public string identifier147{get{return _auth;}set{_auth=value;}}
			public string identifier148{get{return _partnerId;}set{_partnerId=value;}}
			public List<string> identifier149{get{return _playerInsightSegments;}set{_playerInsightSegments=value;}}
			public string identifier150{get{return _clientAPI;}set{_clientAPI=value;}}
			public List<PlayerIOChannel.identifier152> identifier151{get{return _clientInfo;}set{_clientInfo=value;}}
			private object cachedSizeId=null;
			private int cachedSize=0;
			public void Serialize(MPB.Writer writer,object sizeCacheId){
				if(identifier144!=null){
					writer.WriteTag(1,MPB.WireType.LengthDelimited);
					writer.WriteString(identifier144);
				}
				if(identifier145!=null){
					writer.WriteTag(2,MPB.WireType.LengthDelimited);
					writer.WriteString(identifier145);
				}
				if(identifier146!=null){
					writer.WriteTag(3,MPB.WireType.LengthDelimited);
					writer.WriteString(identifier146);
				}
				if(identifier147!=null){
					writer.WriteTag(4,MPB.WireType.LengthDelimited);
					writer.WriteString(identifier147);
				}
				if(identifier148!=null){
					writer.WriteTag(5,MPB.WireType.LengthDelimited);
					writer.WriteString(identifier148);
				}
				if(identifier149!=null&&identifier149.Count>0){
					foreach(string item in identifier149)
					{
						if(item!=null){
							writer.WriteTag(6,MPB.WireType.LengthDelimited);
							writer.WriteString(item);
						}
					}
				}
				if(identifier150!=null){
					writer.WriteTag(7,MPB.WireType.LengthDelimited);
					writer.WriteString(identifier150);
				}
				if(identifier151!=null&&identifier151.Count>0){
					foreach(PlayerIOChannel.identifier152 item in identifier151)
					{
						if(item!=null){
							writer.WriteTag(8,MPB.WireType.LengthDelimited);
							writer.WriteMessage(item,sizeCacheId);
						}
					}
				}
			}
			public void Deserialize(MPB.Reader reader){
				int tag;
				MPB.WireType type;
				while(reader.ReadHeader(out tag,out type))switch(tag){
					case 1:
						if(type==MPB.WireType.LengthDelimited){
							identifier144 = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(1,"GameId");
						}
						break;
					case 2:
						if(type==MPB.WireType.LengthDelimited){
							identifier145 = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(2,"ConnectionId");
						}
						break;
					case 3:
						if(type==MPB.WireType.LengthDelimited){
							identifier146 = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(3,"UserId");
						}
						break;
					case 4:
						if(type==MPB.WireType.LengthDelimited){
							identifier147 = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(4,"Auth");
						}
						break;
					case 5:
						if(type==MPB.WireType.LengthDelimited){
							identifier148 = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(5,"PartnerId");
						}
						break;
					case 6:
						if(type==MPB.WireType.LengthDelimited){
							if(identifier149==null){
								identifier149=new List<string>();
							}
							identifier149.Add(reader.ReadString());
						}else{
							throw new MPB.InvalidPacketException(6,"PlayerInsightSegments");
						}
						break;
					case 7:
						if(type==MPB.WireType.LengthDelimited){
							identifier150 = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(7,"ClientAPI");
						}
						break;
					case 8:
						if(type==MPB.WireType.LengthDelimited){
							if(identifier151==null){
								identifier151=new List<PlayerIOChannel.identifier152>();
							}
							identifier151.Add(reader.ReadMessage<PlayerIOChannel.identifier152>(new PlayerIOChannel.identifier152()));
						}else{
							throw new MPB.InvalidPacketException(8,"ClientInfo");
						}
						break;
					default:
						reader.Skip(tag,type);
						break;
				}
			}
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId)return cachedSize;
				int size=0;
				if(identifier144!=null){
					size+=MPB.MessageSize.GetTagSize(1)+MPB.MessageSize.GetStringSize(identifier144);
				}
				if(identifier145!=null){
					size+=MPB.MessageSize.GetTagSize(2)+MPB.MessageSize.GetStringSize(identifier145);
				}
				if(identifier146!=null){
					size+=MPB.MessageSize.GetTagSize(3)+MPB.MessageSize.GetStringSize(identifier146);
				}
				if(identifier147!=null){
					size+=MPB.MessageSize.GetTagSize(4)+MPB.MessageSize.GetStringSize(identifier147);
				}
				if(identifier148!=null){
					size+=MPB.MessageSize.GetTagSize(5)+MPB.MessageSize.GetStringSize(identifier148);
				}
				if(identifier149!=null&&identifier149.Count>0){
					foreach(string item in identifier149)
					{
						if(item!=null){
							size+=
							MPB.MessageSize.GetTagSize(6)+MPB.MessageSize.GetStringSize(item);
						}
					}
				}
				if(identifier150!=null){
					size+=MPB.MessageSize.GetTagSize(7)+MPB.MessageSize.GetStringSize(identifier150);
				}
				if(identifier151!=null&&identifier151.Count>0){
					foreach(PlayerIOChannel.identifier152 item in identifier151)
					{
						if(item!=null){
							size+=MPB.MessageSize.GetTagSize(8)+MPB.MessageSize.GetMessageSize(item,sizeCacheId);
						}
					}
				}
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
		}
		public class identifier152:MPB.IMessage
		{
			private string _key;
			private string _value;
			public string identifier153{get{return _key;}set{_key=value;}}
			public string identifier154{get{return _value;}set{_value=value;}}
			private object cachedSizeId=null;
			private int cachedSize=0;
			public void Serialize(MPB.Writer writer,object sizeCacheId){
				if(identifier153!=null){
					writer.WriteTag(1,MPB.WireType.LengthDelimited);
					writer.WriteString(identifier153);
				}
				if(identifier154!=null){
					writer.WriteTag(2,MPB.WireType.LengthDelimited);
					writer.WriteString(identifier154);
				}
			}
			public void Deserialize(MPB.Reader reader){
				int tag;
				MPB.WireType type;
				while(reader.ReadHeader(out tag,out type))switch(tag){
					case 1:
						if(type==MPB.WireType.LengthDelimited){
							identifier153 = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(1,"Key");
						}
						break;
					case 2:
						if(type==MPB.WireType.LengthDelimited){
							identifier154 = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(2,"Value");
						}
						break;
					default:
						reader.Skip(tag,type);
						break;
				}
			}
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId)return cachedSize;
				int size=0;
				if(identifier153!=null){
					size+=MPB.MessageSize.GetTagSize(1)+MPB.MessageSize.GetStringSize(identifier153);
				}
				if(identifier154!=null){
					size+=MPB.MessageSize.GetTagSize(2)+MPB.MessageSize.GetStringSize(identifier154);
				}
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
		}
		public class identifier155:MPB.IMessage
		{
			private string _token;
			private string _userId;
			private bool _showBranding;
			private string _gameFSRedirectMap;
			private string _partnerId;
			private identifier162 _playerInsightState;
			public string identifier156{get{return _token;}set{_token=value;}}
			public string identifier157{get{return _userId;}set{_userId=value;}}
			public bool identifier158{get{return _showBranding;}set{_showBranding=value;}}
			public string identifier159{get{return _gameFSRedirectMap;}set{_gameFSRedirectMap=value;}}
			public string identifier160{get{return _partnerId;}set{_partnerId=value;}}
			public PlayerIOChannel.identifier162 identifier161{get{return _playerInsightState;}set{_playerInsightState=value;}}
			private object cachedSizeId=null;
			private int cachedSize=0;
			public void Serialize(MPB.Writer writer,object sizeCacheId){
				if(identifier156!=null){
					writer.WriteTag(1,MPB.WireType.LengthDelimited);
					writer.WriteString(identifier156);
				}
				if(identifier157!=null){
					writer.WriteTag(2,MPB.WireType.LengthDelimited);
					writer.WriteString(identifier157);
				}
				if(identifier158){
					writer.WriteTag(3,MPB.WireType.Varint);
					writer.WriteBool(identifier158);
				}
				if(identifier159!=null){
					writer.WriteTag(4,MPB.WireType.LengthDelimited);
					writer.WriteString(identifier159);
				}
				if(identifier160!=null){
					writer.WriteTag(5,MPB.WireType.LengthDelimited);
					writer.WriteString(identifier160);
				}
				if(identifier161!=null){
					writer.WriteTag(6,MPB.WireType.LengthDelimited);
					writer.WriteMessage(identifier161,sizeCacheId);
				}
			}
			public void Deserialize(MPB.Reader reader){
				int tag;
				MPB.WireType type;
				while(reader.ReadHeader(out tag,out type))switch(tag){
					case 1:
						if(type==MPB.WireType.LengthDelimited){
							identifier156 = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(1,"Token");
						}
						break;
					case 2:
						if(type==MPB.WireType.LengthDelimited){
							identifier157 = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(2,"UserId");
						}
						break;
					case 3:
						if(type==MPB.WireType.Varint){
							identifier158 = reader.ReadBool();
						}else{
							throw new MPB.InvalidPacketException(3,"ShowBranding");
						}
						break;
					case 4:
						if(type==MPB.WireType.LengthDelimited){
							identifier159 = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(4,"GameFSRedirectMap");
						}
						break;
					case 5:
						if(type==MPB.WireType.LengthDelimited){
							identifier160 = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(5,"PartnerId");
						}
						break;
					case 6:
						if(type==MPB.WireType.LengthDelimited){
							identifier161 = reader.ReadMessage<PlayerIOChannel.identifier162>(new PlayerIOChannel.identifier162());
						}else{
							throw new MPB.InvalidPacketException(6,"PlayerInsightState");
						}
						break;
					default:
						reader.Skip(tag,type);
						break;
				}
			}
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId)return cachedSize;
				int size=0;
				if(identifier156!=null){
					size+=MPB.MessageSize.GetTagSize(1)+MPB.MessageSize.GetStringSize(identifier156);
				}
				if(identifier157!=null){
					size+=MPB.MessageSize.GetTagSize(2)+MPB.MessageSize.GetStringSize(identifier157);
				}
				if(identifier158){
					size+=MPB.MessageSize.GetTagSize(3)+MPB.MessageSize.GetBoolSize(identifier158);
				}
				if(identifier159!=null){
					size+=MPB.MessageSize.GetTagSize(4)+MPB.MessageSize.GetStringSize(identifier159);
				}
				if(identifier160!=null){
					size+=MPB.MessageSize.GetTagSize(5)+MPB.MessageSize.GetStringSize(identifier160);
				}
				if(identifier161!=null){
					size+=
					MPB.MessageSize.GetTagSize(6)+MPB.MessageSize.GetMessageSize(identifier161,sizeCacheId);
				}
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
		}
		public partial class identifier162:MPB.IMessage
		{
			private int _schemaVersion;
			private List<identifier152> _attributes;
			public int identifier163{get{return _schemaVersion;}set{_schemaVersion=value;}}
			public List<PlayerIOChannel.identifier152> identifier164{get{return _attributes;}set{_attributes=value;}}
		}
	}
}
