/*
 * Sends one registration message and waits for one reply over a PlayerIO room. Send wraps the type
 * and values in a message, and SendMessage joins a "Registration14" room and sends the message
 * once connected. The first reply on that connection closes it and is raised as ReceiveResponse,
 * or as ResponseFailure when its type is "Error". Two fields hold the request in flight:
 * connectionIdentity while the join is pending, and currentConnection once joined. CancelSend
 * clears both, so late callbacks are ignored, and only one request can run at a time.
 */
using UnityEngine;
using System;

public class RegistrationManager : MonoBehaviour {
	public static event Action<PlayerIOClient.Message> ReceiveResponse;
	public static event Action ResponseFailure;

	public static RegistrationManager instance {
		get {
			return SelfInstantiatingSingleton<RegistrationManager>.instance;
		}
	}

	public static bool IsActive {
		// True only while a room join is pending; once the join succeeds connectionIdentity is
		// cleared, so this reports false while the reply is still awaited on currentConnection.
		get { return instance != null && instance.connectionIdentity != null; }
	}

	/// <summary>
	/// A new token object per request; the join callbacks compare their captured token with this
	/// field and return early once CancelSend or a later request has replaced it.
	/// </summary>
	object connectionIdentity = null;
	PlayerIOClient.Connection currentConnection = null;

	public static void Send(PlayerIOClient.Client client, string type, params object[] values) {
		// With no instance, the message is dropped and no event is raised.
		if (instance != null) instance.SendMessage(client, PlayerIOClient.Message.Create(type, values));
	}

	public static void CancelSend() {
		if (instance != null) {
			instance.connectionIdentity = null;
			instance.currentConnection = null;
		}
	}

	void SendMessage(PlayerIOClient.Client client, PlayerIOClient.Message message) {
		// A second request while one is pending or connected is only logged; neither event fires
		// for it.
		if (connectionIdentity != null || currentConnection != null) {
			GeneratedPlugin.DebugLogError("Could not send registration message: message already active.");
			return;
		}

		// The development server override applies only when the debug option is set and the build
		// is not a release build; the port is fixed at 8184.
		if (GlobalDebugOptions.instance != null && GlobalDebugOptions.instance.DEBUG_USE_DEVELOPMENT_SERVER_ON_BUILDS && GeneratedBuildData.instance != null && GeneratedBuildData.instance.type != BuildMode.release) {
			GeneratedPlugin.DebugLog("Connecting to DEV registration server.");
			client.Multiplayer.DevelopmentServer = new PlayerIOClient.ServerEndpoint (GlobalDebugOptions.instance.DEBUG_DEVELOPMENT_SERVER_IP, 8184);
		}

		object currentConnectionIdentity = new object();
		this.connectionIdentity = currentConnectionIdentity;

		string roomTypeWithVersion = "Registration14";
		client.Multiplayer.CreateJoinRoom(null, roomTypeWithVersion, false, null, null, delegate(PlayerIOClient.Connection connection) {
			if (currentConnectionIdentity != connectionIdentity) return;
			connectionIdentity = null;
			currentConnection = connection;

			connection.OnMessage += OnMessage;
			connection.OnDisconnect += OnDisconnect;

			connection.Send (message);
		}, delegate(PlayerIOClient.PlayerIOError error) {
			if (currentConnectionIdentity != connectionIdentity) return;
			connectionIdentity = null;

			GeneratedPlugin.DebugLogError("Unable to create room type " + roomTypeWithVersion + ": " + error);

			if (ResponseFailure != null) ResponseFailure();
		});
	}

	void OnMessage(object sender, PlayerIOClient.Message message) {
		if (message.Type == "groupdisallowedjoin") {
			GeneratedPlugin.DebugLogError("Got groupdisallowedjoin in registration server. (Not allowed to join server.)");
			// State is not cleared here; clearing and failure reporting are left to OnDisconnect
			// if it is raised for this connection.
			if (currentConnection != null) currentConnection.Disconnect();
			return;
		}

		if (sender != currentConnection || currentConnection == null) return;

		// The connection is copied before CancelSend nulls the field, and CancelSend runs before
		// Disconnect, so OnDisconnect sees a sender that is no longer current and does not raise a
		// second failure.
		PlayerIOClient.Connection localConnection = currentConnection;
		CancelSend();
		localConnection.Disconnect();

		switch (message.Type) {
		case "Error":
			GeneratedPlugin.DebugLogError("Error message received in RegistrationManager: " + message.GetString(0));
			if (ResponseFailure != null) ResponseFailure();
			break;
		default:
			if (ReceiveResponse != null) ReceiveResponse(message);
			break;
		}
	}

	void OnDisconnect(object sender, string error) {
		// Disconnects from connections that are no longer current are ignored, including the one
		// closed on purpose in OnMessage.
		if (sender != currentConnection) return;
		CancelSend();
		GeneratedPlugin.DebugLogError("Disconnected before message sent in RegistrationManager: " + error);
		if (ResponseFailure != null) ResponseFailure();
	}
}
