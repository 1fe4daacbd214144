/*
 * Base component for managers that talk to one server room through a ConnectionManager created on
 * first use. DoConnect wires that manager's events to private handlers, which forward to virtual
 * hooks. It then asks CanConnect, connects with the subclass's room type and starts a 30-second
 * timeout coroutine. Success or failure stops the timer. If the timer expires first, the manager
 * disconnects and reports the failure through OnConnectFailed. The object survives scene loads.
 */
using UnityEngine;
using PlayerIOClient;
using System.Collections;
using System.Collections.Generic;

public abstract class BaseManager : MonoBehaviour
{
  protected ConnectionManager connectionManager;

  protected abstract SharedGameData.RoomType GetRoomType();

  void Start()
  {
    DontDestroyOnLoad(this);
  }

  protected virtual void OnMessage(object sender, Message message)
  {
    GeneratedPlugin.DebugLogWarning("Unhandled Message: " + message.Type + ", did you forget to override OnMessage in a child class?");
  }

  protected virtual void OnDisconnected(object sender, string error)
  {
  }

  protected virtual bool CanConnect()
  {
    return true;
  }

  protected virtual void OnConnectSuccess()
  {
  }

  protected virtual void OnConnectFailed(string error)
  {
  }

  protected bool IsActive()
  {
    if (connectionManager == null)
    {
      return false;
    }
    return connectionManager.IsActive();
  }

  protected bool IsConnected()
  {
    if (connectionManager == null)
    {
      return false;
    }
    return connectionManager.IsConnected();
  }

  protected void DoConnect(string roomId = null, Dictionary<string, string> roomData = null, Dictionary<string, string> joinData = null)
  {
    // Created and subscribed only once, so later DoConnect calls reuse the same manager and add no
    // duplicate handlers.
    if (connectionManager == null)
    {
      connectionManager = new ConnectionManager();
      connectionManager.OnMessage += GotMessage;
      connectionManager.OnDisconnected += Disconnected;
      connectionManager.ConnectSuccess += ConnectSuccess;
      connectionManager.ConnectFailed += ConnectFailed;
    }

    if (CanConnect())
    {
      connectionManager.Connect(roomId, GetRoomType(), roomData, joinData);

      // Started by name so that the StopCoroutine calls using the same string can cancel it.
      StartCoroutine("TimeoutTimer");
    }
    else
    {
      GeneratedPlugin.DebugLog("Permission Denied.");
    }
  }

  private void ConnectSuccess()
  {
    OnConnectSuccess();
    StopCoroutine("TimeoutTimer");
  }

  private void ConnectFailed(string error)
  {
    OnConnectFailed(error);
    StopCoroutine("TimeoutTimer");
  }

  private void ConnectSoftFailed()
  {
    StopCoroutine("TimeoutTimer");
    StartCoroutine("TimeoutTimer");
  }

  protected void DoDisconnect()
  {
    if (connectionManager == null)
    {
      return;
    }
    connectionManager.Disconnect();
  }

  /// <summary>
  /// Runs for 30 seconds unless stopped. A timeout is reported straight to OnConnectFailed, not
  /// through the ConnectionManager's ConnectFailed event.
  /// </summary>
  private IEnumerator TimeoutTimer()
  {
    yield return new WaitForSeconds(30f);

    if (connectionManager != null)
    {
      connectionManager.Disconnect();
    }

    GeneratedPlugin.DebugLogWarning("Connection TimeoutTimer expired...");

    OnConnectFailed("Connection timed out passed Game.PLAYERIO_CONNECTION_TIMEOUT_TIME.");
  }

  /// <summary>
  /// DoConnect must have run first, since connectionManager is null until then.
  /// </summary>
  protected void SendMessage(string message, params object[] parameters)
  {
    connectionManager.SendMessage(message, parameters);
  }

  private void GotMessage(object sender, Message message)
  {
    OnMessage(sender, message);
  }

  private void Disconnected(object sender, string message)
  {
    OnDisconnected(sender, message);
  }
}
