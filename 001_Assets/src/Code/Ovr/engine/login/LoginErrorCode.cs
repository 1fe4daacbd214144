/// <summary>
/// Reasons a login or account operation can fail, including the user cancelling it.
/// </summary>
public enum LoginErrorCode
{
	AccountAlreadyExists,
	BadUsername,
	BadCredentials,
	UserCanceled,
	AccountFailure,
	RefreshFailure
}
