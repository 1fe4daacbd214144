using System;
using PlayerIOClient;
using SharedGameData;
using UnityEngine;

// One private chat room: its messages ("Chat" from the server: sender, sender id, message, time) and sending to it.
public class PrivateChatInstance : MonoBehaviour
{
	public ChatData privateChatData = new ChatData();

	private Connection connection;

	public void Activate(Connection connection)
	{
		this.connection = connection;
		connection.OnMessage += OnMessage;
		connection.OnDisconnect += OnDisconnect;
		BaseGame.RegisterPrivateChatInstance(this);
	}

	public void SendChatMessage(string message)
	{
		if (connection != null)
			connection.Send("Chat", message);
	}

	private void OnMessage(object sender, Message message)
	{
		if (message.Type == "Chat")
			privateChatData.AddMessage(message.GetString(0), message.GetString(1), message.GetString(2), DateTime.FromBinary(message.GetLong(3)));
	}

	private void OnDisconnect(object sender, string error)
	{
		GeneratedPlugin.DebugLog("Private chat disconnected: " + error);
		connection = null;
		BaseGame.UnregisterPrivateChatInstance(this);
		Destroy(gameObject);
	}
}
