/*
 * Declares the Protocol Buffers wire types, plus internal enums naming field data formats and the
 * rules for how often a field occurs.
 */
namespace PlayerIOClient.Internal.MPB
{
	/// <summary>
	/// Wire Type.
	/// </summary>
	public enum WireType : uint
	{
		/// <summary>
		/// Values match the three-bit wire type codes of the Protocol Buffers encoding.
		/// </summary>
		Varint = 0,
		Fixed64 = 1,
		LengthDelimited = 2,
		StartGroup = 3,
		EndGroup = 4,
		Fixed32 = 5
	}

	enum DataFormat
	{
		Double,
		Float,
		Int32,
		Int64,
		UInt32,
		UInt64,
		SInt32,
		SInt64,
		Fixed32,
		Fixed64,
		SFixed32,
		SFixed64,
		Bool,
		String,
		Bytes,
	}

	enum Rule
	{
		Optional,
		Repeated,
		Required
	}
}
