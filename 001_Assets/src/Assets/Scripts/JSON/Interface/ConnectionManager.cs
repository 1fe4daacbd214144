/*
 * Manages a single room connection: it joins or creates the room through the logged-in client and
 * republishes join results, messages and disconnects as events. Connect resets the attempt counter
 * and calls DoConnect. DoConnect retries failed joins until the configured retry count is reached,
 * raising ConnectSoftFailed before each retry and ConnectFailed after the last attempt. Each
 * attempt gets a fresh identity object, so callbacks from superseded attempts, or ones arriving
 * after Disconnect, recognise themselves and drop out. isActive marks that a connection is wanted
 * or open, while connection holds the live link once joined.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;
using PlayerIOClient;

public class ConnectionManager {
  public delegate bool CanConnect();
  public CanConnect CanConnectHandler;

  public event Action ConnectSuccess;
  public event Action<string> ConnectFailed;
  public event Action ConnectSoftFailed;

  public event Action<object, Message> OnMessage;
  public event Action<object, string> OnDisconnected;

  bool isActive = false;

  /// <summary>
  /// Identity of the attempt in flight. It is null when nothing is pending or after Disconnect, so
  /// any late callback compares unequal and is ignored.
  /// </summary>
  object connectionIdentity;

  public bool IsActive() {
    return isActive;
  }

  public bool IsConnected() {
    if (connection == null) {
      return false;
    }
    return connection.Connected;
  }

  public Connection connection {
    get;
    private set;
  }

  /// <summary>
  /// Clearing the identity first makes a join callback that is still pending drop its connection
  /// instead of taking it over.
  /// </summary>
  public void Disconnect() {
    connectionIdentity = null;

    if (isActive && connection != null) {
      connection.Disconnect();
      connection = null;
    }

    isActive = false;
  }

  public void SendMessage(string message, params object[] parameters) {
    if (isActive && connection != null) {
      GeneratedPlugin.DebugLog("Sent message " + message);
      connection.Send(message, parameters);
    }
    else {
      GeneratedPlugin.DebugLogError("Failed to send message " + message + ", status: isActive = " + isActive + ", connection = " + connection);
    }
  }

  /// <summary>
  /// Counts attempts since the last Connect; DoConnect increments it before each try.
  /// </summary>
  int networkAttempts = 0;

  public void Connect(string roomId, SharedGameData.RoomType roomType, Dictionary<string, string> roomData, Dictionary<string, string> joinData) {
    isActive = true;
    networkAttempts = 0;
    DoConnect(roomId, roomType, roomData, joinData);
  }

  void DoConnect(string roomId, SharedGameData.RoomType roomType, Dictionary<string, string> roomData, Dictionary<string, string> joinData) {
    networkAttempts++;

    // Appends a fixed suffix to the enum name, so a room type named Game would be requested as
    // Game14.
    string roomTypeWithVersion = roomType.ToString() + "14";
    GeneratedPlugin.DebugLog("Connecting to server of type \"" + roomTypeWithVersion + "\"...");

    // Without a logged-in client the attempt fails at once, with no retry.
    if (BaseGame.MyClient == null) {
      GeneratedPlugin.DebugLogError("Game.MyClient is null... did you forget to login before connecting to this server?");
      isActive = false;
      if (ConnectFailed != null) {
        ConnectFailed("Game.MyClient is null... did you forget to login before connecting to this server?");
      }
      return;
    }

    object currentConnectionIdentity = new object();
    connectionIdentity = currentConnectionIdentity;

    BaseGame.MyClient.Multiplayer.CreateJoinRoom(roomId, roomTypeWithVersion, false, roomData, joinData,
      (Connection _connection) => {
        // We've moved on, disconnect old connection and return
        if (connectionIdentity != currentConnectionIdentity) {
          _connection.Disconnect();
          return;
        }
        connectionIdentity = null;

        isActive = true;
        connection = _connection;
        connection.OnMessage += GotMessage;
        connection.OnDisconnect += Disconnected;
        if (ConnectSuccess != null) {
          ConnectSuccess();
        }
      },
      (PlayerIOError error) => {
        // We've moved on, just return, because we already knew this was an old connection
        if (connectionIdentity != currentConnectionIdentity) {
          return;
        }
        connectionIdentity = null;

        // With NetworkRetryAttempts set to 3, attempts 1 and 2 fail soft and retry, while attempt
        // 3 fails hard with ConnectFailed.
        if (networkAttempts < BaseGame.NetworkRetryAttempts) {
          if (ConnectSoftFailed != null) {
            ConnectSoftFailed();
          }
          GeneratedPlugin.DebugLog("Failed to connect to server \"" + roomTypeWithVersion + "\" on attempt #" + networkAttempts + ", retrying...");

          DoConnect(roomId, roomType, roomData, joinData);
        }
        else {
          GeneratedPlugin.DebugLog("Failed to connect to server \"" + roomTypeWithVersion + "\" after " + networkAttempts + " attempts, error: " + error);

          isActive = false;
          if (ConnectFailed != null) {
            ConnectFailed("Failed to connect to \"" + roomTypeWithVersion + "\" server with error: " + error);
          }
        }
      }
    );
  }

  private void GotMessage(object sender, Message message) {
    if (OnMessage != null) {
      OnMessage(sender, message);
    }
  }

  void Disconnected(object sender, string message) {
    // Only a disconnect from the current connection resets state. The event is forwarded to
    // listeners in either case.
    if (sender == connection) {
      connectionIdentity = null;
      connection = null;
      isActive = false;
    }
    if (OnDisconnected != null) {
      OnDisconnected(sender, message);
    }
  }
}
