using System.Collections.Generic;
using PlayerIOClient.Internal.MPB;

namespace PlayerIOClient.Internal
{
	// Messages, and halves of messages, whose code is missing under every name: the web-API methods around them
	// (228-270, 283-310, 424-503) are absent from the sources, so only the half that lies beside them survives.
	public abstract partial class PlayerIOChannel
	{
		/// <summary>AchievementsRefresh arguments (method 271).</summary>
		public class AchievementsRefreshArgs : IMessage
		{
			public string LastVersion { get; set; }

			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (LastVersion != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(LastVersion); }
			}

			public void Deserialize(Reader reader)
			{
				int field;
				WireType type;
				while (reader.ReadHeader(out field, out type))
					if (field == 1 && type == WireType.LengthDelimited) LastVersion = reader.ReadString();
					else reader.Skip(field, type);
			}

			public int CalculateSize(object sizeCacheId)
			{
				return LastVersion == null ? 0 : MessageSize.GetTagSize(1) + MessageSize.GetStringSize(LastVersion);
			}
		}

		/// <summary>AchievementsRefresh output (method 271); its caller reads no field of it.</summary>
		public class AchievementsRefreshOutput : EmptyMessage { }

		/// <summary>PlayerInsightTrackEvents arguments (method 311).</summary>
		public class PlayerInsightTrackEventsInput : IMessage
		{
			public List<PlayerInsightEvent> Events { get; set; }

			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (Events != null)
					foreach (PlayerInsightEvent e in Events) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteMessage(e, sizeCacheId); }
			}

			public void Deserialize(Reader reader)
			{
				int field;
				WireType type;
				while (reader.ReadHeader(out field, out type))
					if (field == 1 && type == WireType.LengthDelimited) (Events = Events ?? new List<PlayerInsightEvent>()).Add(reader.ReadMessage(new PlayerInsightEvent()));
					else reader.Skip(field, type);
			}

			public int CalculateSize(object sizeCacheId)
			{
				int size = 0;
				if (Events != null)
					foreach (PlayerInsightEvent e in Events) size += MessageSize.GetTagSize(1) + MessageSize.GetMessageSize(e, sizeCacheId);
				return size;
			}
		}

		/// <summary>One PlayerInsight event; nothing in the sources sets a field of it.</summary>
		public class PlayerInsightEvent : EmptyMessage { }

		/// <summary>A message without fields: writes nothing and skips whatever it reads.</summary>
		public class EmptyMessage : IMessage
		{
			public void Serialize(Writer writer, object sizeCacheId) { }

			public void Deserialize(Reader reader)
			{
				int field;
				WireType type;
				while (reader.ReadHeader(out field, out type))
					reader.Skip(field, type);
			}

			public int CalculateSize(object sizeCacheId) { return 0; }
		}

		public partial class PlayerInsightTrackEventsOutput
		{
			public void Serialize(Writer writer, object sizeCacheId) { }

			public void Deserialize(Reader reader)
			{
				int field;
				WireType type;
				while (reader.ReadHeader(out field, out type))
					reader.Skip(field, type);
			}
		}

		public partial class identifier528
		{
			public void Deserialize(Reader reader)
			{
				int field;
				WireType type;
				while (reader.ReadHeader(out field, out type))
					if (field == 1 && type == WireType.LengthDelimited) AchievementId = reader.ReadString();
					else if (field == 2 && type == WireType.Varint) Progress = reader.ReadInt32();
					else reader.Skip(field, type);
			}

			public int CalculateSize(object sizeCacheId)
			{
				int size = 0;
				if (AchievementId != null) size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(AchievementId);
				if (Progress != 0) size += MessageSize.GetTagSize(2) + MessageSize.GetInt32Size(Progress);
				return size;
			}
		}

		public partial class GetEndpointsInfo
		{
			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (LastVersion != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(LastVersion); }
				if (Endpoints != null)
					foreach (KeyValuePair e in Endpoints) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteMessage(e, sizeCacheId); }
				if (IdentifierType != null)
					foreach (string s in IdentifierType) { writer.WriteTag(3, WireType.LengthDelimited); writer.WriteString(s); }
			}

			public void Deserialize(Reader reader)
			{
				int field;
				WireType type;
				while (reader.ReadHeader(out field, out type))
					if (field == 1 && type == WireType.LengthDelimited) LastVersion = reader.ReadString();
					else if (field == 2 && type == WireType.LengthDelimited) (Endpoints = Endpoints ?? new List<KeyValuePair>()).Add(reader.ReadMessage(new KeyValuePair()));
					else if (field == 3 && type == WireType.LengthDelimited) (IdentifierType = IdentifierType ?? new List<string>()).Add(reader.ReadString());
					else reader.Skip(field, type);
			}

			public int CalculateSize(object sizeCacheId)
			{
				int size = 0;
				if (LastVersion != null) size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(LastVersion);
				if (Endpoints != null)
					foreach (KeyValuePair e in Endpoints) size += MessageSize.GetTagSize(2) + MessageSize.GetMessageSize(e, sizeCacheId);
				if (IdentifierType != null)
					foreach (string s in IdentifierType) size += MessageSize.GetTagSize(3) + MessageSize.GetStringSize(s);
				return size;
			}
		}

		public partial class PlayerInsightRequest
		{
			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (GameId != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(GameId); }
				if (Forced) { writer.WriteTag(2, WireType.Varint); writer.WriteBool(Forced); }
				if (Sequences != null)
					foreach (int n in Sequences) { writer.WriteTag(3, WireType.Varint); writer.WriteInt32(n); }
				string[] states = States;
				for (int i = 0; i < states.Length; i++)
					if (states[i] != null) { writer.WriteTag(4 + i, WireType.LengthDelimited); writer.WriteString(states[i]); }
				uint[] times = Times;
				for (int i = 0; i < times.Length; i++)
					if (times[i] != 0) { writer.WriteTag(9 + i, WireType.Varint); writer.WriteUInt32(times[i]); }
			}

			public void Deserialize(Reader reader)
			{
				int field;
				WireType type;
				while (reader.ReadHeader(out field, out type))
				{
					switch (field)
					{
						case 1: GameId = reader.ReadString(); break;
						case 2: Forced = reader.ReadBool(); break;
						case 3: (Sequences = Sequences ?? new List<int>()).Add(reader.ReadInt32()); break;
						case 4: StateBrowser = reader.ReadString(); break;
						case 5: StateDesktop = reader.ReadString(); break;
						case 6: StateIos = reader.ReadString(); break;
						case 7: StateAndroid = reader.ReadString(); break;
						case 8: StateMobileWeb = reader.ReadString(); break;
						case 9: TimePlayed = reader.ReadUInt32(); break;
						case 10: PlayDuration = reader.ReadUInt32(); break;
						case 11: SpentDuration = reader.ReadUInt32(); break;
						case 12: LastMinuteUpdated = reader.ReadUInt32(); break;
						case 13: FirstMinutePlayed = reader.ReadUInt32(); break;
						case 14: LastMinutePlayed = reader.ReadUInt32(); break;
						default: reader.Skip(field, type); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				int size = 0;
				if (GameId != null) size += MessageSize.GetTagSize(1) + MessageSize.GetStringSize(GameId);
				if (Forced) size += MessageSize.GetTagSize(2) + 1;
				if (Sequences != null)
					foreach (int n in Sequences) size += MessageSize.GetTagSize(3) + MessageSize.GetInt32Size(n);
				string[] states = States;
				for (int i = 0; i < states.Length; i++)
					if (states[i] != null) size += MessageSize.GetTagSize(4 + i) + MessageSize.GetStringSize(states[i]);
				uint[] times = Times;
				for (int i = 0; i < times.Length; i++)
					if (times[i] != 0) size += MessageSize.GetTagSize(9 + i) + MessageSize.GetUInt32Size(times[i]);
				return size;
			}

			string[] States { get { return new string[] { StateBrowser, StateDesktop, StateIos, StateAndroid, StateMobileWeb }; } }
			uint[] Times { get { return new uint[] { TimePlayed, PlayDuration, SpentDuration, LastMinuteUpdated, FirstMinutePlayed, LastMinutePlayed }; } }
		}
		/// <summary>An achievement (methods 271-280): the fields its serializer reads and writes.</summary>
		public partial class Achievement
		{
			public string Identifier { get; set; }
			public string Title { get; set; }
			public string Description { get; set; }
			public string ImageUrl { get; set; }
			public uint ProgressGoal { get; set; }
			public uint Progress { get; set; }
			long lastUpdated;
		}

		/// <summary>ServerRegister arguments (method 504): the fields its serializer and caller use.</summary>
		public partial class ServerRegisterArgs
		{
			public string ClusterAccessKey { get; set; }
			public bool IsDevelopmentServer { get; set; }
			public List<int> Ports { get; set; }
			public string MachineName { get; set; }
			public string Version { get; set; }
			public string MachineId { get; set; }
			public string os { get; set; }
			public string cpu { get; set; }
			public uint cpuCores { get; set; }
			public uint cpuLogicalCores { get; set; }
			public uint cpuAddressWidth { get; set; }
			public uint cpuMaxClockSpeed { get; set; }
			public uint ramMegabytes { get; set; }
			public uint ramSpeed { get; set; }
		}
	}
}
