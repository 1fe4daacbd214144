using System;
using System.Collections.Generic;
using PlayerIOClient;

// Loads the logged-in user's BigDB player object (table "PlayerObjects") into BaseGame.MyPlayerObject,
// first writing any updated fields to it.
public static class MyPlayerObjectManager
{
	public static event Action LoadSuccess;
	public static event Action<string> LoadFailed;

	private static object operationIdentity;

	public static void CancelOperation()
	{
		operationIdentity = null;
	}

	public static void GetMyPlayerObject(Dictionary<string, string> updatedPlayerData)
	{
		object currentOperationIdentity = new object();
		operationIdentity = currentOperationIdentity;
		int networkAttempts = 1;
		Action tryLoad = null; tryLoad = delegate() {
			BaseGame.MyClient.BigDB.LoadMyPlayerObject(
				delegate(DatabaseObject playerObject) {
					if (currentOperationIdentity != operationIdentity) return;
					BaseGame.MyPlayerObject = playerObject;
					if (updatedPlayerData == null || updatedPlayerData.Count == 0) {
						Done(currentOperationIdentity, null);
						return;
					}
					foreach (KeyValuePair<string, string> kv in updatedPlayerData) {
						playerObject.Set(kv.Key, kv.Value);
					}
					playerObject.Save(
						delegate() { Done(currentOperationIdentity, null); },
						delegate(PlayerIOError error) { Done(currentOperationIdentity, "Failed to save my player object with error: " + error); });
				},
				delegate(PlayerIOError error) {
					if (currentOperationIdentity != operationIdentity) return;
					if (networkAttempts < BaseGame.NetworkRetryAttempts) {
						GeneratedPlugin.DebugLog("Failed to load my player object on attempt #" + networkAttempts + ", retrying...");
						networkAttempts++;
						tryLoad();
					} else {
						Done(currentOperationIdentity, "Failed to load my player object with error: " + error);
					}
				});
		};
		tryLoad();
	}

	private static void Done(object currentOperationIdentity, string error)
	{
		if (currentOperationIdentity != operationIdentity) return;
		operationIdentity = null;
		if (error == null) {
			if (LoadSuccess != null) LoadSuccess();
		} else {
			if (LoadFailed != null) LoadFailed(error);
		}
	}
}
