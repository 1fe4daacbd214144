/*
 * Defines the request and reply messages for a server registration call over a PlayerIOChannel,
 * plus a generic caller that sends the request. The messages use a protobuf-style encoding: each
 * field is a numeric tag with a wire type, followed by its value. ServerRegisterCaller<T> copies
 * its public fields into a new ServerRegisterArgs. It then invokes Channel.Call with method number
 * 504, either blocking or with callbacks, and passes the resulting ServerRegisterOutput to a
 * subclass's Convert. Each message keeps Serialize, Deserialize and CalculateSize in step. Default
 * values (null, false, zero) are never written, and CalculateSize caches its result per
 * caller-supplied token object.
 */
using System.Collections.Generic;
using System;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal
{
	public abstract partial class PlayerIOChannel
	{
		public partial class ServerRegisterArgs : IMessage
		{
			/// <summary>
			/// Fields are written in ascending field-number order. Null strings, a false flag and
			/// zero numbers are skipped, so a reader sees them as absent and keeps its own default.
			/// This message holds no nested messages, so sizeCacheId is not consulted.
			/// </summary>
			public void Serialize
			(
				Writer writer
				, object sizeCacheId
			)
			{
				// Strings go out as length-delimited fields (wire type 2); numbers and the flag go
				// out as varints.
				if (ClusterAccessKey != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(ClusterAccessKey);
				}

				// A false flag is omitted rather than written as 0. The receiver therefore cannot
				// tell "false" from "not sent".
				if (IsDevelopmentServer == true)
				{
					writer.WriteTag(2, WireType.Varint);
					writer.WriteBool(IsDevelopmentServer);
				}

				// Ports is encoded as a repeated, unpacked field with one tag 3 per element, so
				// ports [80, 443] produce two separate tag-3 entries. A null or empty list writes
				// nothing.
				if (Ports != null && Ports.Count > 0)
				{
					foreach (var item in Ports)
					{
						writer.WriteTag(3, WireType.Varint);
						writer.WriteInt32(item);
					}
				}
				if (MachineName != null)
				{
					writer.WriteTag(4, WireType.LengthDelimited);
					writer.WriteString(MachineName);
				}

				if (Version != null)
				{
					writer.WriteTag(5, WireType.LengthDelimited);
					writer.WriteString(Version);
				}

				// Field numbers jump from 5 to 10. Numbers 6 to 9 are neither written nor read
				// here, so Deserialize sends any such field to Skip.
				if (MachineId != null)
				{
					writer.WriteTag(10, WireType.LengthDelimited);
					writer.WriteString(MachineId);
				}

				if (os != null)
				{
					writer.WriteTag(11, WireType.LengthDelimited);
					writer.WriteString(os);
				}

				if (cpu != null)
				{
					writer.WriteTag(12, WireType.LengthDelimited);
					writer.WriteString(cpu);
				}

				// Zero-valued hardware figures are dropped, so a zero count and a missing count
				// look the same on the receiving side.
				if (cpuCores != 0)
				{
					writer.WriteTag(13, WireType.Varint);
					writer.WriteUInt32(cpuCores);
				}

				if (cpuLogicalCores != 0)
				{
					writer.WriteTag(14, WireType.Varint);
					writer.WriteUInt32(cpuLogicalCores);
				}

				if (cpuAddressWidth != 0)
				{
					writer.WriteTag(15, WireType.Varint);
					writer.WriteUInt32(cpuAddressWidth);
				}

				if (cpuMaxClockSpeed != 0)
				{
					writer.WriteTag(16, WireType.Varint);
					writer.WriteUInt32(cpuMaxClockSpeed);
				}

				if (ramMegabytes != 0)
				{
					writer.WriteTag(17, WireType.Varint);
					writer.WriteUInt32(ramMegabytes);
				}

				if (ramSpeed != 0)
				{
					writer.WriteTag(18, WireType.Varint);
					writer.WriteUInt32(ramSpeed);
				}
			}

			/// <summary>
			/// Reads headers until ReadHeader returns false and assigns each known field. A scalar
			/// seen twice keeps the last value, while tag 3 appends. A known tag with the wrong
			/// wire type throws InvalidPacketException carrying the field number and name. Unknown
			/// tags are skipped, so extra fields from a newer sender do not break decoding. Fields
			/// are not cleared first, so reusing an instance keeps earlier values for absent fields
			/// and appends to any existing Ports.
			/// </summary>
			public void Deserialize(Reader reader)
			{
				int tag;
				WireType type;

				while (reader.ReadHeader(out tag, out type))
				{
					switch(tag)
					{
					case 1:
						if (type == WireType.LengthDelimited)
						{
							ClusterAccessKey = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(1, "ClusterAccessKey");
						}
						break;

					case 2:
						if (type == WireType.Varint)
						{
							IsDevelopmentServer = reader.ReadBool();
						}
						else
						{
							throw new InvalidPacketException(2, "IsDevelopmentServer");
						}
						break;

					case 3:
						if (type == WireType.Varint)
						{
							// The list is created lazily on the first port. A message without
							// ports leaves Ports null, which Serialize treats as absent.
							if (Ports == null)
							{
								Ports = new List<int>();
							}
							Ports.Add(reader.ReadInt32());
						}
						else
						{
							throw new InvalidPacketException(3, "Ports");
						}
						break;

					case 4:
						if (type == WireType.LengthDelimited)
						{
							MachineName = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(4, "MachineName");
						}
						break;

					case 5:
						if (type == WireType.LengthDelimited)
						{
							Version = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(5, "Version");
						}
						break;

					case 10:
						if (type == WireType.LengthDelimited)
						{
							MachineId = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(10, "MachineId");
						}
						break;

					case 11:
						if (type == WireType.LengthDelimited)
						{
							os = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(11, "os");
						}
						break;

					case 12:
						if (type == WireType.LengthDelimited)
						{
							cpu = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(12, "cpu");
						}
						break;

					case 13:
						if (type == WireType.Varint)
						{
							cpuCores = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(13, "cpuCores");
						}
						break;

					case 14:
						if (type == WireType.Varint)
						{
							cpuLogicalCores = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(14, "cpuLogicalCores");
						}
						break;

					case 15:
						if (type == WireType.Varint)
						{
							cpuAddressWidth = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(15, "cpuAddressWidth");
						}
						break;

					case 16:
						if (type == WireType.Varint)
						{
							cpuMaxClockSpeed = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(16, "cpuMaxClockSpeed");
						}
						break;

					case 17:
						if (type == WireType.Varint)
						{
							ramMegabytes = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(17, "ramMegabytes");
						}
						break;

					case 18:
						if (type == WireType.Varint)
						{
							ramSpeed = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(18, "ramSpeed");
						}
						break;

					default:
						// Skip consumes the value according to its wire type, so the loop stays
						// aligned on the next header.
						reader.Skip(tag, type);
						break;
					}
				}
			}

			/// <summary>
			/// Each condition here must match Serialize exactly. If a field is written but not
			/// counted, or the reverse, any length prefix built from this size will disagree with
			/// the bytes actually written. The cache compares the token by reference: a repeat call
			/// with the same token returns the stored size without looking at the fields again.
			/// Changing fields between calls therefore needs a new token object.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
				{
					return cachedSize;
				}
				else
				{
					int size = 0;
					if (ClusterAccessKey != null)
					{
						size += MessageSize.GetTagSize(1)
							+ MessageSize.GetStringSize(ClusterAccessKey);
					}
					if (IsDevelopmentServer == true)
					{
						size += MessageSize.GetTagSize(2)
							+ MessageSize.GetBoolSize(IsDevelopmentServer);
					}
					if (Ports != null && Ports.Count > 0)
					{
						foreach (var item in Ports)
						{
							// Each port adds its own tag size plus the varint size of its value,
							// matching the one-tag-per-element layout written by Serialize.
							size += MessageSize.GetTagSize(3)
								+ MessageSize.GetInt32Size(item);
						}
					}
					if (MachineName != null)
					{
						size += MessageSize.GetTagSize(4)
							+ MessageSize.GetStringSize(MachineName);
					}
					if (Version != null)
					{
						size += MessageSize.GetTagSize(5)
							+ MessageSize.GetStringSize(Version);
					}
					if (MachineId != null)
					{
						size += MessageSize.GetTagSize(10)
							+ MessageSize.GetStringSize(MachineId);
					}
					if (os != null)
					{
						size += MessageSize.GetTagSize(11)
							+ MessageSize.GetStringSize(os);
					}
					if (cpu != null)
					{
						size += MessageSize.GetTagSize(12)
							+ MessageSize.GetStringSize(cpu);
					}
					if (cpuCores != 0)
					{
						size += MessageSize.GetTagSize(13)
							+ MessageSize.GetUInt32Size(cpuCores);
					}
					if (cpuLogicalCores != 0)
					{
						size += MessageSize.GetTagSize(14)
							+ MessageSize.GetUInt32Size(cpuLogicalCores);
					}
					if (cpuAddressWidth != 0)
					{
						size += MessageSize.GetTagSize(15)
							+ MessageSize.GetUInt32Size(cpuAddressWidth);
					}
					if (cpuMaxClockSpeed != 0)
					{
						size += MessageSize.GetTagSize(16)
							+ MessageSize.GetUInt32Size(cpuMaxClockSpeed);
					}
					if (ramMegabytes != 0)
					{
						size += MessageSize.GetTagSize(17)
							+ MessageSize.GetUInt32Size(ramMegabytes);
					}
					if (ramSpeed != 0)
					{
						size += MessageSize.GetTagSize(18)
							+ MessageSize.GetUInt32Size(ramSpeed);
					}
					// The token and size are stored only after the full sum is computed, so a
					// later hit returns the complete total.
					cachedSizeId = sizeCacheId;
					cachedSize = size;
					return size;
				}
			}

			/// <summary>
			/// Holds the token of the last computation; it is compared by reference, not by value.
			/// </summary>
			private object cachedSizeId = null;
			private int cachedSize = 0;
		}

		/// <summary>
		/// Decoded reply to the registration call. Each property is a plain accessor over a private
		/// field, and it follows the same encoding rules as the request: defaults are omitted,
		/// unknown tags are skipped and repeated fields append.
		/// </summary>
		public class ServerRegisterOutput : IMessage
		{
			public string InstanceId
			{
				get
				{
					return instanceId;
				}
				set
				{
					instanceId = value;
				}
			}
			private string instanceId;

			public string JoinedClusterName
			{
				get
				{
					return joinedClusterName;
				}
				set
				{
					joinedClusterName = value;
				}
			}
			private string joinedClusterName;

			public uint MaxPlayersPerRoom
			{
				get
				{
					return maxPlayersPerRoom;
				}
				set
				{
					maxPlayersPerRoom = value;
				}
			}
			private uint maxPlayersPerRoom;

			public uint MaxCPUWatchTime
			{
				get
				{
					return maxCPUWatchTime;
				}
				set
				{
					maxCPUWatchTime = value;
				}
			}
			private uint maxCPUWatchTime;

			public uint MaxRoomMB
			{
				get
				{
					return maxRoomMB;
				}
				set
				{
					maxRoomMB = value;
				}
			}
			private uint maxRoomMB;

			public bool CodescanGameCode
			{
				get
				{
					return codescanGameCode;
				}
				set
				{
					codescanGameCode = value;
				}
			}
			private bool codescanGameCode;

			public byte[] EncryptionKey
			{
				get
				{
					return encryptionKey;
				}
				set
				{
					encryptionKey = value;
				}
			}
			private byte[] encryptionKey;

			public List<PlayerIOChannel.ServerEndpoint> ValidEndpoints
			{
				get
				{
					return validEndpoints;
				}
				set
				{
					validEndpoints = value;
				}
			}
			/// <summary>
			/// Stays null until Deserialize meets the first tag-8 entry or a caller assigns a list.
			/// </summary>
			private List<PlayerIOChannel.ServerEndpoint> validEndpoints = null;

			public string DevelopmentServerRequiredVersion
			{
				get
				{
					return developmentServerRequiredVersion;
				}
				set
				{
					developmentServerRequiredVersion = value;
				}
			}
			private string developmentServerRequiredVersion;

			public string DevelopmentServerLatestVersion
			{
				get
				{
					return developmentServerLatestVersion;
				}
				set
				{
					developmentServerLatestVersion = value;
				}
			}
			private string developmentServerLatestVersion;

			public string DevelopmentServerDownloadUrl
			{
				get
				{
					return developmentServerDownloadUrl;
				}
				set
				{
					developmentServerDownloadUrl = value;
				}
			}
			private string developmentServerDownloadUrl;

			public string DevelopmentServerReleaseNotes
			{
				get
				{
					return developmentServerReleaseNotes;
				}
				set
				{
					developmentServerReleaseNotes = value;
				}
			}
			private string developmentServerReleaseNotes;

			public List<string> APIEndpoints
			{
				get
				{
					return apiEndpoints;
				}
				set
				{
					apiEndpoints = value;
				}
			}
			private List<string> apiEndpoints = null;

			public uint MaxRoomCloseAPIRequests
			{
				get
				{
					return maxRoomCloseAPIRequests;
				}
				set
				{
					maxRoomCloseAPIRequests = value;
				}
			}
			private uint maxRoomCloseAPIRequests;

			/// <summary>
			/// Nested endpoints are written with WriteMessage, and sizeCacheId is passed through so
			/// their sizes are taken under the same token as this message's CalculateSize.
			/// </summary>
			public void Serialize
			(
				Writer writer
				, object sizeCacheId
			)
			{
				if (InstanceId != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(InstanceId);
				}

				if (JoinedClusterName != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(JoinedClusterName);
				}

				if (MaxPlayersPerRoom != 0)
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteUInt32(MaxPlayersPerRoom);
				}

				if (MaxCPUWatchTime != 0)
				{
					writer.WriteTag(4, WireType.Varint);
					writer.WriteUInt32(MaxCPUWatchTime);
				}

				if (MaxRoomMB != 0)
				{
					writer.WriteTag(5, WireType.Varint);
					writer.WriteUInt32(MaxRoomMB);
				}

				if (CodescanGameCode == true)
				{
					writer.WriteTag(6, WireType.Varint);
					writer.WriteBool(CodescanGameCode);
				}

				// Only a null key is skipped. A non-null empty array is still written as a
				// zero-length field.
				if (EncryptionKey != null)
				{
					writer.WriteTag(7, WireType.LengthDelimited);
					writer.WriteBytes(EncryptionKey);
				}

				if (ValidEndpoints != null && ValidEndpoints.Count > 0)
				{
					foreach (var item in ValidEndpoints)
					{
						// Null entries in the list are skipped rather than written, so the decoded
						// list can be shorter than the one sent.
						if (item != null)
						{
							writer.WriteTag(8, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
				if (DevelopmentServerRequiredVersion != null)
				{
					writer.WriteTag(9, WireType.LengthDelimited);
					writer.WriteString(DevelopmentServerRequiredVersion);
				}

				if (DevelopmentServerLatestVersion != null)
				{
					writer.WriteTag(10, WireType.LengthDelimited);
					writer.WriteString(DevelopmentServerLatestVersion);
				}

				if (DevelopmentServerDownloadUrl != null)
				{
					writer.WriteTag(11, WireType.LengthDelimited);
					writer.WriteString(DevelopmentServerDownloadUrl);
				}

				if (DevelopmentServerReleaseNotes != null)
				{
					writer.WriteTag(12, WireType.LengthDelimited);
					writer.WriteString(DevelopmentServerReleaseNotes);
				}

				if (APIEndpoints != null && APIEndpoints.Count > 0)
				{
					foreach (var item in APIEndpoints)
					{
						// As with endpoints, null strings in APIEndpoints are dropped. The
						// remaining entries keep their order, one tag 13 each.
						if (item != null)
						{
							writer.WriteTag(13, WireType.LengthDelimited);
							writer.WriteString(item);
						}
					}
				}
				if (MaxRoomCloseAPIRequests != 0)
				{
					writer.WriteTag(14, WireType.Varint);
					writer.WriteUInt32(MaxRoomCloseAPIRequests);
				}
			}

			/// <summary>
			/// Tags 8 and 13 append to their lists in arrival order; every other known tag
			/// overwrites. The rest follows the same rules as the request's Deserialize.
			/// </summary>
			public void Deserialize(Reader reader)
			{
				int tag;
				WireType type;

				while (reader.ReadHeader(out tag, out type))
				{
					switch(tag)
					{
					case 1:
						if (type == WireType.LengthDelimited)
						{
							InstanceId = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(1, "InstanceId");
						}
						break;

					case 2:
						if (type == WireType.LengthDelimited)
						{
							JoinedClusterName = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(2, "JoinedClusterName");
						}
						break;

					case 3:
						if (type == WireType.Varint)
						{
							MaxPlayersPerRoom = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(3, "MaxPlayersPerRoom");
						}
						break;

					case 4:
						if (type == WireType.Varint)
						{
							MaxCPUWatchTime = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(4, "MaxCPUWatchTime");
						}
						break;

					case 5:
						if (type == WireType.Varint)
						{
							MaxRoomMB = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(5, "MaxRoomMB");
						}
						break;

					case 6:
						if (type == WireType.Varint)
						{
							CodescanGameCode = reader.ReadBool();
						}
						else
						{
							throw new InvalidPacketException(6, "CodescanGameCode");
						}
						break;

					case 7:
						if (type == WireType.LengthDelimited)
						{
							EncryptionKey = reader.ReadBytes();
						}
						else
						{
							throw new InvalidPacketException(7, "EncryptionKey");
						}
						break;

					case 8:
						if (type == WireType.LengthDelimited)
						{
							// Each tag-8 entry is decoded into a fresh ServerEndpoint through
							// ReadMessage before being appended. The list is created only when the
							// first entry arrives.
							if (ValidEndpoints == null)
							{
								ValidEndpoints =
									new List<PlayerIOChannel.ServerEndpoint>();
							}
							ValidEndpoints.Add(
								reader.ReadMessage<PlayerIOChannel.ServerEndpoint>
									(new PlayerIOChannel.ServerEndpoint()));
						}
						else
						{
							throw new InvalidPacketException(8, "ValidEndpoints");
						}
						break;

					case 9:
						if (type == WireType.LengthDelimited)
						{
							DevelopmentServerRequiredVersion = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(9, "DevelopmentServerRequiredVersion");
						}
						break;

					case 10:
						if (type == WireType.LengthDelimited)
						{
							DevelopmentServerLatestVersion = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(10, "DevelopmentServerLatestVersion");
						}
						break;

					case 11:
						if (type == WireType.LengthDelimited)
						{
							DevelopmentServerDownloadUrl = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(11, "DevelopmentServerDownloadUrl");
						}
						break;

					case 12:
						if (type == WireType.LengthDelimited)
						{
							DevelopmentServerReleaseNotes = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(12, "DevelopmentServerReleaseNotes");
						}
						break;

					case 13:
						if (type == WireType.LengthDelimited)
						{
							if (APIEndpoints == null)
							{
								APIEndpoints = new List<string>();
							}
							APIEndpoints.Add(reader.ReadString());
						}
						else
						{
							throw new InvalidPacketException(13, "APIEndpoints");
						}
						break;

					case 14:
						if (type == WireType.Varint)
						{
							MaxRoomCloseAPIRequests = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(14, "MaxRoomCloseAPIRequests");
						}
						break;

					default:
						reader.Skip(tag, type);
						break;
					}
				}
			}

			/// <summary>
			/// Nested endpoints are measured with GetMessageSize under the same token, so their own
			/// cached sizes line up with the WriteMessage calls in Serialize.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
				{
					return cachedSize;
				}
				else
				{
					int size = 0;
					if (InstanceId != null)
					{
						size += MessageSize.GetTagSize(1)
							+ MessageSize.GetStringSize(InstanceId);
					}
					if (JoinedClusterName != null)
					{
						size += MessageSize.GetTagSize(2)
							+ MessageSize.GetStringSize(JoinedClusterName);
					}
					if (MaxPlayersPerRoom != 0)
					{
						size += MessageSize.GetTagSize(3)
							+ MessageSize.GetUInt32Size(MaxPlayersPerRoom);
					}
					if (MaxCPUWatchTime != 0)
					{
						size += MessageSize.GetTagSize(4)
							+ MessageSize.GetUInt32Size(MaxCPUWatchTime);
					}
					if (MaxRoomMB != 0)
					{
						size += MessageSize.GetTagSize(5)
							+ MessageSize.GetUInt32Size(MaxRoomMB);
					}
					if (CodescanGameCode == true)
					{
						size += MessageSize.GetTagSize(6)
							+ MessageSize.GetBoolSize(CodescanGameCode);
					}
					if (EncryptionKey != null)
					{
						size += MessageSize.GetTagSize(7)
							+ MessageSize.GetBytesSize(EncryptionKey);
					}
					if (ValidEndpoints != null && ValidEndpoints.Count > 0)
					{
						foreach (var item in ValidEndpoints)
						{
							// Null endpoints are skipped here exactly as in Serialize, so the two
							// stay in agreement.
							if (item != null)
							{
								size += MessageSize.GetTagSize(8)
									+ MessageSize.GetMessageSize(item, sizeCacheId);
							}
						}
					}
					if (DevelopmentServerRequiredVersion != null)
					{
						size += MessageSize.GetTagSize(9)
							+ MessageSize.GetStringSize(DevelopmentServerRequiredVersion);
					}
					if (DevelopmentServerLatestVersion != null)
					{
						size += MessageSize.GetTagSize(10)
							+ MessageSize.GetStringSize(DevelopmentServerLatestVersion);
					}
					if (DevelopmentServerDownloadUrl != null)
					{
						size += MessageSize.GetTagSize(11)
							+ MessageSize.GetStringSize(DevelopmentServerDownloadUrl);
					}
					if (DevelopmentServerReleaseNotes != null)
					{
						size += MessageSize.GetTagSize(12)
							+ MessageSize.GetStringSize(DevelopmentServerReleaseNotes);
					}
					if (APIEndpoints != null && APIEndpoints.Count > 0)
					{
						foreach (var item in APIEndpoints)
						{
							if (item != null)
							{
								size += MessageSize.GetTagSize(13)
									+ MessageSize.GetStringSize(item);
							}
						}
					}
					if (MaxRoomCloseAPIRequests != 0)
					{
						size += MessageSize.GetTagSize(14)
							+ MessageSize.GetUInt32Size(MaxRoomCloseAPIRequests);
					}
					cachedSizeId = sizeCacheId;
					cachedSize = size;
					return size;
				}
			}

			private object cachedSizeId = null;
			private int cachedSize = 0;
		}

		/// <summary>
		/// Callers set Channel and the request fields, then use Call or CallAsync. The subclass
		/// supplies Convert to turn the raw reply into T.
		/// </summary>
		public abstract class ServerRegisterCaller<T>
		{
			public PlayerIOChannel Channel;
			private Callback<T> onSuccess;

			/// <summary>
			/// These fields mirror ServerRegisterArgs one to one and are copied into a new args
			/// object on each call. Ports is copied as a reference to the same list, not as a new
			/// list.
			/// </summary>
			public string ClusterAccessKey;
			public bool IsDevelopmentServer;
			public List<int> Ports;
			public string MachineName;
			public string Version;
			public string MachineId;
			public string os;
			public string cpu;
			public uint cpuCores;
			public uint cpuLogicalCores;
			public uint cpuAddressWidth;
			public uint cpuMaxClockSpeed;
			public uint ramMegabytes;
			public uint ramSpeed;

			/// <summary>
			/// Turns the decoded reply into the caller's result type. Both the blocking and the
			/// callback paths use it.
			/// </summary>
			public abstract T Convert(ServerRegisterOutput output);
			/// <summary>
			/// Builds the args from the current field values, sends them as method 504 and converts
			/// whatever the channel returns.
			/// </summary>
			public T Call()
			{
				var output =
					Channel.Call<
						ServerRegisterArgs,
						ServerRegisterOutput,
						PlayerIOError>
					(
						504,
						new ServerRegisterArgs()
						{
							ClusterAccessKey = ClusterAccessKey,
							IsDevelopmentServer = IsDevelopmentServer,
							Ports = Ports,
							MachineName = MachineName,
							Version = Version,
							MachineId = MachineId,
							os = os,
							cpu = cpu,
							cpuCores = cpuCores,
							cpuLogicalCores = cpuLogicalCores,
							cpuAddressWidth = cpuAddressWidth,
							cpuMaxClockSpeed = cpuMaxClockSpeed,
							ramMegabytes = ramMegabytes,
							ramSpeed = ramSpeed,
						 }
					);
				return Convert(output);
			}
			/// <summary>
			/// This flag is set on the first CallAsync, and nothing in this class clears it. An
			/// instance therefore accepts one CallAsync, and any later call throws "Caller already
			/// in use".
			/// </summary>
			private bool inUse = false;
			/// <summary>
			/// The success callback is saved before the request is sent so that the private success
			/// method can reach it when the reply arrives. Errors bypass Convert and go straight to
			/// onError.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse)
				{
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<
						ServerRegisterArgs,
						ServerRegisterOutput,
						PlayerIOError>
					(
						504,
						new ServerRegisterArgs()
						{
							ClusterAccessKey = ClusterAccessKey,
							IsDevelopmentServer = IsDevelopmentServer,
							Ports = Ports,
							MachineName = MachineName,
							Version = Version,
							MachineId = MachineId,
							os = os,
							cpu = cpu,
							cpuCores = cpuCores,
							cpuLogicalCores = cpuLogicalCores,
							cpuAddressWidth = cpuAddressWidth,
							cpuMaxClockSpeed = cpuMaxClockSpeed,
							ramMegabytes = ramMegabytes,
							ramSpeed = ramSpeed,
						 },
						success,
						onError
					);
				}
				else
				{
					// A plain Exception is thrown synchronously to the caller; no request is sent.
					throw new Exception("Caller already in use");
				}
			}

			/// <summary>
			/// Convert runs even when no success callback was given. Its result is then discarded,
			/// but any exception it throws still occurs.
			/// </summary>
			private void success(ServerRegisterOutput output)
			{
				T result = Convert(output);
				if (onSuccess != null)
				{
					onSuccess(result);
				}
			}
		}

		public partial class ServerStatusMessage : IMessage
		{
			/// <summary>
			/// This property reads and writes the apiKey field, so code in this partial class that
			/// uses apiKey sees the same value.
			/// </summary>
			public string ClusterAccessKey
			{
				get
				{
					return apiKey;
				}
				set
				{
					apiKey = value;
				}
			}
			private string apiKey;

			/// <summary>
			/// This property reads and writes the roomId field, despite the different name.
			/// </summary>
			public string ServerId
			{
				get
				{
					return roomId;
				}
				set
				{
					roomId = value;
				}
			}
			private string roomId;

			private int sourceGamePort;
			private int sourceThinkingPort;
			private int destinationGamePort;
			private int destinationThinkingPort;
			private int maxPlayersToMove;
			private int waitTimeOnMigratingRooms;
			private int waitTimeWhileRoomHasConnectingPlayers;
			private List<PlayerIOChannel.ServerStatusMessageRunningRoom> reshardResponses;
			private List<PlayerIOChannel.ServerStatusMessageUsedResources> reshardStartedRooms;
			private uint uintSetting1;
			private uint uintSetting2;
			private uint uintSetting3;
			private uint uintSetting4;
			private uint uintSetting5;
			private uint uintSetting6;
			private long longSetting;
		}
	}
}
