namespace PlayerIOClient.Internal.MPB
{
	/// <summary>
	/// The interface implemented by all protocol buffer messages.
	/// </summary>
	public interface IMessage
	{
		/// <summary>
		/// Serializes this instance to the specified writer.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="sizeCacheId">The size cache id.</param>
		void Serialize(Writer writer, object sizeCacheId);

		/// <summary>
		/// Deserializes the specified reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		void Deserialize(Reader reader);

		/// <summary>
		/// Calculates the size of this instance.
		/// </summary>
		/// <param name="cacheId">The cache id.</param>
		/// <returns></returns>
		int CalculateSize(object cacheId);
	}
}
