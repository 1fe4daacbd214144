public interface DialogSpawnInterface : JsonSpawnInterface
{
	QUALARACallback callback1
	{
		get;
	}

	QUALARACallback callback2
	{
		get;
	}
}
