/*
 * Serializable entry describing a more-games tile: localized title and description references,
 * per-platform links, a fallback link and an icon asset. Every spawn and stub overload goes
 * through the base overloads that take the prefab name, and PopulatePrefab transfers each field to
 * the spawned ElementMoreGames component.
 */
using UnityEngine;


[System.Serializable]
public class ElementMoreGamesEntry : JsonToMonoEntry
{
	public const string prefabName = "ElementMoreGames";
	public const int GeneratedHashCode = -881549935;

	[DefaultNameField, RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef title 								 = (ManagedEntryRef)0;
	[RequireType(typeof(LocalizedStringEntry))] 
	public ManagedEntryRef description 							 = (ManagedEntryRef)0;
	public BuildPlatformUrl[] platformUrls;
	public string fallbackUrl;

	[RequireType(typeof(QUALARATextureAsset))]
	public AssetManagerRef icon 								 = (AssetManagerRef)string.Empty;


	// ======================================================================
	public override string GetPrefabName()
	{
		return prefabName;
	}

	// ======================================================================
	public override PoolRef SpawnPrefab()
	{
		return SpawnPrefab(GetPrefabName(), Vector3.zero, new Quaternion(), null);
	}

	// ======================================================================
	public override PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = default(Quaternion), Transform parent = null)
	{
		return SpawnPrefab(GetPrefabName(), position, rotation, parent);
	}

	// ======================================================================
	public override PoolRef StubPrefab()
	{
		return StubPrefab(GetPrefabName());
	}

	// ======================================================================
	public override void PopulatePrefab(GameObject go)
	{
		// The object must carry an ElementMoreGames component.
		ElementMoreGames prefab = (ElementMoreGames)go.GetComponent(typeof(ElementMoreGames));

		prefab.title = title;
		prefab.description = description;
		// Assigns the array reference, so the entry and the spawned element share one platformUrls
		// array, and edits to either are seen by both.
		prefab.platformUrls = platformUrls;
		prefab.fallbackUrl = fallbackUrl;
		prefab.icon = icon;
	}
}
