/*
 * Wraps web-service calls as pairs of methods, one blocking and one callback-based, that build a
 * request message, pass it with a numeric method id to Call, and unwrap a field of the reply. In
 * Unity, HttpChannel implements Call. The blocking overload always throws. The callback overload
 * queues a coroutine that posts the serialized message to endpointUrl plus "/" plus the method id,
 * waits for the response, and reads a small header. The header may carry a new player token, which
 * replaces the request headers, and then a success flag that decides whether the rest of the
 * response is read as the output message or as an error. The message classes write each non-null
 * field as a tagged entry and cache their computed size per sizeCacheId object.
 */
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
		/// <summary>
		/// Copies every argument into one ServerStatusMessage and hands the GetLiveMetricsOutput
		/// reply to onSuccess unchanged.
		/// </summary>
		public void ServerHeartbeat(string clusterAccessKey,string serverId,int appDomains,int serverTypes,int machineCPU,int processCPU,int memoryUsage,int avaliableMemory,int freeMemory,List<PlayerIOChannel.ServerStatusMessageRunningRoom> runningRooms,List<PlayerIOChannel.ServerStatusMessageUsedResources> usedResources,uint aPIRequests,uint aPIRequestsError,uint aPIRequestsFailed,uint aPIRequestsExecuting,uint aPIRequestsQueued,uint aPIRequestsTime,long serverUnixTimeUtc,Callback<PlayerIOChannel.GetLiveMetricsOutput> onSuccess,Callback<PlayerIOError> onError){
			// A null onSuccess stays null instead of being wrapped, so the channel sees no success
			// callback and skips that step.
			Callback<PlayerIOChannel.GetLiveMetricsOutput> success = onSuccess==null?null:new Callback<PlayerIOChannel.GetLiveMetricsOutput>(delegate(PlayerIOChannel.GetLiveMetricsOutput args){onSuccess(args);});
			PlayerIOChannel.ServerStatusMessage input = new PlayerIOChannel.ServerStatusMessage{ClusterAccessKey=clusterAccessKey,ServerId=serverId,AppDomains=appDomains,ServerTypes=serverTypes,MachineCPU=machineCPU,ProcessCPU=processCPU,MemoryUsage=memoryUsage,AvaliableMemory=avaliableMemory,FreeMemory=freeMemory,RunningRooms=runningRooms,UsedResources=usedResources,APIRequests=aPIRequests,APIRequestsError=aPIRequestsError,APIRequestsFailed=aPIRequestsFailed,APIRequestsExecuting=aPIRequestsExecuting,APIRequestsQueued=aPIRequestsQueued,APIRequestsTime=aPIRequestsTime,ServerUnixTimeUtc=serverUnixTimeUtc};
			this.Call(510,input,success,onError);
		}
		/// <summary>
		/// Blocking form that returns only FileUrls from the reply; on HttpChannel it throws a
		/// PlayerIOError, because that channel's blocking Call always throws.
		/// </summary>
		public List<string> GetGameAssemblyUrl(string clusterAccessKey,string gameCodeId){
			PlayerIOChannel.GetFileUrlsOutput output=this.Call<PlayerIOChannel.GetFileUrlsInput,PlayerIOChannel.GetFileUrlsOutput,PlayerIOError>(513,new PlayerIOChannel.GetFileUrlsInput{ClusterAccessKey=clusterAccessKey,GameCodeId=gameCodeId});
			return output.FileUrls;
		}
		public void GetGameAssemblyUrl(string clusterAccessKey,string gameCodeId,Callback<List<string>> onSuccess,Callback<PlayerIOError> onError){
			// The wrapper strips the reply down to its FileUrls list before calling onSuccess.
			Callback<PlayerIOChannel.GetFileUrlsOutput> success = onSuccess==null?null:new Callback<PlayerIOChannel.GetFileUrlsOutput>(delegate(PlayerIOChannel.GetFileUrlsOutput args){onSuccess(args.FileUrls);});
			PlayerIOChannel.GetFileUrlsInput input = new PlayerIOChannel.GetFileUrlsInput{ClusterAccessKey=clusterAccessKey,GameCodeId=gameCodeId};
			this.Call(513,input,success,onError);
		}
		/// <summary>
		/// Returns the whole CreateUserOutput, unlike the methods that unwrap a single field.
		/// </summary>
		public PlayerIOChannel.CreateUserOutput DevServerLogin(string username,string password){
			PlayerIOChannel.CreateUserOutput output=this.Call<PlayerIOChannel.CreateUserInput,PlayerIOChannel.CreateUserOutput,PlayerIOError>(524,new PlayerIOChannel.CreateUserInput{Username=username,Password=password});
			return output;
		}
		public void DevServerLogin(string username,string password,Callback<PlayerIOChannel.CreateUserOutput> onSuccess,Callback<PlayerIOError> onError){
			Callback<PlayerIOChannel.CreateUserOutput> success = onSuccess==null?null:new Callback<PlayerIOChannel.CreateUserOutput>(delegate(PlayerIOChannel.CreateUserOutput args){onSuccess(args);});
			PlayerIOChannel.CreateUserInput input = new PlayerIOChannel.CreateUserInput{Username=username,Password=password};
			this.Call(524,input,success,onError);
		}
		/// <summary>
		/// Sends an EmptyCall with no fields and returns the Value string of the StringParameter
		/// reply.
		/// </summary>
		public string WebserviceOnlineTest(){
			PlayerIOChannel.StringParameter output=this.Call<PlayerIOChannel.EmptyCall,PlayerIOChannel.StringParameter,PlayerIOError>(533,new PlayerIOChannel.EmptyCall());
			return output.Value;
		}
		public void WebserviceOnlineTest(Callback<string> onSuccess,Callback<PlayerIOError> onError){
			Callback<PlayerIOChannel.StringParameter> success = onSuccess==null?null:new Callback<PlayerIOChannel.StringParameter>(delegate(PlayerIOChannel.StringParameter args){onSuccess(args.Value);});
			this.Call(533,new PlayerIOChannel.EmptyCall(),success,onError);
		}
		/// <summary>
		/// Sends an empty MyProfileInput; everything the server needs has to come from the request
		/// headers, such as the player token.
		/// </summary>
		public PlayerIOChannel.MyProfileOutput SocialRefresh(){
			PlayerIOChannel.MyProfileOutput output=this.Call<PlayerIOChannel.MyProfileInput,PlayerIOChannel.MyProfileOutput,PlayerIOError>(601,new PlayerIOChannel.MyProfileInput());
			return output;
		}
		public void SocialRefresh(Callback<PlayerIOChannel.MyProfileOutput> onSuccess,Callback<PlayerIOError> onError){
			Callback<PlayerIOChannel.MyProfileOutput> success = onSuccess==null?null:new Callback<PlayerIOChannel.MyProfileOutput>(delegate(PlayerIOChannel.MyProfileOutput args){onSuccess(args);});
			this.Call(601,new PlayerIOChannel.MyProfileInput(),success,onError);
		}
		/// <summary>
		/// Returns only the Profiles list from the GetProfilesOutput reply.
		/// </summary>
		public List<PlayerIOChannel.FriendsOnlineUpdateProfile> SocialLoadProfiles(List<string> userIds){
			PlayerIOChannel.GetProfilesOutput output=this.Call<PlayerIOChannel.GetProfilesInput,PlayerIOChannel.GetProfilesOutput,PlayerIOError>(604,new PlayerIOChannel.GetProfilesInput{UserIds=userIds});
			return output.Profiles;
		}
		public void SocialLoadProfiles(List<string> userIds,Callback<List<PlayerIOChannel.FriendsOnlineUpdateProfile>> onSuccess,Callback<PlayerIOError> onError){
			Callback<PlayerIOChannel.GetProfilesOutput> success = onSuccess==null?null:new Callback<PlayerIOChannel.GetProfilesOutput>(delegate(PlayerIOChannel.GetProfilesOutput args){onSuccess(args.Profiles);});
			PlayerIOChannel.GetProfilesInput input = new PlayerIOChannel.GetProfilesInput{UserIds=userIds};
			this.Call(604,input,success,onError);
		}
		/// <summary>
		/// Channel that carries calls over Unity's WWW class, which supports only the asynchronous
		/// path.
		/// </summary>
		public class HttpChannel:PlayerIOChannel
		{
			private string endpointUrl;
			public HttpChannel(string endpointUrl){this.endpointUrl=endpointUrl;}
			/// <summary>
			/// Sent with every request; the PlayerToken setter is the only code here that writes to
			/// it.
			/// </summary>
			private System.Collections.Hashtable headers=new System.Collections.Hashtable();
			public override string PlayerToken{
				// Yields null when no token has been stored or the stored value is not a string.
				get{return headers["playertoken"]as string;}
				// Assigning builds a new table with only the token entry, so any other header held
				// before is dropped. The next request made by getRequest carries the new value.
				set{headers=new System.Collections.Hashtable{{"playertoken",value}};}
			}
			/// <summary>
			/// Builds the URL from the method id as decimal text, for example endpoint "E" and
			/// method 601 give "E/601". Exceptions are logged and rethrown; the caller at the start
			/// of the call coroutine sits outside its try block, so they escape to whatever steps
			/// the enumerator.
			/// </summary>
			private WWW getRequest<A>(int method,MPB.IMessage args){
				try{
					byte[] payload=MPB.MessageSerializer.Serialize(args);
					// A message with all fields null serializes to zero bytes; a single zero byte
					// is sent instead, so the body is never empty.
					return new WWW(endpointUrl+'/'+method,payload.Length>0?payload:new byte[1],headers);
				}catch(Exception ex){UnityEngine.Debug.LogError(ex.ToString());throw;}
			}
			public override O Call<A,O,E>(int method,A args){
				// Throws on every call, so the blocking wrappers above cannot be used through this
				// channel.
				throw new PlayerIOError(ErrorCode.GeneralError,"Synchronous calls are not support with Unity3D, because they would stall the entire unity runtime");
			}
			public override void Call<A,O,E>(int method,A args,Callback<O> success,Callback<E> error){
				// Because call is an iterator, none of its body, not even getRequest, runs until
				// the enumerator is stepped after being enqueued.
				RequestRunner.Enqueue(call<A,O,E>(method,args,success,error));
			}
			/// <summary>
			/// Runs one request as a coroutine: it sends, waits, splits on the transport error and
			/// then on the header's success flag, and delivers either the deserialized output or an
			/// error to the matching callback.
			/// </summary>
			private IEnumerator call<A,O,E>(int method,A args,Callback<O> success,Callback<E> error) where A:MPB.IMessage,new() where O:MPB.IMessage,new() where E:Exception
			{
				WWW www=getRequest<A>(method,args);
				// Yielding the WWW suspends the coroutine until Unity has finished the download.
				yield return www;
				try{
					// A null error means the HTTP exchange itself worked; the header's success
					// byte can still report an error from the service.
					if(www.error==null){
						using(MemoryStream response=new MemoryStream(www.bytes)){
							// readHeader consumes the header bytes, leaving the stream at the
							// start of the output or error body.
							if(readHeader(response)){
								if(success!=null){
									success(MPB.MessageSerializer.Deserialize<O>(response));
								}
							}else{
								if(error!=null){
									// On a failure flag, GetError builds the error object from the
									// remaining bytes; with no error callback the result is
									// dropped without logging.
									error(GetError<E>(response));
								}
							}
						}
					}else
					{
						// A transport failure is turned into a GeneralError carrying Unity's error
						// text. It is logged only when no error callback was given.
						if(error!=null){
							error(new PlayerIOError(ErrorCode.GeneralError,www.error)as E);
						}else{
							UnityEngine.Debug.LogError(new PlayerIOError(ErrorCode.GeneralError,www.error));
						}
					}
				}catch(Exception ex){UnityEngine.Debug.LogError(ex.ToString());}
			}
			/// <summary>
			/// Response header layout: one byte, where 1 means a token follows, then, if so, a
			/// two-byte length and that many UTF-8 bytes, then one success byte. For example, 01 00
			/// 03 'a' 'b' 'c' 01 stores token "abc" and returns true. Any success byte other than
			/// 1, including the -1 that ReadByte returns at end of stream, gives false.
			/// </summary>
			private bool readHeader(Stream responseStream){
				bool isHeader=responseStream.ReadByte()==1;
				if(isHeader){
					// Big-endian length: bytes 0x01 and 0x2C give (1<<8)|44 = 300.
					ushort len=(ushort)((responseStream.ReadByte()<<8)|responseStream.ReadByte());
					byte[] data=new byte[len];
					responseStream.Read(data,0,data.Length);
					// Storing the token through the property replaces the headers table, so every
					// later request carries it.
					this.PlayerToken=UTF8Encoding.UTF8.GetString(data,0,data.Length);
				}
				bool success=responseStream.ReadByte()==1;
				return success;
			}
		}
		public partial class ConnectArgs:MPB.IMessage
		{
			/// <summary>
			/// Backing fields for the connect request; null strings and null or empty lists are
			/// left out of the serialized message.
			/// </summary>
			private string _gameId;
			private string _connectionId;
			private string _userId;
			private string _auth;
			private string _partnerId;
			private List<string> _playerInsightSegments;
			private string _clientAPI;
			private List<KeyValuePair> _clientInfo;
			public string GameId{get{return _gameId;}set{_gameId=value;}}
			public string ConnectionId{get{return _connectionId;}set{_connectionId=value;}}
			public string UserId{get{return _userId;}set{_userId=value;}}
			public string Auth{get{return _auth;}set{_auth=value;}}
			public string PartnerId{get{return _partnerId;}set{_partnerId=value;}}
			public List<string> PlayerInsightSegments{get{return _playerInsightSegments;}set{_playerInsightSegments=value;}}
			public string ClientAPI{get{return _clientAPI;}set{_clientAPI=value;}}
			public List<PlayerIOChannel.KeyValuePair> ClientInfo{get{return _clientInfo;}set{_clientInfo=value;}}
			/// <summary>
			/// The size cache is keyed by reference to the sizeCacheId object. After changing a
			/// field, pass a new id or the old size comes back.
			/// </summary>
			private object cachedSizeId=null;
			private int cachedSize=0;
			/// <summary>
			/// Writes fields in tag order 1 to 8. Each list element becomes its own entry with the
			/// list's tag, and null elements are skipped, so a list of ["a", null, "b"] writes two
			/// tag-6 entries.
			/// </summary>
			public void Serialize(MPB.Writer writer,object sizeCacheId){
				if(GameId!=null){
					writer.WriteTag(1,MPB.WireType.LengthDelimited);
					writer.WriteString(GameId);
				}
				if(ConnectionId!=null){
					writer.WriteTag(2,MPB.WireType.LengthDelimited);
					writer.WriteString(ConnectionId);
				}
				if(UserId!=null){
					writer.WriteTag(3,MPB.WireType.LengthDelimited);
					writer.WriteString(UserId);
				}
				if(Auth!=null){
					writer.WriteTag(4,MPB.WireType.LengthDelimited);
					writer.WriteString(Auth);
				}
				if(PartnerId!=null){
					writer.WriteTag(5,MPB.WireType.LengthDelimited);
					writer.WriteString(PartnerId);
				}
				if(PlayerInsightSegments!=null&&PlayerInsightSegments.Count>0){
					foreach(string item in PlayerInsightSegments)
					{
						if(item!=null){
							writer.WriteTag(6,MPB.WireType.LengthDelimited);
							writer.WriteString(item);
						}
					}
				}
				if(ClientAPI!=null){
					writer.WriteTag(7,MPB.WireType.LengthDelimited);
					writer.WriteString(ClientAPI);
				}
				if(ClientInfo!=null&&ClientInfo.Count>0){
					foreach(PlayerIOChannel.KeyValuePair item in ClientInfo)
					{
						if(item!=null){
							writer.WriteTag(8,MPB.WireType.LengthDelimited);
							// Passing the same sizeCacheId lets the nested write reuse the size
							// each KeyValuePair cached during CalculateSize.
							writer.WriteMessage(item,sizeCacheId);
						}
					}
				}
			}
			public void Deserialize(MPB.Reader reader){
				int tag;
				MPB.WireType type;
				// Reads entries until ReadHeader reports no more. Unknown tags are skipped, so
				// added fields do not break older readers. A known tag with the wrong wire type
				// throws InvalidPacketException with the tag and field name.
				while(reader.ReadHeader(out tag,out type))switch(tag){
					case 1:
						if(type==MPB.WireType.LengthDelimited){
							GameId = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(1,"GameId");
						}
						break;
					case 2:
						if(type==MPB.WireType.LengthDelimited){
							ConnectionId = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(2,"ConnectionId");
						}
						break;
					case 3:
						if(type==MPB.WireType.LengthDelimited){
							UserId = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(3,"UserId");
						}
						break;
					case 4:
						if(type==MPB.WireType.LengthDelimited){
							Auth = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(4,"Auth");
						}
						break;
					case 5:
						if(type==MPB.WireType.LengthDelimited){
							PartnerId = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(5,"PartnerId");
						}
						break;
					case 6:
						if(type==MPB.WireType.LengthDelimited){
							// The list is created on first use and never cleared, so deserializing
							// into an object that already holds entries appends to them; scalar
							// fields are simply overwritten.
							if(PlayerInsightSegments==null){
								PlayerInsightSegments=new List<string>();
							}
							PlayerInsightSegments.Add(reader.ReadString());
						}else{
							throw new MPB.InvalidPacketException(6,"PlayerInsightSegments");
						}
						break;
					case 7:
						if(type==MPB.WireType.LengthDelimited){
							ClientAPI = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(7,"ClientAPI");
						}
						break;
					case 8:
						if(type==MPB.WireType.LengthDelimited){
							if(ClientInfo==null){
								ClientInfo=new List<PlayerIOChannel.KeyValuePair>();
							}
							ClientInfo.Add(reader.ReadMessage<PlayerIOChannel.KeyValuePair>(new PlayerIOChannel.KeyValuePair()));
						}else{
							throw new MPB.InvalidPacketException(8,"ClientInfo");
						}
						break;
					default:
						reader.Skip(tag,type);
						break;
				}
			}
			/// <summary>
			/// Must mirror Serialize field for field, since the writer relies on this size for
			/// length prefixes. A field added to one and not the other corrupts the output.
			/// </summary>
			public int CalculateSize(object sizeCacheId){
				if(cachedSizeId==sizeCacheId)return cachedSize;
				int size=0;
				if(GameId!=null){
					size+=MPB.MessageSize.GetTagSize(1)+MPB.MessageSize.GetStringSize(GameId);
				}
				if(ConnectionId!=null){
					size+=MPB.MessageSize.GetTagSize(2)+MPB.MessageSize.GetStringSize(ConnectionId);
				}
				if(UserId!=null){
					size+=MPB.MessageSize.GetTagSize(3)+MPB.MessageSize.GetStringSize(UserId);
				}
				if(Auth!=null){
					size+=MPB.MessageSize.GetTagSize(4)+MPB.MessageSize.GetStringSize(Auth);
				}
				if(PartnerId!=null){
					size+=MPB.MessageSize.GetTagSize(5)+MPB.MessageSize.GetStringSize(PartnerId);
				}
				if(PlayerInsightSegments!=null&&PlayerInsightSegments.Count>0){
					foreach(string item in PlayerInsightSegments)
					{
						if(item!=null){
							size+=
							MPB.MessageSize.GetTagSize(6)+MPB.MessageSize.GetStringSize(item);
						}
					}
				}
				if(ClientAPI!=null){
					size+=MPB.MessageSize.GetTagSize(7)+MPB.MessageSize.GetStringSize(ClientAPI);
				}
				if(ClientInfo!=null&&ClientInfo.Count>0){
					foreach(PlayerIOChannel.KeyValuePair item in ClientInfo)
					{
						if(item!=null){
							// Nested messages add their own size under the same sizeCacheId, which
							// fills the cache that WriteMessage later reads.
							size+=MPB.MessageSize.GetTagSize(8)+MPB.MessageSize.GetMessageSize(item,sizeCacheId);
						}
					}
				}
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
		}
		/// <summary>
		/// A string pair used for ClientInfo entries and for PlayerInsightState attributes. Either
		/// side may be null, and a null side is simply not written.
		/// </summary>
		public class KeyValuePair:MPB.IMessage
		{
			private string _key;
			private string _value;
			public string Key{get{return _key;}set{_key=value;}}
			public string Value{get{return _value;}set{_value=value;}}
			private object cachedSizeId=null;
			private int cachedSize=0;
			public void Serialize(MPB.Writer writer,object sizeCacheId){
				if(Key!=null){
					writer.WriteTag(1,MPB.WireType.LengthDelimited);
					writer.WriteString(Key);
				}
				if(Value!=null){
					writer.WriteTag(2,MPB.WireType.LengthDelimited);
					writer.WriteString(Value);
				}
			}
			public void Deserialize(MPB.Reader reader){
				int tag;
				MPB.WireType type;
				while(reader.ReadHeader(out tag,out type))switch(tag){
					case 1:
						if(type==MPB.WireType.LengthDelimited){
							Key = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(1,"Key");
						}
						break;
					case 2:
						if(type==MPB.WireType.LengthDelimited){
							Value = reader.ReadString();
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
				// Same reference-keyed cache as ConnectArgs: the same id object returns the stored
				// size without re-reading Key or Value.
				if(cachedSizeId==sizeCacheId)return cachedSize;
				int size=0;
				if(Key!=null){
					size+=MPB.MessageSize.GetTagSize(1)+MPB.MessageSize.GetStringSize(Key);
				}
				if(Value!=null){
					size+=MPB.MessageSize.GetTagSize(2)+MPB.MessageSize.GetStringSize(Value);
				}
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
		}
		/// <summary>
		/// Reply to a connect request. Its fields use the same tag-per-field layout, with one
		/// boolean and one nested message.
		/// </summary>
		public class ConnectOutput:MPB.IMessage
		{
			private string _token;
			private string _userId;
			private bool _showBranding;
			private string _gameFSRedirectMap;
			private string _partnerId;
			private PlayerInsightState _playerInsightState;
			public string Token{get{return _token;}set{_token=value;}}
			public string UserId{get{return _userId;}set{_userId=value;}}
			public bool ShowBranding{get{return _showBranding;}set{_showBranding=value;}}
			public string GameFSRedirectMap{get{return _gameFSRedirectMap;}set{_gameFSRedirectMap=value;}}
			public string PartnerId{get{return _partnerId;}set{_partnerId=value;}}
			public PlayerIOChannel.PlayerInsightState PlayerInsightState{get{return _playerInsightState;}set{_playerInsightState=value;}}
			private object cachedSizeId=null;
			private int cachedSize=0;
			public void Serialize(MPB.Writer writer,object sizeCacheId){
				if(Token!=null){
					writer.WriteTag(1,MPB.WireType.LengthDelimited);
					writer.WriteString(Token);
				}
				if(UserId!=null){
					writer.WriteTag(2,MPB.WireType.LengthDelimited);
					writer.WriteString(UserId);
				}
				// False is not written. Because a missing field deserializes to the default false,
				// absent and false read back the same.
				if(ShowBranding){
					writer.WriteTag(3,MPB.WireType.Varint);
					writer.WriteBool(ShowBranding);
				}
				if(GameFSRedirectMap!=null){
					writer.WriteTag(4,MPB.WireType.LengthDelimited);
					writer.WriteString(GameFSRedirectMap);
				}
				if(PartnerId!=null){
					writer.WriteTag(5,MPB.WireType.LengthDelimited);
					writer.WriteString(PartnerId);
				}
				// The nested state is written as a length-delimited message under tag 6, sized
				// with the same sizeCacheId.
				if(PlayerInsightState!=null){
					writer.WriteTag(6,MPB.WireType.LengthDelimited);
					writer.WriteMessage(PlayerInsightState,sizeCacheId);
				}
			}
			public void Deserialize(MPB.Reader reader){
				int tag;
				MPB.WireType type;
				while(reader.ReadHeader(out tag,out type))switch(tag){
					case 1:
						if(type==MPB.WireType.LengthDelimited){
							Token = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(1,"Token");
						}
						break;
					case 2:
						if(type==MPB.WireType.LengthDelimited){
							UserId = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(2,"UserId");
						}
						break;
					case 3:
						if(type==MPB.WireType.Varint){
							ShowBranding = reader.ReadBool();
						}else{
							throw new MPB.InvalidPacketException(3,"ShowBranding");
						}
						break;
					case 4:
						if(type==MPB.WireType.LengthDelimited){
							GameFSRedirectMap = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(4,"GameFSRedirectMap");
						}
						break;
					case 5:
						if(type==MPB.WireType.LengthDelimited){
							PartnerId = reader.ReadString();
						}else{
							throw new MPB.InvalidPacketException(5,"PartnerId");
						}
						break;
					case 6:
						if(type==MPB.WireType.LengthDelimited){
							// Each tag-6 entry reads into a fresh instance and replaces any
							// earlier one, so only the last occurrence is kept.
							PlayerInsightState = reader.ReadMessage<PlayerIOChannel.PlayerInsightState>(new PlayerIOChannel.PlayerInsightState());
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
				if(Token!=null){
					size+=MPB.MessageSize.GetTagSize(1)+MPB.MessageSize.GetStringSize(Token);
				}
				if(UserId!=null){
					size+=MPB.MessageSize.GetTagSize(2)+MPB.MessageSize.GetStringSize(UserId);
				}
				// Counted only when true, matching the write condition in Serialize, so a false
				// flag adds no bytes.
				if(ShowBranding){
					size+=MPB.MessageSize.GetTagSize(3)+MPB.MessageSize.GetBoolSize(ShowBranding);
				}
				if(GameFSRedirectMap!=null){
					size+=MPB.MessageSize.GetTagSize(4)+MPB.MessageSize.GetStringSize(GameFSRedirectMap);
				}
				if(PartnerId!=null){
					size+=MPB.MessageSize.GetTagSize(5)+MPB.MessageSize.GetStringSize(PartnerId);
				}
				if(PlayerInsightState!=null){
					size+=
					MPB.MessageSize.GetTagSize(6)+MPB.MessageSize.GetMessageSize(PlayerInsightState,sizeCacheId);
				}
				cachedSizeId=sizeCacheId;
				cachedSize=size;
				return size;
			}
		}
		public partial class PlayerInsightState:MPB.IMessage
		{
			/// <summary>
			/// The state is a schema version and a list of key/value attributes, received as field
			/// 6 of ConnectOutput.
			/// </summary>
			private int _schemaVersion;
			private List<KeyValuePair> _attributes;
			public int SchemaVersion{get{return _schemaVersion;}set{_schemaVersion=value;}}
			public List<PlayerIOChannel.KeyValuePair> Attributes{get{return _attributes;}set{_attributes=value;}}
		}
	}
}
