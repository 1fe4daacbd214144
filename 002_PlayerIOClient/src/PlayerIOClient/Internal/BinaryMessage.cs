namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Wire protocol used by a connection
	/// </summary>
	internal enum BinaryProtocol: byte
	{
		Binary = 0,
		Http = 71,
		Auto = 255,
		WebsocketRfc6544Binary = 11,
		WebsocketV76Base64 = 12,
	}

	internal delegate Message CreateMessageDel(string type, object[] objects);
}
