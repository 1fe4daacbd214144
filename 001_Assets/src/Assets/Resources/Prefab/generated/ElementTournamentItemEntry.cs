/*
 * Carries what one tournament item needs: the tournament status data, its bracket, a GameInstance
 * and a ScreenGameplay. It passes these to the ElementTournamentItem component of a spawned
 * prefab. As in the other entries, spawning and stubbing resolve the prefab through the fixed
 * prefabName.
 */
using System;
using UnityEngine;
using co.uk.MonkeyUIToolkit.JsonToMono;

[Serializable]
public class ElementTournamentItemEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementTournamentItem";
	
	public const Int32 GeneratedHashCode = 1261864761;
	
	public SharedGameData.TournamentStatusData tournamentStatusData;
	public SharedGameData.TournamentBracket bracket;
	/// <summary>
	/// gameInstance and screenGameplay carry neither RequireType nor JsonDataField attributes. They
	/// are passed through to the component as they stand.
	/// </summary>
	public GameInstance gameInstance;
	public ScreenGameplay screenGameplay;
	
	public override String GetPrefabName()
	{
		return prefabName;
	}

	public override PoolRef SpawnPrefab()
	{
		return SpawnPrefab(GetPrefabName(), Vector3.zero, new Quaternion(), null);
	}

	public override PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = new Quaternion(), Transform parent = null)
	{
		return SpawnPrefab(GetPrefabName(), position, rotation, parent);
	}

	public override PoolRef StubPrefab()
	{
		return StubPrefab(GetPrefabName());
	}
	
	public override void PopulatePrefab(GameObject go)
	{var editor = go.GetComponent(typeof(ElementTournamentItem)) as ElementTournamentItem;
// All four values are assigned directly, with no conversion or lookup.
editor.tournamentStatusData = tournamentStatusData;
editor.bracket = bracket;
editor.gameInstance = gameInstance;
editor.screenGameplay = screenGameplay;

	}
}
