using System;
using PlayerIOClient;
using UnityEngine;

// Signs in to Player.IO: the shared anonymous account, this device's simple account (kept in PlayerPrefs), a new
// simple account, or Facebook; hands LoginManager the client, or a LoginErrorCode.
public static class DALVEROAccountManager
{
	public static event Action<Client, LoginType> LoginSuccess;
	public static event Action<LoginErrorCode, string> LoginFailed;

	private static object operationIdentity;

	// The simple account of the log-in in progress; saved by SaveNewCredentials once the whole log-in succeeded.
	public static string LastSimpleAccountName { get; private set; }
	public static string LastSimpleAccountPassword { get; private set; }

	public static string SavedSimpleAccountName
	{
		get { return PlayerPrefs.GetString("simple-account-name", string.Empty); }
		set { PlayerPrefs.SetString("simple-account-name", value); }
	}

	public static string SavedSimpleAccountPassword
	{
		get { return PlayerPrefs.GetString("simple-account-password", string.Empty); }
		set { PlayerPrefs.SetString("simple-account-password", value); }
	}

	public static void LoginAnonymous()
	{
		object currentIdentity = BeginOperation();
		SimpleConnect(GlobalOptions.instance.anonymousAccountName, GlobalOptions.instance.anonymousAccountPassword,
			client => Succeed(currentIdentity, client, LoginType.Anonymous),
			error => Fail(currentIdentity, error));
	}

	public static void LoginSimple()
	{
		object currentIdentity = BeginOperation();
		LastSimpleAccountName = SavedSimpleAccountName;
		LastSimpleAccountPassword = SavedSimpleAccountPassword;
		SimpleConnect(LastSimpleAccountName, LastSimpleAccountPassword,
			client => Succeed(currentIdentity, client, LoginType.Simple),
			error => Fail(currentIdentity, error));
	}

	public static void RegisterSimple(string displayName)
	{
		object currentIdentity = BeginOperation();
		NewCredentials();
		PlayerIO.QuickConnect.SimpleRegister(BaseGame.GameID, LastSimpleAccountName, LastSimpleAccountPassword, null,
			client => Succeed(currentIdentity, client, LoginType.Simple),
			error => Fail(currentIdentity, string.IsNullOrEmpty(error.UsernameError) ? LoginErrorCode.AccountFailure : LoginErrorCode.AccountAlreadyExists, error.ToString()));
	}

	public static void LogInFacebook(string scope)
	{
		object currentIdentity = BeginOperation();
		LastSimpleAccountName = SavedSimpleAccountName;
		LastSimpleAccountPassword = SavedSimpleAccountPassword;
		FacebookConnect(currentIdentity, scope);
	}

	public static void RegisterFacebook(string displayName, string scope)
	{
		object currentIdentity = BeginOperation();
		NewCredentials();
		FacebookConnect(currentIdentity, scope);
	}

	public static void CancelLogin()
	{
		operationIdentity = null;
	}

	public static void SaveNewCredentials()
	{
		if (!string.IsNullOrEmpty(LastSimpleAccountName))
		{
			SavedSimpleAccountName = LastSimpleAccountName;
			SavedSimpleAccountPassword = LastSimpleAccountPassword;
			PlayerPrefs.Save();
		}
	}

	// Asks the registration server for the simple account that a share code (made by the lobby's CreateShareCode) stands for.
	public static void RedeemShareCode(string code, Action<string, string> successCallback, Action<bool, string> failureCallback)
	{
		if (BaseGame.MyClient == null)
		{
			SimpleConnect(GlobalOptions.instance.anonymousAccountName, GlobalOptions.instance.anonymousAccountPassword,
				client => SendRedeemShareCode(client, code, successCallback, failureCallback),
				error => failureCallback(false, error.ToString()));
		}
		else
		{
			SendRedeemShareCode(BaseGame.MyClient, code, successCallback, failureCallback);
		}
	}

	private static void SendRedeemShareCode(Client client, string code, Action<string, string> successCallback, Action<bool, string> failureCallback)
	{
		Action<Message> response = null;
		Action failure = null;
		response = message =>
		{
			RegistrationManager.ReceiveResponse -= response;
			RegistrationManager.ResponseFailure -= failure;
			if (message.Type == "ShareCodeRedeemed")
				successCallback(message.GetString(0), message.GetString(1));
			else
				failureCallback(true, "Share code not redeemed: " + message.Type);
		};
		failure = () =>
		{
			RegistrationManager.ReceiveResponse -= response;
			RegistrationManager.ResponseFailure -= failure;
			failureCallback(false, "Could not reach the registration server.");
		};
		RegistrationManager.ReceiveResponse += response;
		RegistrationManager.ResponseFailure += failure;
		RegistrationManager.Send(client, "RedeemShareCode", code);
	}

	private static object BeginOperation()
	{
		operationIdentity = new object();
		return operationIdentity;
	}

	private static void NewCredentials()
	{
		LastSimpleAccountName = Guid.NewGuid().ToString("N");
		LastSimpleAccountPassword = Guid.NewGuid().ToString("N");
	}

	private static void SimpleConnect(string name, string password, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback)
	{
		PlayerIO.QuickConnect.SimpleConnect(BaseGame.GameID, name, password, successCallback, errorCallback);
	}

	private static void FacebookConnect(object currentIdentity, string scope)
	{
		Action connect = () => PlayerIO.QuickConnect.FacebookOAuthConnect(BaseGame.GameID, FacebookManager.AccessToken, null,
			client => Succeed(currentIdentity, client, LoginType.Facebook),
			error => Fail(currentIdentity, error));
		if (FacebookManager.IsLoggedIn)
			connect();
		else
			FacebookManager.LogIn(scope, connect, () => Fail(currentIdentity, LoginErrorCode.UserCanceled, "Facebook log-in was cancelled or refused."));
	}

	private static void Succeed(object currentIdentity, Client client, LoginType loginType)
	{
		if (currentIdentity != operationIdentity) return;
		operationIdentity = null;
		if (LoginSuccess != null)
			LoginSuccess(client, loginType);
	}

	private static void Fail(object currentIdentity, PlayerIOError error)
	{
		bool badCredentials = error.ErrorCode == ErrorCode.UnknownUser || error.ErrorCode == ErrorCode.InvalidPassword;
		Fail(currentIdentity, badCredentials ? LoginErrorCode.BadCredentials : LoginErrorCode.AccountFailure, error.ToString());
	}

	private static void Fail(object currentIdentity, LoginErrorCode errorCode, string errorMessage)
	{
		if (currentIdentity != operationIdentity) return;
		operationIdentity = null;
		if (LoginFailed != null)
			LoginFailed(errorCode, errorMessage);
	}
}
