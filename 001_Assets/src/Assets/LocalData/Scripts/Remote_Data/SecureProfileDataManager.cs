/*
 * Loads SecureProfileData records from BigDB for one or more user IDs and retries the whole batch
 * on failure up to BaseGame.NetworkRetryAttempts times. Each result is passed to the success
 * callback and to SecureProfileDataUpdated. A record whose key matches the local user also
 * replaces BaseGame.MySecureProfileData. The single-ID overloads wrap the ID in a list for the
 * list overload.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;
using SharedGameData;

public static class SecureProfileDataManager {
	public static event Action<string, SecureProfileData> SecureProfileDataUpdated;
	
	public static void GetSecureProfileData(Action<string, SecureProfileData> successCallback, Action<string> failureCallback) {
		GetSecureProfileData(BaseGame.MyUserId, successCallback, failureCallback);
	}

	public static void GetSecureProfileData(string lookupId, Action<string, SecureProfileData> successCallback, Action<string> failureCallback) {
		List<string> lookupIds = new List<string>();
		lookupIds.Add(lookupId);
		GetSecureProfileData(lookupIds, successCallback, failureCallback);
	}

	public static void GetSecureProfileData(List<string> userIds, Action<string, SecureProfileData> successCallback, Action<string> failureCallback){
		int networkAttempts = 1;
		// Declared null first so the delegate can call itself from its own error handler.
		Action tryLoad = null; tryLoad = delegate() {
			BaseGame.MyClient.BigDB.LoadKeys("SecureProfileData", userIds.ToArray(),
				delegate(DatabaseObject[] dbObjs) {
					// dbObjs is read in step with userIds; a missing record gives a null spData,
					// which is still reported to both callbacks.
					for (int i = 0; i < dbObjs.Length; i++) {
						SecureProfileData spData = null;
						if (dbObjs[i] != null) {
							spData = new SecureProfileData();
							spData.LoadFromDatabaseObject(dbObjs[i]);

							if (dbObjs[i].Key == BaseGame.MyUserId) {
								BaseGame.MySecureProfileData = spData;
							}
						}

						GeneratedPlugin.DebugLog("Loaded secure profile data for userId: " + userIds[i]);

						if (successCallback != null) successCallback(userIds[i], spData);
						if (SecureProfileDataUpdated != null) SecureProfileDataUpdated(userIds[i], spData);
					}
				},
				delegate(PlayerIOError error) {
					// Counting starts at 1, so with NetworkRetryAttempts of 3 the load runs three
					// times before the failure callback fires.
					if (networkAttempts < BaseGame.NetworkRetryAttempts) {
						GeneratedPlugin.DebugLog("Failed to load SecureProfileData on attempt #" + networkAttempts + ", retrying...");
						networkAttempts++;
						tryLoad();
					} else {
						GeneratedPlugin.DebugLog("Failed to load SecureProfileData after " + networkAttempts + " attempts!");
						if (failureCallback != null) failureCallback("Failed to load SecureProfileData with error: " + error);
					}
				});
		};
		tryLoad();
	}	
}
