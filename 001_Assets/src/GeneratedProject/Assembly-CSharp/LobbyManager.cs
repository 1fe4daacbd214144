using System;
using System.Collections.Generic;
using PlayerIOClient;
using SharedGameData;

// The lobby server: each Send is one request message, answered by one reply in the order sent.
// An "Error" reply, a failed connection or a disconnect fails the request.
public class LobbyManager : BaseManager
{
	private class Request
	{
		public Action<Message> successCallback;
		public Action failureCallback;
		public string type;
		public object[] args;
		public bool sent;
	}

	private List<Request> requests = new List<Request>();
	private Client connectedClient;
	private Connection lobbyConnection;

	public static LobbyManager instance
	{
		get
		{
			return SelfInstantiatingSingleton<LobbyManager>.instance;
		}
	}

	public static void Send(Action<Message> successCallback, Action failureCallback, string type, params object[] args)
	{
		if (instance == null) return;
		Request request = new Request();
		request.successCallback = successCallback;
		request.failureCallback = failureCallback;
		request.type = type;
		request.args = args;
		instance.requests.Add(request);
		instance.SendOrConnect();
	}

	protected override RoomType GetRoomType()
	{
		return RoomType.Lobby;
	}

	private void SendOrConnect()
	{
		if (connectedClient != BaseGame.MyClient)
		{
			lobbyConnection = null;
			DoDisconnect();
			connectedClient = null;
			List<Request> stale = requests.FindAll(r => r.sent);
			requests.RemoveAll(r => r.sent);
			foreach (Request request in stale)
			{
				if (request.failureCallback != null) request.failureCallback();
			}
		}
		if (IsConnected())
		{
			foreach (Request request in requests)
			{
				if (!request.sent)
				{
					request.sent = true;
					SendMessage(request.type, request.args);
				}
			}
		}
		else if (!IsActive())
		{
			connectedClient = BaseGame.MyClient;
			DoConnect();
		}
	}

	protected override void OnConnectSuccess()
	{
		lobbyConnection = connectionManager.connection;
		SendOrConnect();
	}

	protected override void OnConnectFailed(string error)
	{
		FailAll("Failed to connect to lobby server: " + error);
	}

	protected override void OnDisconnected(object sender, string error)
	{
		if (sender != lobbyConnection) return;
		lobbyConnection = null;
		FailAll("Disconnected from lobby server: " + error);
	}

	protected override void OnMessage(object sender, Message message)
	{
		if (message.Type == "groupdisallowedjoin")
		{
			GeneratedPlugin.DebugLogError("Got groupdisallowedjoin in lobby server. (Not allowed to join server.)");
			lobbyConnection = null;
			DoDisconnect();
			FailAll("Not allowed to join lobby server.");
			return;
		}
		if (requests.Count == 0 || !requests[0].sent)
		{
			GeneratedPlugin.DebugLogWarning("Lobby reply without a request: " + message.Type);
			return;
		}
		Request request = requests[0];
		requests.RemoveAt(0);
		if (message.Type == "Error")
		{
			GeneratedPlugin.DebugLogError("Lobby server refused " + request.type + ": " + message.GetString(0));
			if (request.failureCallback != null) request.failureCallback();
		}
		else if (request.successCallback != null)
		{
			request.successCallback(message);
		}
	}

	private void FailAll(string error)
	{
		GeneratedPlugin.DebugLogError(error);
		List<Request> failed = requests;
		requests = new List<Request>();
		foreach (Request request in failed)
		{
			if (request.failureCallback != null) request.failureCallback();
		}
	}
}
