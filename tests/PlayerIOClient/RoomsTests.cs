using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using PlayerIOClient;
using PlayerIOServer.Rooms;
using Xunit;
using static Loop;

namespace PlayerIOClientTests
{
	public class RoomsTests : IDisposable
	{
		private class EchoRoom : Room
		{
			public override void GotMessage(RoomPlayer player, Message message)
			{
				player.Send(message);
			}
		}

		private readonly RoomServer server = new RoomServer();
		private readonly List<Message> received = new List<Message>();
		private string failure, disconnect;

		public RoomsTests()
		{
			server.RoomTypes["Echo"] = () => new EchoRoom();
			server.Start(0);
		}

		public void Dispose()
		{
			server.Stop();
		}

		private Connection Join(string joinKey)
		{
			Connection joined = null;
			new Connection("127.0.0.1", server.Port, joinKey, c =>
			{
				joined = c;
				c.OnMessage += (sender, m) => received.Add(m);
				c.OnDisconnect += (sender, reason) => disconnect = reason;
			}, error => failure = error.Message);
			Pump(() => joined != null || failure != null);
			return joined;
		}

		[Fact]
		public void InitializationSendsSyncTimeThenInitialized()
		{
			Join(server.CreateJoinKey(null, "Initialization14", null, null, "user1"));
			Pump(() => received.Count == 2);
			Assert.Equal("SyncTime", received[0].Type);
			Assert.InRange(DateTime.FromBinary(received[0].GetLong(0)), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow);
			Assert.Equal("Initialized", received[1].Type);
		}

		[Fact]
		public void EveryDataTypeCrossesIntactAndServerLossDisconnects()
		{
			Connection connection = Join(server.CreateJoinKey(null, "Echo", null, null, "user1"));
			DateTime time = new DateTime(2014, 3, 1, 12, 30, 0, DateTimeKind.Utc);
			object[] values = { "snow", -5, 7u, 1L << 40, true, 1.5f, 2.25, new byte[] { 1, 2, 255 }, time,
				new object[] { "a", 1 }, new Dictionary<string, object> { { "k", 3.5 } } };
			connection.Send("Echo", values);
			Pump(() => received.Count == 1);
			Message echo = received[0];
			Assert.Equal("Echo", echo.Type);
			Assert.Equal((uint)values.Length, echo.Count);
			for (uint i = 0; i < echo.Count; i++)
			{
				Assert.Equal(values[i], echo[i]);
			}

			server.Stop();
			Pump(() => disconnect != null);
			Assert.False(connection.Connected);
		}

		[Fact]
		public void UnknownJoinKeyFailsTheJoin()
		{
			Assert.Null(server.CreateJoinKey(null, "Nowhere14", null, null, "user1"));
			Assert.Null(Join("not-a-key"));
			Assert.Equal("Unknown join key", failure);
		}
	}
}
