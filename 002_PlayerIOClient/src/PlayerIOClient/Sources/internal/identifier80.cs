using System.Collections.Generic;
using System;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal
{
	public abstract partial class PlayerIOChannel
	{
		public partial class identifier667 : IMessage
		{
			public void Serialize
			(
				Writer writer
				, object sizeCacheId
			)
			{
				if (identifier668 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier668);
				}

				if (identifier669 == true)
				{
					writer.WriteTag(2, WireType.Varint);
					writer.WriteBool(identifier669);
				}

				if (identifier670 != null && identifier670.Count > 0)
				{
					foreach (var item in identifier670)
					{
						writer.WriteTag(3, WireType.Varint);
						writer.WriteInt32(item);
					}
				}
				if (identifier671 != null)
				{
					writer.WriteTag(4, WireType.LengthDelimited);
					writer.WriteString(identifier671);
				}

				if (identifier672 != null)
				{
					writer.WriteTag(5, WireType.LengthDelimited);
					writer.WriteString(identifier672);
				}

				if (identifier673 != null)
				{
					writer.WriteTag(10, WireType.LengthDelimited);
					writer.WriteString(identifier673);
				}

				if (identifier674 != null)
				{
					writer.WriteTag(11, WireType.LengthDelimited);
					writer.WriteString(identifier674);
				}

				if (identifier675 != null)
				{
					writer.WriteTag(12, WireType.LengthDelimited);
					writer.WriteString(identifier675);
				}

				if (identifier676 != 0)
				{
					writer.WriteTag(13, WireType.Varint);
					writer.WriteUInt32(identifier676);
				}

				if (identifier677 != 0)
				{
					writer.WriteTag(14, WireType.Varint);
					writer.WriteUInt32(identifier677);
				}

				if (identifier678 != 0)
				{
					writer.WriteTag(15, WireType.Varint);
					writer.WriteUInt32(identifier678);
				}

				if (identifier679 != 0)
				{
					writer.WriteTag(16, WireType.Varint);
					writer.WriteUInt32(identifier679);
				}

				if (identifier680 != 0)
				{
					writer.WriteTag(17, WireType.Varint);
					writer.WriteUInt32(identifier680);
				}

				if (identifier681 != 0)
				{
					writer.WriteTag(18, WireType.Varint);
					writer.WriteUInt32(identifier681);
				}
			}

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
							identifier668 = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(1, "ClusterAccessKey");
						}
						break;

					case 2:
						if (type == WireType.Varint)
						{
							identifier669 = reader.ReadBool();
						}
						else
						{
							throw new InvalidPacketException(2, "IsDevelopmentServer");
						}
						break;

					case 3:
						if (type == WireType.Varint)
						{
							if (identifier670 == null)
							{
								identifier670 = new List<int>();
							}
							identifier670.Add(reader.ReadInt32());
						}
						else
						{
							throw new InvalidPacketException(3, "Ports");
						}
						break;

					case 4:
						if (type == WireType.LengthDelimited)
						{
							identifier671 = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(4, "MachineName");
						}
						break;

					case 5:
						if (type == WireType.LengthDelimited)
						{
							identifier672 = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(5, "Version");
						}
						break;

					case 10:
						if (type == WireType.LengthDelimited)
						{
							identifier673 = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(10, "MachineId");
						}
						break;

					case 11:
						if (type == WireType.LengthDelimited)
						{
							identifier674 = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(11, "os");
						}
						break;

					case 12:
						if (type == WireType.LengthDelimited)
						{
							identifier675 = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(12, "cpu");
						}
						break;

					case 13:
						if (type == WireType.Varint)
						{
							identifier676 = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(13, "cpuCores");
						}
						break;

					case 14:
						if (type == WireType.Varint)
						{
							identifier677 = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(14, "cpuLogicalCores");
						}
						break;

					case 15:
						if (type == WireType.Varint)
						{
							identifier678 = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(15, "cpuAddressWidth");
						}
						break;

					case 16:
						if (type == WireType.Varint)
						{
							identifier679 = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(16, "cpuMaxClockSpeed");
						}
						break;

					case 17:
						if (type == WireType.Varint)
						{
							identifier680 = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(17, "ramMegabytes");
						}
						break;

					case 18:
						if (type == WireType.Varint)
						{
							identifier681 = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(18, "ramSpeed");
						}
						break;

					default:
						reader.Skip(tag, type);
						break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
				{
					return cachedSize;
				}
				else
				{
					int size = 0;
					if (identifier668 != null)
					{
						size += MessageSize.GetTagSize(1)
							+ MessageSize.GetStringSize(identifier668);
					}
					if (identifier669 == true)
					{
						size += MessageSize.GetTagSize(2)
							+ MessageSize.GetBoolSize(identifier669);
					}
					if (identifier670 != null && identifier670.Count > 0)
					{
						foreach (var item in identifier670)
						{
							size += MessageSize.GetTagSize(3)
								+ MessageSize.GetInt32Size(item);
						}
					}
					if (identifier671 != null)
					{
						size += MessageSize.GetTagSize(4)
							+ MessageSize.GetStringSize(identifier671);
					}
					if (identifier672 != null)
					{
						size += MessageSize.GetTagSize(5)
							+ MessageSize.GetStringSize(identifier672);
					}
					if (identifier673 != null)
					{
						size += MessageSize.GetTagSize(10)
							+ MessageSize.GetStringSize(identifier673);
					}
					if (identifier674 != null)
					{
						size += MessageSize.GetTagSize(11)
							+ MessageSize.GetStringSize(identifier674);
					}
					if (identifier675 != null)
					{
						size += MessageSize.GetTagSize(12)
							+ MessageSize.GetStringSize(identifier675);
					}
					if (identifier676 != 0)
					{
						size += MessageSize.GetTagSize(13)
							+ MessageSize.GetUInt32Size(identifier676);
					}
					if (identifier677 != 0)
					{
						size += MessageSize.GetTagSize(14)
							+ MessageSize.GetUInt32Size(identifier677);
					}
					if (identifier678 != 0)
					{
						size += MessageSize.GetTagSize(15)
							+ MessageSize.GetUInt32Size(identifier678);
					}
					if (identifier679 != 0)
					{
						size += MessageSize.GetTagSize(16)
							+ MessageSize.GetUInt32Size(identifier679);
					}
					if (identifier680 != 0)
					{
						size += MessageSize.GetTagSize(17)
							+ MessageSize.GetUInt32Size(identifier680);
					}
					if (identifier681 != 0)
					{
						size += MessageSize.GetTagSize(18)
							+ MessageSize.GetUInt32Size(identifier681);
					}
					cachedSizeId = sizeCacheId;
					cachedSize = size;
					return size;
				}
			}

			private object cachedSizeId = null;
			private int cachedSize = 0;
		}

		public class identifier682 : IMessage
		{
			public string identifier683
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

			public string identifier684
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

			public uint identifier685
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

			public uint identifier686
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

			public uint identifier687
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

			public bool identifier688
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

			public byte[] identifier689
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

			public List<PlayerIOChannel.ServerEndpoint> identifier690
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
			private List<PlayerIOChannel.ServerEndpoint> validEndpoints = null;

			public string identifier691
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

			public string identifier692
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

			public string identifier693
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

			public string identifier694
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

			public List<string> identifier695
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

			public uint identifier696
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

			public void Serialize
			(
				Writer writer
				, object sizeCacheId
			)
			{
				if (identifier683 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(identifier683);
				}

				if (identifier684 != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(identifier684);
				}

				if (identifier685 != 0)
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteUInt32(identifier685);
				}

				if (identifier686 != 0)
				{
					writer.WriteTag(4, WireType.Varint);
					writer.WriteUInt32(identifier686);
				}

				if (identifier687 != 0)
				{
					writer.WriteTag(5, WireType.Varint);
					writer.WriteUInt32(identifier687);
				}

				if (identifier688 == true)
				{
					writer.WriteTag(6, WireType.Varint);
					writer.WriteBool(identifier688);
				}

				if (identifier689 != null)
				{
					writer.WriteTag(7, WireType.LengthDelimited);
					writer.WriteBytes(identifier689);
				}

				if (identifier690 != null && identifier690.Count > 0)
				{
					foreach (var item in identifier690)
					{
						if (item != null)
						{
							writer.WriteTag(8, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
				if (identifier691 != null)
				{
					writer.WriteTag(9, WireType.LengthDelimited);
					writer.WriteString(identifier691);
				}

				if (identifier692 != null)
				{
					writer.WriteTag(10, WireType.LengthDelimited);
					writer.WriteString(identifier692);
				}

				if (identifier693 != null)
				{
					writer.WriteTag(11, WireType.LengthDelimited);
					writer.WriteString(identifier693);
				}

				if (identifier694 != null)
				{
					writer.WriteTag(12, WireType.LengthDelimited);
					writer.WriteString(identifier694);
				}

				if (identifier695 != null && identifier695.Count > 0)
				{
					foreach (var item in identifier695)
					{
						if (item != null)
						{
							writer.WriteTag(13, WireType.LengthDelimited);
							writer.WriteString(item);
						}
					}
				}
				if (identifier696 != 0)
				{
					writer.WriteTag(14, WireType.Varint);
					writer.WriteUInt32(identifier696);
				}
			}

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
							identifier683 = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(1, "InstanceId");
						}
						break;

					case 2:
						if (type == WireType.LengthDelimited)
						{
							identifier684 = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(2, "JoinedClusterName");
						}
						break;

					case 3:
						if (type == WireType.Varint)
						{
							identifier685 = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(3, "MaxPlayersPerRoom");
						}
						break;

					case 4:
						if (type == WireType.Varint)
						{
							identifier686 = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(4, "MaxCPUWatchTime");
						}
						break;

					case 5:
						if (type == WireType.Varint)
						{
							identifier687 = reader.ReadUInt32();
						}
						else
						{
							throw new InvalidPacketException(5, "MaxRoomMB");
						}
						break;

					case 6:
						if (type == WireType.Varint)
						{
							identifier688 = reader.ReadBool();
						}
						else
						{
							throw new InvalidPacketException(6, "CodescanGameCode");
						}
						break;

					case 7:
						if (type == WireType.LengthDelimited)
						{
							identifier689 = reader.ReadBytes();
						}
						else
						{
							throw new InvalidPacketException(7, "EncryptionKey");
						}
						break;

					case 8:
						if (type == WireType.LengthDelimited)
						{
							if (identifier690 == null)
							{
								identifier690 =
									new List<PlayerIOChannel.ServerEndpoint>();
							}
							identifier690.Add(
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
							identifier691 = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(9, "DevelopmentServerRequiredVersion");
						}
						break;

					case 10:
						if (type == WireType.LengthDelimited)
						{
							identifier692 = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(10, "DevelopmentServerLatestVersion");
						}
						break;

					case 11:
						if (type == WireType.LengthDelimited)
						{
							identifier693 = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(11, "DevelopmentServerDownloadUrl");
						}
						break;

					case 12:
						if (type == WireType.LengthDelimited)
						{
							identifier694 = reader.ReadString();
						}
						else
						{
							throw new InvalidPacketException(12, "DevelopmentServerReleaseNotes");
						}
						break;

					case 13:
						if (type == WireType.LengthDelimited)
						{
							if (identifier695 == null)
							{
								identifier695 = new List<string>();
							}
							identifier695.Add(reader.ReadString());
						}
						else
						{
							throw new InvalidPacketException(13, "APIEndpoints");
						}
						break;

					case 14:
						if (type == WireType.Varint)
						{
							identifier696 = reader.ReadUInt32();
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

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
				{
					return cachedSize;
				}
				else
				{
					int size = 0;
					if (identifier683 != null)
					{
						size += MessageSize.GetTagSize(1)
							+ MessageSize.GetStringSize(identifier683);
					}
					if (identifier684 != null)
					{
						size += MessageSize.GetTagSize(2)
							+ MessageSize.GetStringSize(identifier684);
					}
					if (identifier685 != 0)
					{
						size += MessageSize.GetTagSize(3)
							+ MessageSize.GetUInt32Size(identifier685);
					}
					if (identifier686 != 0)
					{
						size += MessageSize.GetTagSize(4)
							+ MessageSize.GetUInt32Size(identifier686);
					}
					if (identifier687 != 0)
					{
						size += MessageSize.GetTagSize(5)
							+ MessageSize.GetUInt32Size(identifier687);
					}
					if (identifier688 == true)
					{
						size += MessageSize.GetTagSize(6)
							+ MessageSize.GetBoolSize(identifier688);
					}
					if (identifier689 != null)
					{
						size += MessageSize.GetTagSize(7)
							+ MessageSize.GetBytesSize(identifier689);
					}
					if (identifier690 != null && identifier690.Count > 0)
					{
						foreach (var item in identifier690)
						{
							if (item != null)
							{
								size += MessageSize.GetTagSize(8)
									+ MessageSize.GetMessageSize(item, sizeCacheId);
							}
						}
					}
					if (identifier691 != null)
					{
						size += MessageSize.GetTagSize(9)
							+ MessageSize.GetStringSize(identifier691);
					}
					if (identifier692 != null)
					{
						size += MessageSize.GetTagSize(10)
							+ MessageSize.GetStringSize(identifier692);
					}
					if (identifier693 != null)
					{
						size += MessageSize.GetTagSize(11)
							+ MessageSize.GetStringSize(identifier693);
					}
					if (identifier694 != null)
					{
						size += MessageSize.GetTagSize(12)
							+ MessageSize.GetStringSize(identifier694);
					}
					if (identifier695 != null && identifier695.Count > 0)
					{
						foreach (var item in identifier695)
						{
							if (item != null)
							{
								size += MessageSize.GetTagSize(13)
									+ MessageSize.GetStringSize(item);
							}
						}
					}
					if (identifier696 != 0)
					{
						size += MessageSize.GetTagSize(14)
							+ MessageSize.GetUInt32Size(identifier696);
					}
					cachedSizeId = sizeCacheId;
					cachedSize = size;
					return size;
				}
			}

			private object cachedSizeId = null;
			private int cachedSize = 0;
		}

		public abstract class identifier697<T>
		{
			public PlayerIOChannel Channel;
			private Callback<T> onSuccess;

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

			public abstract T Convert(identifier682 output);
			public T Call()
			{
				var output =
					Channel.Call<
						identifier667,
						identifier682,
						PlayerIOError>
					(
						504,
						new identifier667()
						{
							identifier668 = ClusterAccessKey,
							identifier669 = IsDevelopmentServer,
							identifier670 = Ports,
							identifier671 = MachineName,
							identifier672 = Version,
							identifier673 = MachineId,
							identifier674 = os,
							identifier675 = cpu,
							identifier676 = cpuCores,
							identifier677 = cpuLogicalCores,
							identifier678 = cpuAddressWidth,
							identifier679 = cpuMaxClockSpeed,
							identifier680 = ramMegabytes,
							identifier681 = ramSpeed,
						 }
					);
				return Convert(output);
			}
			private bool inUse = false;
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse)
				{
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<
						identifier667,
						identifier682,
						PlayerIOError>
					(
						504,
						new identifier667()
						{
							identifier668 = ClusterAccessKey,
							identifier669 = IsDevelopmentServer,
							identifier670 = Ports,
							identifier671 = MachineName,
							identifier672 = Version,
							identifier673 = MachineId,
							identifier674 = os,
							identifier675 = cpu,
							identifier676 = cpuCores,
							identifier677 = cpuLogicalCores,
							identifier678 = cpuAddressWidth,
							identifier679 = cpuMaxClockSpeed,
							identifier680 = ramMegabytes,
							identifier681 = ramSpeed,
						 },
						success,
						onError
					);
				}
				else
				{
					throw new Exception("Caller already in use");
				}
			}

			private void success(identifier682 output)
			{
				T result = Convert(output);
				if (onSuccess != null)
				{
					onSuccess(result);
				}
			}
		}

		public partial class identifier698 : IMessage
		{
			public string identifier699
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

			public string identifier700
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
