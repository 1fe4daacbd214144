using System;

namespace PlayerIOClient
{
	public class PlayerIOError : Exception
	{
		public ErrorCode ErrorCode { get; private set; }

		public PlayerIOError(ErrorCode errorCode, string message) : base(message)
		{
			ErrorCode = errorCode;
		}

		public override string ToString()
		{
			return "PlayerIOError[" + ErrorCode + "]: " + Message;
		}
	}

	public class PlayerIORegistrationError : PlayerIOError
	{
		public string UsernameError { get; private set; }
		public string PasswordError { get; private set; }
		public string EmailError { get; private set; }
		public string CaptchaError { get; private set; }

		public PlayerIORegistrationError(ErrorCode errorCode, string message, string usernameError, string passwordError, string emailError, string captchaError) : base(errorCode, message)
		{
			UsernameError = usernameError;
			PasswordError = passwordError;
			EmailError = emailError;
			CaptchaError = captchaError;
		}
	}
}
