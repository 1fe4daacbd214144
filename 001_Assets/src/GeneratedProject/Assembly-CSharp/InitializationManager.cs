/*
 * Runs a brief connection to the initialization room: static Connect and Disconnect drive the
 * shared singleton, and server messages raise static events. A flag set by Connect and cleared by
 * Disconnect or a failed connect decides whether a later disconnect counts as failure.
 */
using System.Collections.Generic;
using PlayerIOClient;
using System;
using SharedGameData;

public class InitializationManager : BaseManager
{
	/// <summary>
	/// True only between Connect and a planned end, so the disconnect the manager causes itself
	/// stays silent.
	/// </summary>
	private bool listeningForDisconnect = false;

	public static InitializationManager instance
	{
		get
		{
			return SelfInstantiatingSingleton<InitializationManager>.instance;
		}
	}

	public static event Action InitializationSuccess;
	public static event Action<string> InitializationFailed;
	public static event Action<Message> CustomMessage;

	public static void Connect(Dictionary<string, string> joinData = null)
	{
		if (instance != null)
		{
			instance.listeningForDisconnect = true;
			instance.DoConnect(null, null, joinData);
		}
	}

	public static void Disconnect()
	{
		if (instance != null)
		{
			instance.listeningForDisconnect = false;
			instance.DoDisconnect();
		}
	}

	protected override RoomType GetRoomType()
	{
		return RoomType.Initialization;
	}

	protected override void OnConnectFailed(string error)
	{
		GeneratedPlugin.DebugLog("Failed to connect to initialization server, error: " + error);
		listeningForDisconnect = false;
		if (InitializationFailed != null)
			InitializationFailed("Failed to connect to initialization server with error: " + error);
	}
	
	protected override void OnDisconnected(object sender, string error)
	{
		if (listeningForDisconnect)
		{
			GeneratedPlugin.DebugLogError("Unexpected disconnect from initialization server with error: " + error);
			if (InitializationFailed != null)
				InitializationFailed("Unexpectedly disconnected from initialization server.");
		}
	}

	protected override void OnMessage(object sender, Message message)
	{
		GeneratedPlugin.DebugLog("InitializationManager got message: " + message.Type);
		switch (message.Type)
		{
		case "Initialized":
			if (InitializationSuccess != null)
				InitializationSuccess();
			// Disconnect clears the flag first, so this closing disconnect does not raise
			// InitializationFailed.
			Disconnect();
			break;
		case "Error":
			if(InitializationFailed != null)
				InitializationFailed(message.GetString(0));
			Disconnect();
			break;
		case "SyncTime":
			// The first long is read in DateTime binary form, which also carries its kind.
			SyncTime.UtcNow = DateTime.FromBinary(message.GetLong(0));
			break;
		default:
			// Other message types pass unchanged to subscribers; with none they are dropped.
			if(CustomMessage != null)
				CustomMessage(message);
			break;
		}
	}
}
