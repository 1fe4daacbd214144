namespace PlayerIOClient
{
	// The codes the web API answers with in its error message (ErrorCode, field 1).
	public enum ErrorCode
	{
		GeneralError = 0,
		AccessDenied = 1,
		InvalidArgument = 2,
		UnknownUser = 3,
		InvalidPassword = 4,
		InvalidRegistrationData = 5,
		BigDBObjectDoesNotExist = 6,
		NotEnoughCoins = 7,
		ItemNotInVault = 8
	}
}
