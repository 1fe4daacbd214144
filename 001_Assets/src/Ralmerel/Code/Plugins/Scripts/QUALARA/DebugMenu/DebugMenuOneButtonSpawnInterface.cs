public interface DebugMenuOneButtonSpawnInterface : PoolObjectSpawnInterface
{
	string buttonName
	{
		get;
	}

	QUALARACallback callback
	{
		get;
	}
}
