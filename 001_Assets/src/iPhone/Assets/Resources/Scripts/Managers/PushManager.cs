using System.Collections.Generic;
using UnityEngine;

// Registers this device for the game's push notifications under the logged-in user.
public static class PushManager
{
	public static void RegisterForPushNotifications(string userId)
	{
		if (BaseGame.MyClient == null) return;
		GeneratedPlugin.DebugLog("Registering push notifications for " + userId);
		BaseGame.MyClient.Notifications.RegisterEndpoint("android", SystemInfo.deviceUniqueIdentifier, new Dictionary<string, string>(), null,
			delegate { GeneratedPlugin.DebugLog("Registered push notifications for " + userId); },
			error => GeneratedPlugin.DebugLogWarning("Could not register push notifications: " + error));
	}
}
