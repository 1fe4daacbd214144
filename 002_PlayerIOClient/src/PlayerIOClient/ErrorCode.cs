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
		UnknownRoomType = 6,
		BigDBObjectDoesNotExist = 7,
		BigDBObjectAlreadyExists = 8,
		NotEnoughCoins = 9,
		UnknownPayVaultItem = 10
	}
}
