using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal
{
	using Message = MPB.IMessage;
	using ParameterSerializer = MPB.MessageSerializer;
	using FieldConvert = DictionaryConverter;
	using PlayerIOErrorMessage = PlayerIOChannel.ConnectError;
	using PlayerIORegistrationErrorMessage = PlayerIOChannel.RegistrationErrorOutput;
	using ConnectOutputMessage = PlayerIOChannel.ConnectOutput;
	using AuthenticateOutputMessage = PlayerIOChannel.AuthenticateOutput;
	using JoinRoomOutputMessage = PlayerIOChannel.JoinRoomOutput;
	using CreateJoinRoomOutputMessage = PlayerIOChannel.JoinResult;
	using UserLeftRoomOutputMessage = PlayerIOChannel.NoResult;
	using WriteErrorOutputMessage = PlayerIOChannel.LogItemResult;
	using UpdateRoomOutputMessage = PlayerIOChannel.CreateRoomResult;
	using DeleteObjectsOutputMessage = PlayerIOChannel.DeleteObjectsOutput;
	using DeleteIndexRangeOutputMessage = PlayerIOChannel.DeleteIndexRangeOutput;
	using LoadMyPlayerObjectInputMessage = PlayerIOChannel.LoadMyPlayerObjectArgs;
	using PayVaultUsePaymentInfoOutputMessage = PlayerIOChannel.CommerceGetProvidersOutput;
	using PartnerPayTriggerOutputMessage = PlayerIOChannel.CommerceVaultConsumeOutput;
	using PartnerPaySetTagOutputMessage = PlayerIOChannel.SetPartnerOutput;
	using BasicObjectMessage = PlayerIOChannel.DatabaseObject;
	using BasicObjectInputMessage = PlayerIOChannel.NewDatabaseObject;
	using BasicObjectIdInputMessage = PlayerIOChannel.ObjectID;
	using BasicObjectChangesetMessage = PlayerIOChannel.ObjectChangeset;
	using SerializableValueMessage = PlayerIOChannel.ValueObject;
	using SaveLockType = PlayerIOChannel.LoadLockType;
	using TransactionMessage = PlayerIOChannel.PaymentHistoryEntry;
	using PayVaultContentsMessage = PlayerIOChannel.VaultContents;
	using AvailableMessage = PlayerIOChannel.PayVaultBuyItemInfo;
    /// <summary>
    /// Private protocol between client and server.
    /// </summary>
    public abstract partial class Client
    {
        /// <summary>
        /// Abstract, so the concrete transport decides where this token is kept and whether it goes
        /// out with each Call.
        /// </summary>
        public abstract string PlayerToken { get; set; }
        
        /// <summary>
        /// Blocking form. methodId selects the remote method, args is sent as message A, and the
        /// reply is decoded as O. E is the exception type a failure for this method is reported as.
        /// </summary>
        public abstract O Call<A, O, E>(int methodId, A args)
            where A : Message, new()
            where O : Message, new()
            where E : Exception;
        
        /// <summary>
        /// Callback form of the same exchange. Results arrive through success or error instead of a
        /// return value. The wrappers below pass a null success callback through as null and pass
        /// the error callback exactly as given, so implementations receive null in either slot.
        /// </summary>
        public abstract void Call<A, O, E>(int methodId, A args, Callback<O> success, Callback<E> error)
            where A : Message, new()
            where O : Message, new()
            where E : Exception;

		/// <summary>
		/// Turns an error payload into the exception type E. The decoder is picked from E alone, so
		/// the caller must already know which error message the stream holds. Reading a
		/// registration error as a plain PlayerIOError, or the reverse, would decode the bytes with
		/// the wrong layout.
		/// </summary>
		public static E GetError<E>(Stream errorStream) where E : Exception {
			if (typeof(E) == typeof(PlayerIOError)) {
				PlayerIOErrorMessage message = ParameterSerializer.Deserialize<PlayerIOErrorMessage>(errorStream);
				// The cast to ErrorCode does not check the number, so a code the enum does not
				// define still passes through as its raw value. Because E is exactly PlayerIOError
				// in this branch, the as-cast cannot produce null.
				return new PlayerIOError((ErrorCode)message.ErrorCode, message.Message) as E;
			} else if (typeof(E) == typeof(PlayerIORegistrationError)) {
				// Registration failures use their own wire message because they carry per-field
				// texts for username, password, email and captcha in addition to the code.
				PlayerIORegistrationErrorMessage message = ParameterSerializer.Deserialize<PlayerIORegistrationErrorMessage>(errorStream);
				return new PlayerIORegistrationError((ErrorCode)message.ErrorCode, message.Message, message.UsernameError, message.PasswordError, message.EmailError, message.CaptchaError) as E;
			} else {
				// Any other E leaves errorStream unread.
				return new Exception("Unexpected error type: " + typeof(E)) as E;
			}
		}
    
     	#region Remote methods
       	/// <summary>
       	/// Connection made from client.
       	/// </summary>
		public ConnectOutputMessage Connect(String gameId, String connectionId, String userId, String auth, String partnerId, List<String> playerInsightSegments, String clientAPI, Dictionary<String, String> clientInfo)
		{
			// Method id 10 must stay the same in both Connect overloads, or the two forms would
			// reach different server methods. Dictionaries go through FieldConvert because the
			// message stores them in its own form, while lists are assigned directly.
			ConnectOutputMessage output = Call<ConnectInputMessage, ConnectOutputMessage, PlayerIOError>(10, new ConnectInputMessage()
			{
				gameId = gameId,
				connectionId = connectionId,
				userId = userId,
				auth = auth,
				partnerId = partnerId,
				playerInsightSegments = playerInsightSegments,
				clientAPI = clientAPI,
				clientInfo = FieldConvert.Convert(clientInfo)
			});
			// The whole reply is returned, so callers read its fields themselves.
			return output;
		}
	
		/// <summary>
		/// Connection made from client.
		/// </summary>
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void Connect(String gameId, String connectionId, String userId, String auth, String partnerId, List<String> playerInsightSegments, String clientAPI, Dictionary<String, String> clientInfo, Callback<ConnectOutputMessage> onSuccess, Callback<PlayerIOError> onError)
		{
			// A null onSuccess is passed as null instead of being wrapped, so no wrapper is
			// allocated and Call sees no success handler. onError is passed unchanged in every
			// callback overload.
			Call<ConnectInputMessage, ConnectOutputMessage, PlayerIOError>(10, new ConnectInputMessage()
			{
				gameId = gameId,
				connectionId = connectionId,
				userId = userId,
				auth = auth,
				partnerId = partnerId,
				playerInsightSegments = playerInsightSegments,
				clientAPI = clientAPI,
				clientInfo = FieldConvert.Convert(clientInfo)
			}, onSuccess == null ? null : new Callback<ConnectOutputMessage>(output =>
			{
				// The wrapper only forwards the reply here. Other overloads use the same slot to
				// unwrap a single field before calling onSuccess.
				onSuccess(output);
			}), onError);
		}

		public AuthenticateOutputMessage Authenticate(String gameId, String connectionId, Dictionary<String, String> authenticationArguments, List<String> playerInsightSegments, String clientAPI, Dictionary<String, String> clientInfo)
		{
			// Method id 13. Unlike Connect, this call takes an argument dictionary instead of
			// userId and auth, and both that dictionary and clientInfo are converted.
			AuthenticateOutputMessage output = Call<AuthenticateInputMessage, AuthenticateOutputMessage, PlayerIOError>(13, new AuthenticateInputMessage()
			{
				gameId = gameId,
				connectionId = connectionId,
				authenticationArguments = FieldConvert.Convert(authenticationArguments),
				playerInsightSegments = playerInsightSegments,
				clientAPI = clientAPI,
				clientInfo = FieldConvert.Convert(clientInfo)
			});
			return output;
		}
	
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void Authenticate(String gameId, String connectionId, Dictionary<String, String> authenticationArguments, List<String> playerInsightSegments, String clientAPI, Dictionary<String, String> clientInfo, Callback<AuthenticateOutputMessage> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<AuthenticateInputMessage, AuthenticateOutputMessage, PlayerIOError>(13, new AuthenticateInputMessage()
			{
				gameId = gameId,
				connectionId = connectionId,
				authenticationArguments = FieldConvert.Convert(authenticationArguments),
				playerInsightSegments = playerInsightSegments,
				clientAPI = clientAPI,
				clientInfo = FieldConvert.Convert(clientInfo)
			}, onSuccess == null ? null : new Callback<AuthenticateOutputMessage>(output =>
			{
				onSuccess(output);
			}), onError);
		}

		public String CreateRoom(String roomId, String roomType, Boolean visible, Dictionary<String, String> roomData, Boolean isDevRoom)
		{
			// Method id 21. Only extendedRoomId is kept from the reply. That value, not roomId, is
			// what UserLeftRoom and UpdateRoom take.
			CreateRoomOutputMessage output = Call<CreateRoomInputMessage, CreateRoomOutputMessage, PlayerIOError>(21, new CreateRoomInputMessage()
			{
				roomId = roomId,
				roomType = roomType,
				visible = visible,
				roomData = FieldConvert.Convert(roomData),
				isDevRoom = isDevRoom
			});
			return output.extendedRoomId;
		}
	
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void CreateRoom(String roomId, String roomType, Boolean visible, Dictionary<String, String> roomData, Boolean isDevRoom, Callback<String> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<CreateRoomInputMessage, CreateRoomOutputMessage, PlayerIOError>(21, new CreateRoomInputMessage()
			{
				roomId = roomId,
				roomType = roomType,
				visible = visible,
				roomData = FieldConvert.Convert(roomData),
				isDevRoom = isDevRoom
			}, onSuccess == null ? null : new Callback<CreateRoomOutputMessage>(output =>
			{
				// The callback overload also passes only extendedRoomId, so both forms give
				// callers the same value.
				onSuccess(output.extendedRoomId);
			}), onError);
		}

		public JoinRoomOutputMessage JoinRoom(String roomId, Dictionary<String, String> joinData, Boolean isDevRoom)
		{
			// Method id 24.
			JoinRoomOutputMessage output = Call<JoinRoomInputMessage, JoinRoomOutputMessage, PlayerIOError>(24, new JoinRoomInputMessage()
			{
				roomId = roomId,
				joinData = FieldConvert.Convert(joinData),
				isDevRoom = isDevRoom
			});
			return output;
		}
	
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void JoinRoom(String roomId, Dictionary<String, String> joinData, Boolean isDevRoom, Callback<JoinRoomOutputMessage> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<JoinRoomInputMessage, JoinRoomOutputMessage, PlayerIOError>(24, new JoinRoomInputMessage()
			{
				roomId = roomId,
				joinData = FieldConvert.Convert(joinData),
				isDevRoom = isDevRoom
			}, onSuccess == null ? null : new Callback<JoinRoomOutputMessage>(output =>
			{
				onSuccess(output);
			}), onError);
		}

		public CreateJoinRoomOutputMessage CreateJoinRoom(String roomId, String roomType, Boolean visible, Dictionary<String, String> roomData, Dictionary<String, String> joinData, Boolean isDevRoom)
		{
			// Method id 27. roomData and joinData are converted separately and sent together in
			// one request.
			CreateJoinRoomOutputMessage output = Call<CreateJoinRoomInputMessage, CreateJoinRoomOutputMessage, PlayerIOError>(27, new CreateJoinRoomInputMessage()
			{
				roomId = roomId,
				roomType = roomType,
				visible = visible,
				roomData = FieldConvert.Convert(roomData),
				joinData = FieldConvert.Convert(joinData),
				isDevRoom = isDevRoom
			});
			return output;
		}
	
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void CreateJoinRoom(String roomId, String roomType, Boolean visible, Dictionary<String, String> roomData, Dictionary<String, String> joinData, Boolean isDevRoom, Callback<CreateJoinRoomOutputMessage> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<CreateJoinRoomInputMessage, CreateJoinRoomOutputMessage, PlayerIOError>(27, new CreateJoinRoomInputMessage()
			{
				roomId = roomId,
				roomType = roomType,
				visible = visible,
				roomData = FieldConvert.Convert(roomData),
				joinData = FieldConvert.Convert(joinData),
				isDevRoom = isDevRoom
			}, onSuccess == null ? null : new Callback<CreateJoinRoomOutputMessage>(output =>
			{
				onSuccess(output);
			}), onError);
		}

		public RoomInfo[] ListRooms(String roomType, Dictionary<String, String> searchCriteria, Int32 resultLimit, Int32 resultOffset, Boolean onlyDevRooms)
		{
			// Method id 30. resultLimit and resultOffset are sent as given, with no range check on
			// this side. The wire room list is turned into RoomInfo[] here on the client.
			ListRoomsOutputMessage output = Call<ListRoomsInputMessage, ListRoomsOutputMessage, PlayerIOError>(30, new ListRoomsInputMessage()
			{
				roomType = roomType,
				searchCriteria = FieldConvert.Convert(searchCriteria),
				resultLimit = resultLimit,
				resultOffset = resultOffset,
				onlyDevRooms = onlyDevRooms
			});
			return FieldConvert.Convert(output.rooms);
		}
	
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void ListRooms(String roomType, Dictionary<String, String> searchCriteria, Int32 resultLimit, Int32 resultOffset, Boolean onlyDevRooms, Callback<RoomInfo[]> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<ListRoomsInputMessage, ListRoomsOutputMessage, PlayerIOError>(30, new ListRoomsInputMessage()
			{
				roomType = roomType,
				searchCriteria = FieldConvert.Convert(searchCriteria),
				resultLimit = resultLimit,
				resultOffset = resultOffset,
				onlyDevRooms = onlyDevRooms
			}, onSuccess == null ? null : new Callback<ListRoomsOutputMessage>(output =>
			{
				// The conversion runs inside the wrapper before onSuccess, so an exception during
				// conversion means onSuccess is never called.
				onSuccess(FieldConvert.Convert(output.rooms));
			}), onError);
		}

		public void UserLeftRoom(String extendedRoomId, Int32 newPlayerCount, Boolean closed)
		{
			// Method id 40. The reply carries nothing that is used, so it is dropped.
			// newPlayerCount and closed are whatever the caller reports and are not computed here.
			Call<UserLeftRoomInputMessage, UserLeftRoomOutputMessage, PlayerIOError>(40, new UserLeftRoomInputMessage()
			{
				extendedRoomId = extendedRoomId,
				newPlayerCount = newPlayerCount,
				closed = closed
			});
		}
	
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void UserLeftRoom(String extendedRoomId, Int32 newPlayerCount, Boolean closed, Callback onSuccess, Callback<PlayerIOError> onError)
		{
			Call<UserLeftRoomInputMessage, UserLeftRoomOutputMessage, PlayerIOError>(40, new UserLeftRoomInputMessage()
			{
				extendedRoomId = extendedRoomId,
				newPlayerCount = newPlayerCount,
				closed = closed
			}, onSuccess == null ? null : new Callback<UserLeftRoomOutputMessage>(output =>
			{
				// The callback takes no argument because nothing from the reply is passed on.
				onSuccess();
			}), onError);
		}

		public void WriteError(String source, String error, String details, String stacktrace, Dictionary<String, String> extraData)
		{
			// Method id 50. As with the other void calls, the decoded reply is discarded.
			Call<WriteErrorInputMessage, WriteErrorOutputMessage, PlayerIOError>(50, new WriteErrorInputMessage()
			{
				source = source,
				error = error,
				details = details,
				stacktrace = stacktrace,
				extraData = FieldConvert.Convert(extraData)
			});
		}
	
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void WriteError(String source, String error, String details, String stacktrace, Dictionary<String, String> extraData, Callback onSuccess, Callback<PlayerIOError> onError)
		{
			Call<WriteErrorInputMessage, WriteErrorOutputMessage, PlayerIOError>(50, new WriteErrorInputMessage()
			{
				source = source,
				error = error,
				details = details,
				stacktrace = stacktrace,
				extraData = FieldConvert.Convert(extraData)
			}, onSuccess == null ? null : new Callback<WriteErrorOutputMessage>(output =>
			{
				onSuccess();
			}), onError);
		}

		public void UpdateRoom(String extendedRoomId, Int32 visible, Dictionary<String, String> roomData)
		{
			// Method id 53. visible is an Int32 here, while CreateRoom sends a Boolean under the
			// same field name.
			Call<UpdateRoomInputMessage, UpdateRoomOutputMessage, PlayerIOError>(53, new UpdateRoomInputMessage()
			{
				extendedRoomId = extendedRoomId,
				visible = visible,
				roomData = FieldConvert.Convert(roomData)
			});
		}
	
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void UpdateRoom(String extendedRoomId, Int32 visible, Dictionary<String, String> roomData, Callback onSuccess, Callback<PlayerIOError> onError)
		{
			Call<UpdateRoomInputMessage, UpdateRoomOutputMessage, PlayerIOError>(53, new UpdateRoomInputMessage()
			{
				extendedRoomId = extendedRoomId,
				visible = visible,
				roomData = FieldConvert.Convert(roomData)
			}, onSuccess == null ? null : new Callback<UpdateRoomOutputMessage>(output =>
			{
				onSuccess();
			}), onError);
		}
       	/// <summary>
       	/// Used to create new database objects.
       	/// </summary>
		public List<BasicObjectMessage> CreateObjects(List<BasicObjectInputMessage> objects, Boolean loadExisting)
		{
			// Method id 82. Only the reply's loaded list is returned.
			CreateObjectsOutputMessage output = Call<CreateObjectsInputMessage, CreateObjectsOutputMessage, PlayerIOError>(82, new CreateObjectsInputMessage()
			{
				objects = objects,
				loadExisting = loadExisting
			});
			return output.loaded;
		}
	
		/// <summary>
		/// Used to create new database objects.
		/// </summary>
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void CreateObjects(List<BasicObjectInputMessage> objects, Boolean loadExisting, Callback<List<BasicObjectMessage>> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<CreateObjectsInputMessage, CreateObjectsOutputMessage, PlayerIOError>(82, new CreateObjectsInputMessage()
			{
				objects = objects,
				loadExisting = loadExisting
			}, onSuccess == null ? null : new Callback<CreateObjectsOutputMessage>(output =>
			{
				onSuccess(output.loaded);
			}), onError);
		}
       	/// <summary>
       	/// Used to load existing database objects.
       	/// </summary>
		public List<BasicObjectMessage> LoadObjects(List<BasicObjectIdInputMessage> objectIds)
		{
			// Method id 85.
			LoadObjectsOutputMessage output = Call<LoadObjectsInputMessage, LoadObjectsOutputMessage, PlayerIOError>(85, new LoadObjectsInputMessage()
			{
				objectIds = objectIds
			});
			return output.loaded;
		}
	
		/// <summary>
		/// Used to load existing database objects.
		/// </summary>
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void LoadObjects(List<BasicObjectIdInputMessage> objectIds, Callback<List<BasicObjectMessage>> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<LoadObjectsInputMessage, LoadObjectsOutputMessage, PlayerIOError>(85, new LoadObjectsInputMessage()
			{
				objectIds = objectIds
			}, onSuccess == null ? null : new Callback<LoadObjectsOutputMessage>(output =>
			{
				onSuccess(output.loaded);
			}), onError);
		}
       	/// <summary>
       	/// Used to save changes to existing database object
       	/// </summary>
       	/// <param name="createIfMissing">if true don't fail for missing databaseobject but instead create a new one</param>
		public List<String> SaveObjectChanges(SaveLockType lockType, List<BasicObjectChangesetMessage> changesets, Boolean createIfMissing)
		{
			// Method id 88. The reply's failed list is the only result, so a caller that ignores
			// it loses everything the server reported there.
			SaveObjectChangesOutputMessage output = Call<SaveObjectChangesInputMessage, SaveObjectChangesOutputMessage, PlayerIOError>(88, new SaveObjectChangesInputMessage()
			{
				lockType = lockType,
				changesets = changesets,
				createIfMissing = createIfMissing
			});
			return output.failed;
		}
	
		/// <summary>
		/// Used to save changes to existing database object
		/// </summary>
		/// <param name="createIfMissing">if true don't fail for missing databaseobject but instead create a new one</param>
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void SaveObjectChanges(SaveLockType lockType, List<BasicObjectChangesetMessage> changesets, Boolean createIfMissing, Callback<List<String>> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<SaveObjectChangesInputMessage, SaveObjectChangesOutputMessage, PlayerIOError>(88, new SaveObjectChangesInputMessage()
			{
				lockType = lockType,
				changesets = changesets,
				createIfMissing = createIfMissing
			}, onSuccess == null ? null : new Callback<SaveObjectChangesOutputMessage>(output =>
			{
				// The callback receives the same failed list, so both overloads need the same
				// check by their callers.
				onSuccess(output.failed);
			}), onError);
		}
       	/// <summary>
       	/// Used to delete database objects.
       	/// </summary>
		public void DeleteObjects(List<BasicObjectIdInputMessage> objectIds)
		{
			// Method id 91.
			Call<DeleteObjectsInputMessage, DeleteObjectsOutputMessage, PlayerIOError>(91, new DeleteObjectsInputMessage()
			{
				objectIds = objectIds
			});
		}
	
		/// <summary>
		/// Used to delete database objects.
		/// </summary>
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void DeleteObjects(List<BasicObjectIdInputMessage> objectIds, Callback onSuccess, Callback<PlayerIOError> onError)
		{
			Call<DeleteObjectsInputMessage, DeleteObjectsOutputMessage, PlayerIOError>(91, new DeleteObjectsInputMessage()
			{
				objectIds = objectIds
			}, onSuccess == null ? null : new Callback<DeleteObjectsOutputMessage>(output =>
			{
				onSuccess();
			}), onError);
		}
       	/// <summary>
       	/// Used to search for database objects by the specified indexes.
       	/// </summary>
		public List<BasicObjectMessage> LoadMatchingObjects(String table, String index, List<SerializableValueMessage> indexValue, Int32 limit)
		{
			// Method id 94. indexValue is a list of values and is assigned directly. limit is sent
			// as given.
			LoadMatchingObjectsOutputMessage output = Call<LoadMatchingObjectsInputMessage, LoadMatchingObjectsOutputMessage, PlayerIOError>(94, new LoadMatchingObjectsInputMessage()
			{
				table = table,
				index = index,
				indexValue = indexValue,
				limit = limit
			});
			return output.loaded;
		}
	
		/// <summary>
		/// Used to search for database objects by the specified indexes.
		/// </summary>
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void LoadMatchingObjects(String table, String index, List<SerializableValueMessage> indexValue, Int32 limit, Callback<List<BasicObjectMessage>> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<LoadMatchingObjectsInputMessage, LoadMatchingObjectsOutputMessage, PlayerIOError>(94, new LoadMatchingObjectsInputMessage()
			{
				table = table,
				index = index,
				indexValue = indexValue,
				limit = limit
			}, onSuccess == null ? null : new Callback<LoadMatchingObjectsOutputMessage>(output =>
			{
				onSuccess(output.loaded);
			}), onError);
		}
       	/// <summary>
       	/// Used to search for database objects by the specified indexes.
       	/// </summary>
		public List<BasicObjectMessage> LoadIndexRange(String table, String index, List<SerializableValueMessage> startIndexValue, List<SerializableValueMessage> stopIndexValue, Int32 limit)
		{
			// Method id 97. Start and stop bounds are each lists of values and are sent unchanged.
			LoadIndexRangeOutputMessage output = Call<LoadIndexRangeInputMessage, LoadIndexRangeOutputMessage, PlayerIOError>(97, new LoadIndexRangeInputMessage()
			{
				table = table,
				index = index,
				startIndexValue = startIndexValue,
				stopIndexValue = stopIndexValue,
				limit = limit
			});
			return output.loaded;
		}
	
		/// <summary>
		/// Used to search for database objects by the specified indexes.
		/// </summary>
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void LoadIndexRange(String table, String index, List<SerializableValueMessage> startIndexValue, List<SerializableValueMessage> stopIndexValue, Int32 limit, Callback<List<BasicObjectMessage>> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<LoadIndexRangeInputMessage, LoadIndexRangeOutputMessage, PlayerIOError>(97, new LoadIndexRangeInputMessage()
			{
				table = table,
				index = index,
				startIndexValue = startIndexValue,
				stopIndexValue = stopIndexValue,
				limit = limit
			}, onSuccess == null ? null : new Callback<LoadIndexRangeOutputMessage>(output =>
			{
				onSuccess(output.loaded);
			}), onError);
		}

		public void DeleteIndexRange(String table, String index, List<SerializableValueMessage> startIndexValue, List<SerializableValueMessage> stopIndexValue)
		{
			// Method id 100. No data comes back, so completion is the only signal.
			Call<DeleteIndexRangeInputMessage, DeleteIndexRangeOutputMessage, PlayerIOError>(100, new DeleteIndexRangeInputMessage()
			{
				table = table,
				index = index,
				startIndexValue = startIndexValue,
				stopIndexValue = stopIndexValue
			});
		}
	
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void DeleteIndexRange(String table, String index, List<SerializableValueMessage> startIndexValue, List<SerializableValueMessage> stopIndexValue, Callback onSuccess, Callback<PlayerIOError> onError)
		{
			Call<DeleteIndexRangeInputMessage, DeleteIndexRangeOutputMessage, PlayerIOError>(100, new DeleteIndexRangeInputMessage()
			{
				table = table,
				index = index,
				startIndexValue = startIndexValue,
				stopIndexValue = stopIndexValue
			}, onSuccess == null ? null : new Callback<DeleteIndexRangeOutputMessage>(output =>
			{
				onSuccess();
			}), onError);
		}
       	/// <summary>
       	/// user player object for user "me"
       	/// </summary>
		public BasicObjectMessage LoadMyPlayerObject()
		{
			// Method id 103. The input message has no fields set, so nothing in the request names
			// the player.
			LoadMyPlayerObjectOutputMessage output = Call<LoadMyPlayerObjectInputMessage, LoadMyPlayerObjectOutputMessage, PlayerIOError>(103, new LoadMyPlayerObjectInputMessage());
			return output.playerObject;
		}
	
		/// <summary>
		/// user player object for user "me"
		/// </summary>
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void LoadMyPlayerObject(Callback<BasicObjectMessage> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<LoadMyPlayerObjectInputMessage, LoadMyPlayerObjectOutputMessage, PlayerIOError>(103, new LoadMyPlayerObjectInputMessage(), onSuccess == null ? null : new Callback<LoadMyPlayerObjectOutputMessage>(output =>
			{
				onSuccess(output.playerObject);
			}), onError);
		}
       	/// <summary>
       	/// Returns the transactions for the page
       	/// </summary>
		public List<TransactionMessage> PayVaultReadHistory(UInt32 page, UInt32 pageSize)
		{
			// Method id 160. page and pageSize are unsigned, so a negative page cannot be
			// expressed. A pageSize of zero is still sent as given.
			PayVaultReadHistoryOutputMessage output = Call<PayVaultReadHistoryInputMessage, PayVaultReadHistoryOutputMessage, PlayerIOError>(160, new PayVaultReadHistoryInputMessage()
			{
				page = page,
				pageSize = pageSize
			});
			return output.transactions;
		}
	
		/// <summary>
		/// Returns the transactions for the page
		/// </summary>
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void PayVaultReadHistory(UInt32 page, UInt32 pageSize, Callback<List<TransactionMessage>> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultReadHistoryInputMessage, PayVaultReadHistoryOutputMessage, PlayerIOError>(160, new PayVaultReadHistoryInputMessage()
			{
				page = page,
				pageSize = pageSize
			}, onSuccess == null ? null : new Callback<PayVaultReadHistoryOutputMessage>(output =>
			{
				onSuccess(output.transactions);
			}), onError);
		}

		public PayVaultContentsMessage PayVaultRefresh(String lastVersion)
		{
			// Method id 163. lastVersion is passed through untouched.
			PayVaultRefreshOutputMessage output = Call<PayVaultRefreshInputMessage, PayVaultRefreshOutputMessage, PlayerIOError>(163, new PayVaultRefreshInputMessage()
			{
				lastVersion = lastVersion
			});
			return output.vaultContents;
		}
	
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void PayVaultRefresh(String lastVersion, Callback<PayVaultContentsMessage> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultRefreshInputMessage, PayVaultRefreshOutputMessage, PlayerIOError>(163, new PayVaultRefreshInputMessage()
			{
				lastVersion = lastVersion
			}, onSuccess == null ? null : new Callback<PayVaultRefreshOutputMessage>(output =>
			{
				onSuccess(output.vaultContents);
			}), onError);
		}

		public PayVaultContentsMessage PayVaultConsume(List<String> ids)
		{
			// Method id 166.
			PayVaultConsumeOutputMessage output = Call<PayVaultConsumeInputMessage, PayVaultConsumeOutputMessage, PlayerIOError>(166, new PayVaultConsumeInputMessage()
			{
				ids = ids
			});
			return output.vaultContents;
		}
	
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void PayVaultConsume(List<String> ids, Callback<PayVaultContentsMessage> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultConsumeInputMessage, PayVaultConsumeOutputMessage, PlayerIOError>(166, new PayVaultConsumeInputMessage()
			{
				ids = ids
			}, onSuccess == null ? null : new Callback<PayVaultConsumeOutputMessage>(output =>
			{
				onSuccess(output.vaultContents);
			}), onError);
		}
		/// <summary>
		/// Credits money to the user account
		/// </summary>
		public PayVaultContentsMessage PayVaultCredit(UInt32 amount, String reason)
		{
			// Method id 169. amount is unsigned, so a credit can never carry a negative amount.
			// Direction comes only from choosing Credit or Debit.
			PayVaultCreditOutputMessage output = Call<PayVaultCreditInputMessage, PayVaultCreditOutputMessage, PlayerIOError>(169, new PayVaultCreditInputMessage()
			{
				amount = amount,
				reason = reason
			});
			return output.vaultContents;
		}
		
		/// <summary>
		/// Credits money to the user account
		/// </summary>
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void PayVaultCredit(UInt32 amount, String reason, Callback<PayVaultContentsMessage> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultCreditInputMessage, PayVaultCreditOutputMessage, PlayerIOError>(169, new PayVaultCreditInputMessage()
			{
				amount = amount,
				reason = reason
			}, onSuccess == null ? null : new Callback<PayVaultCreditOutputMessage>(output =>
			{
				onSuccess(output.vaultContents);
			}), onError);
		}
       	/// <summary>
       	/// Debits money from the user account.
       	/// </summary>
		public PayVaultContentsMessage PayVaultDebit(UInt32 amount, String reason)
		{
			// Method id 172. amount is unsigned, as in PayVaultCredit.
			PayVaultDebitOutputMessage output = Call<PayVaultDebitInputMessage, PayVaultDebitOutputMessage, PlayerIOError>(172, new PayVaultDebitInputMessage()
			{
				amount = amount,
				reason = reason
			});
			return output.vaultContents;
		}
	
		/// <summary>
		/// Debits money from the user account.
		/// </summary>
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void PayVaultDebit(UInt32 amount, String reason, Callback<PayVaultContentsMessage> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultDebitInputMessage, PayVaultDebitOutputMessage, PlayerIOError>(172, new PayVaultDebitInputMessage()
			{
				amount = amount,
				reason = reason
			}, onSuccess == null ? null : new Callback<PayVaultDebitOutputMessage>(output =>
			{
				onSuccess(output.vaultContents);
			}), onError);
		}
       	/// <summary>
       	/// Buys an item
       	/// </summary>
		public PayVaultContentsMessage PayVaultBuy(List<AvailableMessage> items, Boolean storeItems)
		{
			// Method id 175. The refreshed vault contents from the reply are returned.
			PayVaultBuyOutputMessage output = Call<PayVaultBuyInputMessage, PayVaultBuyOutputMessage, PlayerIOError>(175, new PayVaultBuyInputMessage()
			{
				items = items,
				storeItems = storeItems
			});
			return output.vaultContents;
		}
	
		/// <summary>
		/// Buys an item
		/// </summary>
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void PayVaultBuy(List<AvailableMessage> items, Boolean storeItems, Callback<PayVaultContentsMessage> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultBuyInputMessage, PayVaultBuyOutputMessage, PlayerIOError>(175, new PayVaultBuyInputMessage()
			{
				items = items,
				storeItems = storeItems
			}, onSuccess == null ? null : new Callback<PayVaultBuyOutputMessage>(output =>
			{
				onSuccess(output.vaultContents);
			}), onError);
		}
       	/// <summary>
       	/// Gives an item to a user
       	/// </summary>
		public PayVaultContentsMessage PayVaultGive(List<AvailableMessage> items)
		{
			// Method id 178.
			PayVaultGiveOutputMessage output = Call<PayVaultGiveInputMessage, PayVaultGiveOutputMessage, PlayerIOError>(178, new PayVaultGiveInputMessage()
			{
				items = items
			});
			return output.vaultContents;
		}
	
		/// <summary>
		/// Gives an item to a user
		/// </summary>
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void PayVaultGive(List<AvailableMessage> items, Callback<PayVaultContentsMessage> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultGiveInputMessage, PayVaultGiveOutputMessage, PlayerIOError>(178, new PayVaultGiveInputMessage()
			{
				items = items
			}, onSuccess == null ? null : new Callback<PayVaultGiveOutputMessage>(output =>
			{
				onSuccess(output.vaultContents);
			}), onError);
		}

		public Dictionary<String, String> PayVaultPaymentInfo(String provider, Dictionary<String, String> purchaseArguments, List<AvailableMessage> items)
		{
			// Method id 181. Dictionaries are converted in both directions: purchaseArguments on
			// the way out, and values back into a Dictionary on the way in.
			PayVaultPaymentInfoOutputMessage output = Call<PayVaultPaymentInfoInputMessage, PayVaultPaymentInfoOutputMessage, PlayerIOError>(181, new PayVaultPaymentInfoInputMessage()
			{
				provider = provider,
				purchaseArguments = FieldConvert.Convert(purchaseArguments),
				items = items
			});
			return FieldConvert.Convert(output.values);
		}
	
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void PayVaultPaymentInfo(String provider, Dictionary<String, String> purchaseArguments, List<AvailableMessage> items, Callback<Dictionary<String, String>> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultPaymentInfoInputMessage, PayVaultPaymentInfoOutputMessage, PlayerIOError>(181, new PayVaultPaymentInfoInputMessage()
			{
				provider = provider,
				purchaseArguments = FieldConvert.Convert(purchaseArguments),
				items = items
			}, onSuccess == null ? null : new Callback<PayVaultPaymentInfoOutputMessage>(output =>
			{
				// The conversion of values runs before onSuccess, so a conversion failure stops
				// the callback from running.
				onSuccess(FieldConvert.Convert(output.values));
			}), onError);
		}

		public PayVaultUsePaymentInfoOutputMessage PayVaultUsePaymentInfo(String provider, Dictionary<String, String> providerArguments)
		{
			// Method id 184. The whole reply is returned.
			PayVaultUsePaymentInfoOutputMessage output = Call<PayVaultUsePaymentInfoInputMessage, PayVaultUsePaymentInfoOutputMessage, PlayerIOError>(184, new PayVaultUsePaymentInfoInputMessage()
			{
				provider = provider,
				providerArguments = FieldConvert.Convert(providerArguments)
			});
			return output;
		}
	
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void PayVaultUsePaymentInfo(String provider, Dictionary<String, String> providerArguments, Callback<PayVaultUsePaymentInfoOutputMessage> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PayVaultUsePaymentInfoInputMessage, PayVaultUsePaymentInfoOutputMessage, PlayerIOError>(184, new PayVaultUsePaymentInfoInputMessage()
			{
				provider = provider,
				providerArguments = FieldConvert.Convert(providerArguments)
			}, onSuccess == null ? null : new Callback<PayVaultUsePaymentInfoOutputMessage>(output =>
			{
				onSuccess(output);
			}), onError);
		}

		public void PartnerPayTrigger(String key, UInt32 count)
		{
			// Method id 200. The reply is discarded.
			Call<PartnerPayTriggerInputMessage, PartnerPayTriggerOutputMessage, PlayerIOError>(200, new PartnerPayTriggerInputMessage()
			{
				key = key,
				count = count
			});
		}
	
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void PartnerPayTrigger(String key, UInt32 count, Callback onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PartnerPayTriggerInputMessage, PartnerPayTriggerOutputMessage, PlayerIOError>(200, new PartnerPayTriggerInputMessage()
			{
				key = key,
				count = count
			}, onSuccess == null ? null : new Callback<PartnerPayTriggerOutputMessage>(output =>
			{
				onSuccess();
			}), onError);
		}

		public void PartnerPaySetTag(String partnerId)
		{
			// Method id 203.
			Call<PartnerPaySetTagInputMessage, PartnerPaySetTagOutputMessage, PlayerIOError>(203, new PartnerPaySetTagInputMessage()
			{
				partnerId = partnerId
			});
		}
	
		/// <param name="onError">The event handler receives an argument of type <see cref="PlayerIOError"/> containing data related to this event.</param>
		public void PartnerPaySetTag(String partnerId, Callback onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PartnerPaySetTagInputMessage, PartnerPaySetTagOutputMessage, PlayerIOError>(203, new PartnerPaySetTagInputMessage()
			{
				partnerId = partnerId
			}, onSuccess == null ? null : new Callback<PartnerPaySetTagOutputMessage>(output =>
			{
				onSuccess();
			}), onError);
		}
        #endregion
	}
}
