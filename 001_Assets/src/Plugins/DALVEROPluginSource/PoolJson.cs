/*
 * Static helpers wrap their arguments in JsonSpawnParams and either spawn a PoolJson through
 * Pool.instance or build a PoolRef stub without spawning. On spawn, the object fills its prefab
 * from the entry carried in those parameters, then runs the OnJsonSpawn hook.
 */
using UnityEngine;

/*
 * This is the envelope class for simplified management of prefabs that must have populated data 
 */
[AddComponentMenu("")]
public class PoolJson : PoolObject
{
	public static PoolRef Spawn(AssetManagerRefStruct assetReference, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion), Transform parent = null, JsonToMonoEntry data = null)
	{
		var poolSpawnParams = new JsonSpawnParams(assetReference, position, rotation, parent, data);
		return Pool.instance.Spawn<PoolJson>(poolSpawnParams);
	}

	public static PoolRef Stub(AssetManagerRefStruct assetReference, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion), Transform parent = null, JsonToMonoEntry data = null)
	{
		var poolSpawnParams = new JsonSpawnParams(assetReference, position, rotation, parent, data);
		return new PoolRef(poolSpawnParams);
	}

	public static PoolRef SpawnOrStub(AssetManagerRefStruct assetReference, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion), Transform parent = null, JsonToMonoEntry data = null)
	{
		// Builds a stub when a pool for this asset already exists, and spawns through
		// Pool.instance otherwise.
		if (Pool.instance.PoolExists(assetReference))
		{
			return Stub(assetReference, position, rotation, parent, data);
		}

		return Spawn(assetReference, position, rotation, parent, data);
	}

	public JsonSpawnInterface data
	{
		// Casts the base pool data, so this throws InvalidCastException when that data is not a
		// JsonSpawnInterface.
		get{ return (JsonSpawnInterface)_data; }
		set{ _data = value; }
	}

	public int id
	{
		// Reads through the spawn parameters to the entry's id.
		get { return data.data.id; }
	}
	
	/// <summary>
	/// Sealed so the prefab is always populated before subclass logic, which goes in OnJsonSpawn
	/// instead.
	/// </summary>
	public sealed override void OnSpawn()
	{
		data.data.PopulatePrefab(this.gameObject);
		OnJsonSpawn();
	}

	public virtual void OnJsonSpawn()
	{
	}
}
