namespace PlayerIOClient
{
	public delegate void Callback();
	public delegate void Callback<T>(T value);
}
