public class ReplayTrickEntryData
{
	public int trickID;

	public float timestamp;

	public int rotation;

	public byte success;

	public ReplayTrickEntryData(int trickID, float timestamp, int rotation, int success)
	{
		this.trickID = trickID;
		this.timestamp = timestamp;
		this.rotation = rotation;
		this.success = (byte)success;
	}
}
