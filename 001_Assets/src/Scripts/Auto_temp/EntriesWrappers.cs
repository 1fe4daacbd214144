using System;

[Serializable]
public class AchievementEntriesWrapper : JsonWrapper
{
	public AchievementEntries data;
}

[Serializable]
public class ChallengeEntriesWrapper : JsonWrapper
{
	public ChallengeEntries data;
}

[Serializable]
public class CollectibleBlackEntriesWrapper : JsonWrapper
{
	public CollectibleBlackEntries data;
}

[Serializable]
public class CollectibleBlueEntriesWrapper : JsonWrapper
{
	public CollectibleBlueEntries data;
}

[Serializable]
public class CollectibleGreenEntriesWrapper : JsonWrapper
{
	public CollectibleGreenEntries data;
}

[Serializable]
public class CountryEntriesWrapper : JsonWrapper
{
	public CountryEntries data;
}

[Serializable]
public class GameModeEntriesWrapper : JsonWrapper
{
	public GameModeEntries data;
}

[Serializable]
public class GameSettingsEntriesWrapper : JsonWrapper
{
	public GameSettingsEntries data;
}

[Serializable]
public class ItemEntriesWrapper : JsonWrapper
{
	public ItemEntries data;
}

[Serializable]
public class ItemSlotEntriesWrapper : JsonWrapper
{
	public ItemSlotEntries data;
}

[Serializable]
public class MountainEntriesWrapper : JsonWrapper
{
	public MountainEntries data;
}

[Serializable]
public class ProfessionalEntriesWrapper : JsonWrapper
{
	public ProfessionalEntries data;
}

[Serializable]
public class ProfessionalPortraitEntriesWrapper : JsonWrapper
{
	public ProfessionalPortraitEntries data;
}

[Serializable]
public class SchedulerJobEntriesWrapper : JsonWrapper
{
	public SchedulerJobEntries data;
}

[Serializable]
public class MountainRotationEntriesWrapper : JsonWrapper
{
	public MountainRotationEntries data;
}

[Serializable]
public class EquippableSkinEntriesWrapper : JsonWrapper
{
	public EquippableSkinEntries data;
}

[Serializable]
public class RankEntriesWrapper : JsonWrapper
{
	public RankEntries data;
}
