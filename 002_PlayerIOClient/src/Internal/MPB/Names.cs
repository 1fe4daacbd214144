namespace PlayerIOClient.Internal.MPB
{
	// Other names under which the message files refer, by qualified name, to the wire runtime in Wire.cs
	// (names used unqualified get a using alias in their file instead).

	// The message interface.
	public interface IBuildable : IMessage { }
	public interface IExtensible : IMessage { }
	public interface Message : IMessage { }

	// The wire type, for the files whose reads and writes declare it under another name.
	public enum SerializationWireType : uint { Varint = 0, Fixed64 = 1, LengthDelimited = 2, StartGroup = 3, EndGroup = 4, Fixed32 = 5 }
	public enum MPWireType : uint { Varint = 0, Fixed64 = 1, LengthDelimited = 2, StartGroup = 3, EndGroup = 4, Fixed32 = 5 }

	// The size helpers.
	public abstract class MessageWriter : MessageSize { }
	public abstract class WireSize : MessageSize { }
	public abstract class SizeCalculator : MessageSize { }
	public abstract class Measurer : MessageSize { }
	public abstract class SerializationContext : MessageSize { }
	public abstract class WriterBase : MessageSize { }

	// The exception, under each name a message file throws it by.
	public class ProtocolErrors
	{
		public class InvalidWireTypeException : InvalidPacketException { public InvalidWireTypeException(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { } }
		public class InvalidWireType : InvalidPacketException { public InvalidWireType(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { } }
		public class BadProtobuf : InvalidPacketException { public BadProtobuf(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { } }
		public class IncompatibleMessagesException : InvalidPacketException { public IncompatibleMessagesException(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { } }
		public class SerializationException : InvalidPacketException { public SerializationException(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { } }
		public class InvalidProtocolBufferException : InvalidPacketException { public InvalidProtocolBufferException(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { } }
		public class WrongWireType : InvalidPacketException { public WrongWireType(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { } }
		public class RequiredFieldException : InvalidPacketException { public RequiredFieldException(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { } }
		public class ProtocolInvalidException : InvalidPacketException { public ProtocolInvalidException(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { } }
		public class ProtocolBufferException : InvalidPacketException { public ProtocolBufferException(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { } }
		public class MissingFieldException : InvalidPacketException { public MissingFieldException(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { } }
	}
	public class MessageExceptions : ProtocolErrors { }
	public class ProtobufErrors : ProtocolErrors { }
	public class ProtocolSerializer : ProtocolErrors { }
	public class ProtocolBufferException : ProtocolErrors { }
}
