using System;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Holds a type descriptor for an object in a message
	/// </summary>
	public enum DataType
	{
		String, Int, UInt, Long, Bool, Float, Double, ByteArray, DateTime, Array, Obj
	}

	enum ObjectUpdateAction
	{
		Get,
		Set,
		Remove
	}
}
