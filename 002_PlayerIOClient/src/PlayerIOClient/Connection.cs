using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using PlayerIOClient.Internal;
using UnityEngine;

namespace PlayerIOClient
{
	/// <summary>
	/// Delegate for the end of a connection
	/// </summary>
	public delegate void DisconnectEventHandler(object sender, string reason);

	/// <summary>
	/// A connection to a multiplayer room. It joins the room over TCP with a join key: it sends the protocol byte
	/// (BinaryProtocol.Binary) and a "Join"(joinKey) message, and the room server answers "Joined" or
	/// "JoinFailed"(reason). Messages then go both ways in the format of BinarySerializer. The join result, received
	/// messages and the disconnect are queued and handed to the game on its frame loop, by a script that lives on a
	/// hidden object from the first connection on.
	/// </summary>
	public class Connection
	{
		private class Dispatcher : MonoBehaviour
		{
			private void Update()
			{
				DispatchPending();
			}
		}

		private static readonly ConcurrentQueue<Action> pending = new ConcurrentQueue<Action>();
		private static Dispatcher dispatcher;

		public event MessageReceivedEventHandler OnMessage;
		public event DisconnectEventHandler OnDisconnect;

		public bool Connected { get; private set; }

		private readonly TcpClient socket = new TcpClient();
		private BinaryWriter writer;

		internal Connection(string host, int port, string joinKey, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
		{
			if (dispatcher == null)
			{
				GameObject go = new GameObject("PlayerIOConnections") { hideFlags = HideFlags.HideAndDontSave };
				UnityEngine.Object.DontDestroyOnLoad(go);
				dispatcher = go.AddComponent<Dispatcher>();
			}
			new Thread(() => Run(host, port, joinKey, successCallback, errorCallback)) { IsBackground = true }.Start();
		}

		/// <summary>
		/// Hands the join results, messages and disconnects that arrived since the last call to their handlers
		/// </summary>
		internal static void DispatchPending()
		{
			Action action;
			while (pending.TryDequeue(out action))
			{
				action();
			}
		}

		public void Send(string type, params object[] parameters)
		{
			Send(Message.Create(type, parameters));
		}

		public void Send(Message message)
		{
			if (!Connected)
			{
				return;
			}
			lock (writer)
			{
				try
				{
					BinarySerializer.Write(writer, message);
				}
				catch (IOException)
				{
					// the reader sees the lost connection and reports it
				}
			}
		}

		public void Disconnect()
		{
			Connected = false;
			socket.Close();
		}

		private void Run(string host, int port, string joinKey, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
		{
			BinaryReader reader;
			try
			{
				socket.Connect(host, port);
				NetworkStream stream = socket.GetStream();
				reader = new BinaryReader(stream);
				writer = new BinaryWriter(stream);
				writer.Write((byte)BinaryProtocol.Binary);
				BinarySerializer.Write(writer, Message.Create("Join", joinKey));
				Message result = BinarySerializer.Read(reader, Message.Create);
				if (result.Type != "Joined")
				{
					socket.Close();
					pending.Enqueue(() => errorCallback(new PlayerIOError(ErrorCode.GeneralError, result.GetString(0))));
					return;
				}
			}
			catch (Exception e)
			{
				socket.Close();
				pending.Enqueue(() => errorCallback(new PlayerIOError(ErrorCode.GeneralError, e.Message)));
				return;
			}
			Connected = true;
			pending.Enqueue(() => successCallback(this));
			string reason;
			try
			{
				while (true)
				{
					Message message = BinarySerializer.Read(reader, Message.Create);
					pending.Enqueue(() => { if (OnMessage != null) OnMessage(this, message); });
				}
			}
			catch (Exception e)
			{
				reason = Connected ? "Connection lost: " + e.Message : "Disconnected";
			}
			Connected = false;
			socket.Close();
			pending.Enqueue(() => { if (OnDisconnect != null) OnDisconnect(this, reason); });
		}
	}
}
