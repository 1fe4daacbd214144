/*
 * Defines protobuf-style request and response messages for push notifications, plus call wrappers
 * that send them over the channel by numeric method id (216, 219, 222 and 225). Most message
 * classes implement Serialize, Deserialize and CalculateSize the same way: each set field is
 * written as a tag plus value, null values and null entries are left out, unknown field numbers
 * are skipped on read, and the computed size is cached per sizeCacheId. A call wrapper copies its
 * public fields into a fresh request message and hands it to Channel.Call. Call returns the
 * response, converted where the wrapper has a Convert step, while CallAsync routes it through a
 * private success adapter to the caller's callback. The inUse flag makes a wrapper instance throw
 * on a second CallAsync; Call neither checks nor sets that flag.
 */
using System;
using System.Collections.Generic;
namespace PlayerIOClient.Internal
{
	using IDEndpointResponse = PlayerIOChannel.CommerceRefreshTransactionOutput;
	using NotificationsEndpoint = PlayerIOChannel.TransactionEndpoint;
	using GeneratedChannel = PlayerIOChannel;
    public abstract partial class PlayerIOChannel
    {
		/// <summary>
		/// Subscribe to push notifications with the specified endpoints.
		/// </summary>
		public abstract partial class CommerceRefreshTransactionCall<T>
		{
			/// <summary>
			/// Synchronous form of method 216: builds a CommerceRefreshTransactionInput from this
			/// wrapper's LastVersion and Endpoints, waits for the IDEndpointResponse from
			/// Channel.Call, then passes it through Convert to produce the T result. The third type
			/// argument gives the error type for the channel call.
			/// </summary>
			public T Call ()
			{
				return Convert (Channel.Call <CommerceRefreshTransactionInput, IDEndpointResponse, PlayerIOError> (216, new CommerceRefreshTransactionInput () {
					LastVersion = this.LastVersion,
					Endpoints = this.Endpoints,
				}));
			}
			/// <summary>
			/// Guards CallAsync against reuse. The first CallAsync sets it to true, and no code
			/// here sets it back, so every later CallAsync on the same instance throws. Call
			/// ignores it.
			/// </summary>
			bool inUse = false;
			/// <summary>
			/// Subscribe to push notifications with the specified endpoints.
			/// </summary>
			public void CallAsync (Callback <T>onSuccess, Callback<PlayerIOError> onError)
			{
				// The flag is set before the request is sent, so a second CallAsync on this
				// instance throws instead of starting another request.
				if (!inUse) {
					inUse = true;
					// The callback is stored in a field because the channel is given the success
					// method rather than the caller's callback; success reads it once the response
					// arrives.
					this.onSuccess = onSuccess;
					this.Channel.Call <CommerceRefreshTransactionInput, IDEndpointResponse, PlayerIOError> (216, new CommerceRefreshTransactionInput () {
						LastVersion = this.LastVersion,
						Endpoints = this.Endpoints,
					}, success, onError);
				} else {
					throw new Exception ("Caller already in use");
				}
			}
			/// <summary>
			/// Adapter passed to Channel.Call as the success handler. Convert runs even when
			/// onSuccess is null, so any work or exception inside Convert happens whether or not
			/// the caller registered a callback.
			/// </summary>
			void success (IDEndpointResponse output)
			{

				T result = Convert (output);
				if (onSuccess != null) {
					onSuccess (result);
				}
			}
		}

		/// <summary>
		/// Request message for method 219. Its only field is field 1, a repeated, length-delimited
		/// list of Notification messages.
		/// </summary>
		public class SendArgs : MPB.IMessage
		{
			List <Notification>notifications;

			public List <Notification>Notifications {
				get { return notifications; }
				set { notifications = value; }
			}

			/// <summary>
			/// Writes one field-1 entry for each non-null notification and skips null entries, so
			/// the wire count can be lower than the list count. For example, [a, null, b] writes
			/// two entries. A null or empty list writes nothing.
			/// </summary>
			public void Serialize (MPB.Writer writer, object sizeCacheId)
			{
				if (this.Notifications != null && this.Notifications.Count > 0) {
					var items = this.Notifications;
					for (int i = 0; i < items.Count; i++) {
						var item = items [i]; if (item == null) {
							continue;
						}
						writer.WriteTag (1, MPB.WireType.LengthDelimited);
						writer.WriteMessage (item, sizeCacheId);
					}
				}
			}

			/// <summary>
			/// Reads headers until the reader reports no more. Each field-1 entry is appended as a
			/// new Notification, so repeated entries accumulate in wire order. The list is created
			/// only when the first entry arrives, which leaves Notifications null, not empty, when
			/// the input has none. Field 1 with any other wire type throws InvalidWireType; other
			/// field numbers are skipped.
			/// </summary>
			public void Deserialize (MPB.Reader reader)
			{
				int field;
				MPB.WireType type;
				while (reader.ReadHeader (out field, out type))
					switch (field) {
					case 1:
						if (type == MPB.WireType.LengthDelimited) {
							if (this.Notifications == null) {
								this.Notifications = new List<Notification> ();
							}this.Notifications.Add ((Notification)reader.ReadMessage <Notification>(new Notification ()));
						} else {
							throw new MPB.ProtocolBufferException.InvalidWireType (1, "Notifications");
						}
						break;
					default:
						reader.Skip (field, type);
						break;
					}
			}

			/// <summary>
			/// The cache is checked with reference equality on sizeCacheId, so calling again with
			/// the same id returns the stored size even if Notifications changed in between. A new
			/// id forces a recount. Because cachedSizeId starts as null, a first call with a null
			/// id returns 0 without counting.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) {
					return this.cachedSize;
				}

				var size = 0;
				if (this.Notifications != null && this.Notifications.Count > 0) {
					var items = this.Notifications;
					for (int i = 0; i < items.Count; i++) {
						var item = items [i]; if (item == null) {
							continue;
						}
						// One tag byte per entry, since field 1 with the length-delimited wire
						// type encodes as (1 << 3) | 2 = 10, which fits in one byte. The rest is
						// whatever MPB.Measurer.GetMessageSize reports for the element under the
						// same cache id. The loop skips the same null entries that Serialize
						// skips, so the two stay in agreement.
						size += 1 /*tag*/ + MPB.Measurer.GetMessageSize (item, sizeCacheId);
					}
				}

				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			/// <summary>
			/// The pair of cache fields below holds the id and the size from the last CalculateSize
			/// computation on this instance.
			/// </summary>
			object cachedSizeId = null;
			int cachedSize = 0;
		}

		/// <summary>
		/// One notification: Recipient as field 1, EndpointType as field 2, and a repeated list of
		/// KeyValuePair messages as field 3.
		/// </summary>
		public class Notification : MPB.IMessage
		{
			string recipient;

			public string Recipient {
				get { return recipient; }
				set { recipient = value; }
			}
			string endpointType;

			public string EndpointType {
				get { return endpointType; }
				set { endpointType = value; }
			}
			List <KeyValuePair>data;

			public List <KeyValuePair>Data {
				get { return data; }
				set { data = value; }
			}

			/// <summary>
			/// Fields are written in the order 1, 2, 3. A null string is left out, but an empty
			/// string is not null and is still written as a tag with zero length. Null entries in
			/// Data are skipped.
			/// </summary>
			public void Serialize (MPB.Writer writer, object sizeCacheId)
			{
				if (this.Recipient != null) {
					writer.WriteTag (1, MPB.WireType.LengthDelimited);
					writer.WriteString (this.Recipient);
				}
				if (this.EndpointType != null) {
					writer.WriteTag (2, MPB.WireType.LengthDelimited);
					writer.WriteString (this.EndpointType);
				}
				if (this.Data != null && this.Data.Count > 0) {
					var items = this.Data;
					for (int i = 0; i < items.Count; i++) {
						var item = items [i]; if (item == null) {
							continue;
						}
						writer.WriteTag (3, MPB.WireType.LengthDelimited);
						writer.WriteMessage (item, sizeCacheId);
					}
				}
			}

			/// <summary>
			/// Fields 1 and 2 are single strings, so if the input repeats one, the later value
			/// overwrites the earlier. Field 3 appends to Data, which is created lazily and stays
			/// null when absent. A wrong wire type on any known field throws; unknown fields are
			/// skipped.
			/// </summary>
			public void Deserialize (MPB.Reader reader)
			{
				int field;
				MPB.WireType type;
				while (reader.ReadHeader (out field, out type))
					switch (field) {
					case 1:
						if (type == MPB.WireType.LengthDelimited) {
							this.Recipient = (System.String)reader.ReadString ();
						} else {
							throw new MPB.ProtocolBufferException.InvalidWireType (1, "Recipient");
						}
						break;
					case 2:
						if (type == MPB.WireType.LengthDelimited) {
							this.EndpointType = (System.String)reader.ReadString ();
						} else {
							throw new MPB.ProtocolBufferException.InvalidWireType (2, "EndpointType");
						}
						break;
					case 3:
						if (type == MPB.WireType.LengthDelimited) {
							if (this.Data == null) {
								this.Data = new List<KeyValuePair> ();
							}this.Data.Add ((KeyValuePair)reader.ReadMessage <KeyValuePair>(new KeyValuePair ()));
						} else {
							throw new MPB.ProtocolBufferException.InvalidWireType (3, "Data");
						}
						break;
					default:
						reader.Skip (field, type);
						break;
					}
			}

			/// <summary>
			/// Adds one tag byte plus the measured string size for each non-null string, and one
			/// tag byte plus the measured message size for each non-null Data entry. The null
			/// checks match Serialize, so the total matches what Serialize writes. The result is
			/// cached per sizeCacheId by reference.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) {
					return this.cachedSize;
				}

				var size = 0;
				if (this.Recipient != null) {
					size += 1 /*tag*/+ MPB.Measurer.GetStringSize (this.Recipient);
				}
				if (this.EndpointType != null) {
					size += 1 /*tag*/+ MPB.Measurer.GetStringSize (this.EndpointType);
				}
				if (this.Data != null && this.Data.Count > 0) {
					var items = this.Data;
					for (int i = 0; i < items.Count; i++) {
						var item = items [i]; if (item == null) {
							continue;
						}
						size += 1 /*tag*/ + MPB.Measurer.GetMessageSize (item, sizeCacheId);
					}
				}

				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			object cachedSizeId = null;
			int cachedSize = 0;
		}

	/// <summary>
	/// Empty message used as the response type of method 219. Serialize writes nothing, Deserialize
	/// reads and discards every field it meets, and its size is always 0.
	/// </summary>
	public class Data : MPB.IMessage
	{


		public void Serialize (MPB.Writer writer, object sizeCacheId)
		{
		}

		public void Deserialize (MPB.Reader reader)
		{
			int field;
			MPB.WireType type;
			// Every header is skipped regardless of field number or wire type, so no input can
			// make this Deserialize throw InvalidWireType.
			while (reader.ReadHeader (out field, out type))
				reader.Skip (field, type);
		}

		/// <summary>
		/// Always computes 0 but still records the id, keeping the same caching contract as the
		/// other messages.
		/// </summary>
		public int CalculateSize (object sizeCacheId)
		{
			if (this.cachedSizeId == sizeCacheId) {
				return this.cachedSize;
			}

			var size = 0;
			this.cachedSizeId = sizeCacheId;
			this.cachedSize = size;
			return size;
		}
		object cachedSizeId = null;
		int cachedSize = 0;
	}
		/// <summary>
		/// Sends the specified notifications.
		/// </summary>
		public class SendCall {
			/// <summary>
			/// Must be set before Call or CallAsync, since both use it directly.
			/// </summary>
			public GeneratedChannel Channel;
			Callback onSuccess;
			public List <Notification> Notifications;
			/// <summary>
			/// Sends method 219 with the current Notifications list and discards the Data response,
			/// so this method returns nothing. The list reference is placed into SendArgs as it
			/// stands.
			/// </summary>
			public void Call ()
			{
				Channel.Call<SendArgs, Data, PlayerIOError> (219, new SendArgs () {
					Notifications = this.Notifications
				});
			}
			/// <summary>
			/// Same one-use guard as the other wrappers: the first CallAsync sets it, and any later
			/// CallAsync on this instance throws.
			/// </summary>
			bool inUse = false;
			/// <summary>
			/// Sends the specified notifications.
			/// </summary>
			public void CallAsync (Callback onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					this.Channel.Call<SendArgs, Data, PlayerIOError> (219, new SendArgs () {
						Notifications = this.Notifications
					}, success, onError);
				} else {
					throw new Exception ("Caller already in use");
				}
			}
			/// <summary>
			/// The Data response carries no fields, so it is ignored and only the parameterless
			/// callback runs, if one was given.
			/// </summary>
			void success (Data output)
			{
				if (onSuccess != null) {
					onSuccess ();
				}
			}
		}

		/// <summary>
		/// Request message for method 222: LastVersion as field 1, repeated IDEndpoint entries as
		/// field 2, and the Enabled flag as field 3 encoded as a varint.
		/// </summary>
		public class UpdateEndpoints : MPB.IMessage
		{
			string lastVersion;

			public string LastVersion {
				get { return lastVersion; }
				set { lastVersion = value; }
			}
			List <IDEndpoint>endpoints;
			public List <IDEndpoint> Endpoints {
				get { return endpoints; }
				set { endpoints = value; }
			}
			bool enabled;

			public bool Enabled {
				get { return enabled; }
				set { enabled = value; }
			}

			/// <summary>
			/// Enabled is written only when true. When false, nothing is written, and a reader
			/// leaves the bool at its default of false, so both values round-trip correctly.
			/// </summary>
			public void Serialize (MPB.Writer writer, object sizeCacheId)
			{
				if (this.LastVersion != null) {
					writer.WriteTag (1, MPB.WireType.LengthDelimited);
					writer.WriteString (this.LastVersion);
				}
				if (this.Endpoints != null && this.Endpoints.Count > 0) {
					var items = this.Endpoints;
					for (int i = 0; i < items.Count; i++) {
						var item = items [i]; if (item == null) {
							continue;
						}
						writer.WriteTag (2, MPB.WireType.LengthDelimited);
						writer.WriteMessage (item, sizeCacheId);
					}
				}
				if (this.Enabled != false) {
					writer.WriteTag (3, MPB.WireType.Varint);
					writer.WriteBool (this.Enabled);
				}
			}

			/// <summary>
			/// Field 3 must arrive as a varint and the other two as length-delimited values; any
			/// mismatch throws InvalidWireType. The Endpoints list is created on the first field-2
			/// entry.
			/// </summary>
			public void Deserialize (MPB.Reader reader)
			{
				int field;
				MPB.WireType type;
				while (reader.ReadHeader (out field, out type))
					switch (field) {
					case 1:
						if (type == MPB.WireType.LengthDelimited) {
							this.LastVersion = (System.String)reader.ReadString ();
						} else {
							throw new MPB.ProtocolBufferException.InvalidWireType (1, "LastVersion");
						}
						break;
					case 2:
						if (type == MPB.WireType.LengthDelimited) {
							if (this.Endpoints == null) {
								this.Endpoints = new List<IDEndpoint> ();
							}this.Endpoints.Add ((IDEndpoint)reader.ReadMessage <IDEndpoint>(new IDEndpoint ()));
						} else {
							throw new MPB.ProtocolBufferException.InvalidWireType (2, "Endpoints");
						}
						break;
					case 3:
						if (type == MPB.WireType.Varint) {
							this.Enabled = (System.Boolean)reader.ReadBool ();
						} else {
							throw new MPB.ProtocolBufferException.InvalidWireType (3, "Enabled");
						}
						break;
					default:
						reader.Skip (field, type);
						break;
					}
			}

			public int CalculateSize (object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) {
					return this.cachedSize;
				}

				var size = 0;
				if (this.LastVersion != null) {
					size += 1 /*tag*/+ MPB.Measurer.GetStringSize (this.LastVersion);
				}
				if (this.Endpoints != null && this.Endpoints.Count > 0) {
					var items = this.Endpoints;
					for (int i = 0; i < items.Count; i++) {
						var item = items [i]; if (item == null) {
							continue;
						}
						size += 1 /*tag*/ + MPB.Measurer.GetMessageSize (item, sizeCacheId);
					}
				}
				// For Enabled, the tag (3 << 3) | 0 = 24 is one byte, and GetBoolSize supplies the
				// value's size. It is counted only when true, matching Serialize.
				if (this.Enabled != false) {
					size += 1 /*tag*/ + MPB.Measurer.GetBoolSize (this.Enabled);
				}
				
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			object cachedSizeId = null;
			int cachedSize = 0;
		}

		/// <summary>
		/// Endpoint description used in requests: Type as field 1 and Identifier as field 2, both
		/// strings. Either one may be absent.
		/// </summary>
		public class IDEndpoint : MPB.IMessage
		{
			string type;

			public string Type {
				get { return type; }
				set { type = value; }
			}
			string identifier;

			public string Identifier {
				get { return identifier; }
				set { identifier = value; }
			}

			/// <summary>
			/// Each string is written only when non-null, so an IDEndpoint with both values null
			/// serializes to zero bytes.
			/// </summary>
			public void Serialize (MPB.Writer writer, object sizeCacheId)
			{
				if (this.Type != null) {
					writer.WriteTag (1, MPB.WireType.LengthDelimited);
					writer.WriteString (this.Type);
				}
				if (this.Identifier != null) {
					writer.WriteTag (2, MPB.WireType.LengthDelimited);
					writer.WriteString (this.Identifier);
				}
			}

			/// <summary>
			/// Inside this method the local variable named type holds the wire type and hides the
			/// string field of the same name. The decoded string is therefore stored through the
			/// Type property.
			/// </summary>
			public void Deserialize (MPB.Reader reader)
			{
				int field;
				MPB.WireType type;
				while (reader.ReadHeader (out field, out type))
					switch (field) {
					case 1:
						if (type == MPB.WireType.LengthDelimited) {
							this.Type = (System.String)reader.ReadString ();
						} else {
							throw new MPB.ProtocolBufferException.InvalidWireType (1, "Type");
						}
						break;
					case 2:
						if (type == MPB.WireType.LengthDelimited) {
							this.Identifier = (System.String)reader.ReadString ();
						} else {
							throw new MPB.ProtocolBufferException.InvalidWireType (2, "Identifier");
						}
						break;
					default:
						reader.Skip (field, type);
						break;
					}
			}

			public int CalculateSize (object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) {
					return this.cachedSize;
				}

				var size = 0;
				if (this.Type != null) {
					size += 1 /*tag*/+ MPB.Measurer.GetStringSize (this.Type);
				}
				if (this.Identifier != null) {
					size += 1 /*tag*/ + MPB.Measurer.GetStringSize (this.Identifier);
				}
				
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			object cachedSizeId = null;
			int cachedSize = 0;
		}

		/// <summary>
		/// Response to method 222: a Version string as field 1 and repeated NotificationsEndpoint
		/// messages as field 2. NotificationsEndpoint is an alias declared at the top of the
		/// namespace.
		/// </summary>
		public class UpdateEndpointsResponse : MPB.IMessage
		{
			string version;

			public string Version {
				get { return version; }
				set { version = value; }
			}
			List <NotificationsEndpoint>endpoints;
			public List <NotificationsEndpoint> Endpoints {
				get { return endpoints; }
				set { endpoints = value; }
			}

			public void Serialize (MPB.Writer writer, object sizeCacheId)
			{
				if (this.Version != null) {
					writer.WriteTag (1, MPB.WireType.LengthDelimited);
					writer.WriteString (this.Version);
				}
				if (this.Endpoints != null && this.Endpoints.Count > 0) {
					var items = this.Endpoints;
					for (int i = 0; i < items.Count; i++) {
						var item = items [i]; if (item == null) {
							continue;
						}
						writer.WriteTag (2, MPB.WireType.LengthDelimited);
						writer.WriteMessage (item, sizeCacheId);
					}
				}
			}

			/// <summary>
			/// Same reading rules as the request messages: Version is overwritten if repeated,
			/// Endpoints is created on the first entry and appended to, and unknown fields are
			/// skipped.
			/// </summary>
			public void Deserialize (MPB.Reader reader)
			{
				int field;
				MPB.WireType type;
				while (reader.ReadHeader (out field, out type))
					switch (field) {
					case 1:
						if (type == MPB.WireType.LengthDelimited) {
							this.Version = (System.String)reader.ReadString ();
						} else {
							throw new MPB.ProtocolBufferException.InvalidWireType (1, "Version");
						}
						break;
					case 2:
						if (type == MPB.WireType.LengthDelimited) {
							if (this.Endpoints == null) {
								this.Endpoints = new List<NotificationsEndpoint> ();
							}this.Endpoints.Add ((NotificationsEndpoint)reader.ReadMessage <NotificationsEndpoint>(new NotificationsEndpoint ()));
						} else {
							throw new MPB.ProtocolBufferException.InvalidWireType (2, "Endpoints");
						}
						break;
					default:
						reader.Skip (field, type);
						break;
					}
			}

			/// <summary>
			/// Counts one tag byte plus the measured string size for Version, and one tag byte plus
			/// the measured message size for each non-null endpoint. The result is cached per
			/// sizeCacheId by reference.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) {
					return this.cachedSize;
				}

				var size = 0;
				if (this.Version != null) {
					size += 1 /*tag*/+ MPB.Measurer.GetStringSize (this.Version);
				}
				if (this.Endpoints != null && this.Endpoints.Count > 0) {
					var items = this.Endpoints;
					for (int i = 0; i < items.Count; i++) {
						var item = items [i]; if (item == null) {
							continue;
						}
						size += 1 /*tag*/ + MPB.Measurer.GetMessageSize (item, sizeCacheId);
					}
				}
				
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			object cachedSizeId = null;
			int cachedSize = 0;
		}
		/// <summary>
		/// Updates the endpoints and enabled flag.
		/// </summary>
		public abstract class UpdateEndpointsCall <T>
		{
			/// <summary>
			/// Subclasses supply Convert, which turns the UpdateEndpointsResponse into the
			/// caller-facing T. Channel and the three request fields must be set before a call.
			/// </summary>
			public GeneratedChannel Channel;
			Callback <T> onSuccess;
			public string LastVersion;
			public List <IDEndpoint>Endpoints;
			public bool Enabled;
			public abstract T Convert (UpdateEndpointsResponse output);

			/// <summary>
			/// Synchronous method 222: copies LastVersion, Endpoints and Enabled into a new
			/// UpdateEndpoints message, then converts the returned UpdateEndpointsResponse with
			/// Convert.
			/// </summary>
			public T Call ()
			{
				return Convert (Channel.Call <UpdateEndpoints, UpdateEndpointsResponse, PlayerIOError> (222, new UpdateEndpoints () {
					LastVersion = this.LastVersion,
					Endpoints = this.Endpoints,
					Enabled = this.Enabled,
				}));
			}
			bool inUse = false;
			/// <summary>
			/// Updates the endpoints and enabled flag.
			/// </summary>
			public void CallAsync (Callback <T>onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					// The request is built from the field values at the moment of this call;
					// assigning the fields later has no effect on this request.
					this.Channel.Call <UpdateEndpoints, UpdateEndpointsResponse, PlayerIOError> (222, new UpdateEndpoints () {
						LastVersion = this.LastVersion,
						Endpoints = this.Endpoints,
						Enabled = this.Enabled,
					}, success, onError);
				} else {
					throw new Exception ("Caller already in use");
				}
			}
			/// <summary>
			/// Runs Convert first, then hands the result to the stored callback if one was given.
			/// </summary>
			void success (UpdateEndpointsResponse output)
			{

				T result = Convert (output);
				if (onSuccess != null) {
					onSuccess (result);
				}
			}
		}

		/// <summary>
		/// Request message for method 225. It has the same field layout as UpdateEndpoints without
		/// the Enabled flag: LastVersion as field 1 and repeated IDEndpoint entries as field 2.
		/// </summary>
		public class GetEndpoints : MPB.IMessage
		{
			string lastVersion;

			public string LastVersion {
				get { return lastVersion; }
				set { lastVersion = value; }
			}
			List <IDEndpoint>endpoints;
			public List <IDEndpoint> Endpoints {
				get { return endpoints; }
				set { endpoints = value; }
			}

			/// <summary>
			/// Null LastVersion and null IDEndpoint entries are left out. A null or empty Endpoints
			/// list writes no field-2 entries.
			/// </summary>
			public void Serialize (MPB.Writer writer, object sizeCacheId)
			{
				if (this.LastVersion != null) {
					writer.WriteTag (1, MPB.WireType.LengthDelimited);
					writer.WriteString (this.LastVersion);
				}
				if (this.Endpoints != null && this.Endpoints.Count > 0) {
					var items = this.Endpoints;
					for (int i = 0; i < items.Count; i++) {
						var item = items [i]; if (item == null) {
							continue;
						}
						writer.WriteTag (2, MPB.WireType.LengthDelimited);
						writer.WriteMessage (item, sizeCacheId);
					}
				}
			}

			public void Deserialize (MPB.Reader reader)
			{
				int field;
				MPB.WireType type;
				while (reader.ReadHeader (out field, out type))
					switch (field) {
					case 1:
						if (type == MPB.WireType.LengthDelimited) {
							this.LastVersion = (System.String)reader.ReadString ();
						} else {
							throw new MPB.ProtocolBufferException.InvalidWireType (1, "LastVersion");
						}
						break;
					case 2:
						if (type == MPB.WireType.LengthDelimited) {
							if (this.Endpoints == null) {
								this.Endpoints = new List<IDEndpoint> ();
							}this.Endpoints.Add ((IDEndpoint)reader.ReadMessage <IDEndpoint>(new IDEndpoint ()));
						} else {
							throw new MPB.ProtocolBufferException.InvalidWireType (2, "Endpoints");
						}
						break;
					default:
						reader.Skip (field, type);
						break;
					}
			}

			/// <summary>
			/// Mirrors Serialize field by field, so the cached size equals the bytes Serialize
			/// would produce for the same state and cache id.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) {
					return this.cachedSize;
				}

				var size = 0;
				if (this.LastVersion != null) {
					size += 1 /*tag*/+ MPB.Measurer.GetStringSize (this.LastVersion);
				}
				if (this.Endpoints != null && this.Endpoints.Count > 0) {
					var items = this.Endpoints;
					for (int i = 0; i < items.Count; i++) {
						var item = items [i]; if (item == null) {
							continue;
						}
						size += 1 /*tag*/ + MPB.Measurer.GetMessageSize (item, sizeCacheId);
					}
				}
				
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			object cachedSizeId = null;
			int cachedSize = 0;
		}

		/// <summary>
		/// Response to method 225. Its wire layout is the same as UpdateEndpointsResponse: Version
		/// as field 1 and repeated NotificationsEndpoint entries as field 2.
		/// </summary>
		public class GetEndpointsResponse : MPB.IMessage
		{
			string version;

			public string Version {
				get { return version; }
				set { version = value; }
			}
			List <NotificationsEndpoint>endpoints;
			public List <NotificationsEndpoint> Endpoints {
				get { return endpoints; }
				set { endpoints = value; }
			}

			public void Serialize (MPB.Writer writer, object sizeCacheId)
			{
				if (this.Version != null) {
					writer.WriteTag (1, MPB.WireType.LengthDelimited);
					writer.WriteString (this.Version);
				}
				if (this.Endpoints != null && this.Endpoints.Count > 0) {
					var items = this.Endpoints;
					for (int i = 0; i < items.Count; i++) {
						var item = items [i]; if (item == null) {
							continue;
						}
						writer.WriteTag (2, MPB.WireType.LengthDelimited);
						writer.WriteMessage (item, sizeCacheId);
					}
				}
			}

			/// <summary>
			/// Field 1 is overwritten if repeated, field 2 appends to a lazily created list, a
			/// wrong wire type on either field throws, and other fields are skipped.
			/// </summary>
			public void Deserialize (MPB.Reader reader)
			{
				int field;
				MPB.WireType type;
				while (reader.ReadHeader (out field, out type))
					switch (field) {
					case 1:
						if (type == MPB.WireType.LengthDelimited) {
							this.Version = (System.String)reader.ReadString ();
						} else {
							throw new MPB.ProtocolBufferException.InvalidWireType (1, "Version");
						}
						break;
					case 2:
						if (type == MPB.WireType.LengthDelimited) {
							if (this.Endpoints == null) {
								this.Endpoints = new List<NotificationsEndpoint> ();
							}this.Endpoints.Add ((NotificationsEndpoint)reader.ReadMessage <NotificationsEndpoint>(new NotificationsEndpoint ()));
						} else {
							throw new MPB.ProtocolBufferException.InvalidWireType (2, "Endpoints");
						}
						break;
					default:
						reader.Skip (field, type);
						break;
					}
			}

			/// <summary>
			/// Sums one tag byte plus the measured size for each present value and caches the total
			/// against sizeCacheId by reference.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) {
					return this.cachedSize;
				}

				var size = 0;
				if (this.Version != null) {
					size += 1 /*tag*/+ MPB.Measurer.GetStringSize (this.Version);
				}
				if (this.Endpoints != null && this.Endpoints.Count > 0) {
					var items = this.Endpoints;
					for (int i = 0; i < items.Count; i++) {
						var item = items [i]; if (item == null) {
							continue;
						}
						size += 1 /*tag*/ + MPB.Measurer.GetMessageSize (item, sizeCacheId);
					}
				}

				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			object cachedSizeId = null;
			int cachedSize = 0;
		}
		/// <summary>
		/// Gets the endpoints.
		/// </summary>
		public abstract class GetEndpointsCall <T>
		{
			/// <summary>
			/// Subclasses supply Convert, which maps a GetEndpointsResponse to T. Both Call and the
			/// success adapter depend on it.
			/// </summary>
			public GeneratedChannel Channel;
			Callback <T> onSuccess;
			public string LastVersion;
			public List <IDEndpoint>Endpoints;
			public abstract T Convert (GetEndpointsResponse output);
			
			/// <summary>
			/// Synchronous method 225: sends LastVersion and Endpoints, then returns the converted
			/// response.
			/// </summary>
			public T Call ()
			{
				return Convert (Channel.Call <GetEndpoints, GetEndpointsResponse, PlayerIOError> (225, new GetEndpoints () {
					LastVersion = this.LastVersion,
					Endpoints = this.Endpoints,
				}));
			}
			bool inUse = false;
			/// <summary>
			/// Gets the endpoints.
			/// </summary>
			public void CallAsync (Callback <T>onSuccess, Callback<PlayerIOError> onError)
			{
				// A second CallAsync on the same instance throws, even after the first one has
				// completed.
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					this.Channel.Call <GetEndpoints, GetEndpointsResponse, PlayerIOError> (225, new GetEndpoints () {
						LastVersion = this.LastVersion,
						Endpoints = this.Endpoints,
					}, success, onError);
				} else {
					throw new Exception ("Caller already in use");
				}
			}
			/// <summary>
			/// Convert runs before the null check on onSuccess, so conversion happens even when no
			/// callback was supplied.
			/// </summary>
			void success (GetEndpointsResponse output)
			{

				T result = Convert (output);
				if (onSuccess != null) {
					onSuccess (result);
				}
			}
		}
		
		public partial class GetEndpointsInfo : MPB.IMessage
		{
			string lastVersion;

			public string LastVersion {
				get { return lastVersion; }
				set { lastVersion = value; }
			}
			/// <summary>
			/// Unlike the request messages, whose Endpoints lists hold IDEndpoint items, this
			/// Endpoints list holds KeyValuePair items.
			/// </summary>
			List <KeyValuePair>endpoints;
			public List <KeyValuePair> Endpoints {
				get { return endpoints; }
				set { endpoints = value; }
			}
			List <string>identifierType;
			public List <string>IdentifierType {
				get { return identifierType; }
				set { identifierType = value; }
			}
		}
	}
}
