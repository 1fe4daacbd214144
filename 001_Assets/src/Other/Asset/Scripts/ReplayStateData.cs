public class ReplayStateData
{
	public Skater.Loco locoState;

	public float timestamp;

	public ReplayStateData(Skater.Loco locoState, float timestamp)
	{
		this.locoState = locoState;
		this.timestamp = timestamp;
	}
}
