using System;

namespace PlayerIOClient
{
	/// <summary>
	/// Delegate for receiving messages
	/// </summary>
	public delegate void MessageReceivedEventHandler(object sender, Message e);
}
