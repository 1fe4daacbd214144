public class ReplayTrickData
{
	public Skater.TrickType trickType;

	public float timestamp;

	public ReplayTrickData(Skater.TrickType trickType, float timestamp)
	{
		this.trickType = trickType;
		this.timestamp = timestamp;
	}
}
