/*
 * Describes one country: a localized name, a SharedGameData.Country id, a locale code and a flag
 * texture. PopulatePrefab copies these onto the ElementCountry component of the spawned prefab.
 * Every spawn and stub overload resolves the prefab name through GetPrefabName.
 */
using System;
using UnityEngine;
using JsonFx.Json;
using Country = ElementCountry;

[Serializable]
public class CountryEntry : JsonToMonoEntry
{
	public const string prefabName = "Country";
	public const int GeneratedHashCode = -881549935;

	[RequireType(typeof(LocalizedStringEntry))]
	[DefaultNameField]
	public ManagedEntryRef CountryName = 0;

	/// <summary>
	/// The type name is fully qualified, so the file's Country alias for ElementCountry does not
	/// apply to it.
	/// </summary>
	public SharedGameData.Country CountryId;

	public string localeCode;

	[RequireType(typeof(QUALARATextureAsset))]
	public AssetManagerRef CountryFlag = string.Empty;

	public override string GetPrefabName()
	{
		return prefabName;
	}

	public override PoolRef SpawnPrefab()
	{
		return SpawnPrefab(GetPrefabName(), Vector3.zero, default(Quaternion), null);
	}

	public override PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = default(Quaternion), Transform parent = null)
	{
		return SpawnPrefab(GetPrefabName(), position, rotation, parent);
	}

	public override PoolRef StubPrefab()
	{
		return StubPrefab(GetPrefabName());
	}

	public override void PopulatePrefab(GameObject go)
	{
		Country country = (Country)go.GetComponent(typeof(Country));
		country.CountryName = CountryName;
		country.CountryId = CountryId;
		country.localeCode = localeCode;
		country.CountryFlag = CountryFlag;
	}
}
