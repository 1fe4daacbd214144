using System.Collections.Generic;

// One recorded run: who rode it and the timed samples that ActorReplay records and plays back.
public class ActorReplayData
{
	public enum FileType
	{
		Default,
		Replay,
		Download
	}

	public string name = string.Empty;

	public string userId = string.Empty;

	public SharedGameData.Country countryId;

	public bool isSkier;

	public bool badData;

	public List<int> skinIds = new List<int>();

	public List<ReplayTransformData> transforms = new List<ReplayTransformData>();

	public List<ReplayStateData> states = new List<ReplayStateData>();

	public List<ReplayTrickData> tricks = new List<ReplayTrickData>();

	public List<ReplayTrickEntryData> trickEntries = new List<ReplayTrickEntryData>();
}
