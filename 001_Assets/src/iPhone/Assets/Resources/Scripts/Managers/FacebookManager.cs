using System;
using Facebook;

// The game's side of the Facebook SDK: initialisation, log-in and the logged-in user's id and token.
public static class FacebookManager
{
	public static bool IsInitialized
	{
		get { return FB.IsInitialized; }
	}

	public static bool IsLoggedIn
	{
		get { return FB.IsInitialized && FB.IsLoggedIn; }
	}

	public static string AccessToken
	{
		get { return IsLoggedIn ? FB.AccessToken : string.Empty; }
	}

	public static string UserId
	{
		get { return IsLoggedIn ? FB.UserId : string.Empty; }
	}

	public static void Init()
	{
		if (!FB.IsInitialized)
			FB.Init(() => GeneratedPlugin.DebugLog("Facebook initialized."));
	}

	public static void LogIn(string scope, Action successCallback, Action failureCallback)
	{
		FB.Login(scope, result =>
		{
			if (FB.IsLoggedIn)
			{
				if (successCallback != null)
					successCallback();
			}
			else
			{
				GeneratedPlugin.DebugLogWarning("Facebook log-in failed: " + result.Error);
				if (failureCallback != null)
					failureCallback();
			}
		});
	}
}
