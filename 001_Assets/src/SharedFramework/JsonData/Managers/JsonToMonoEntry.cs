using UnityEngine;

/*
 * This is the base class for prefabs that must work with the JSON system to populate their values
 */
public abstract class JsonToMonoEntry : ManagedEntry
{
	public abstract void PopulatePrefab(GameObject go);

	public virtual PoolRef SpawnPrefab() //virtual so derived classes can ignore params and not get ambiguity
	{
		return new PoolRef();
	}

	public virtual PoolRef SpawnPrefab(Vector3 position, Quaternion rotation = default(Quaternion), Transform parent = null)
	{
		return new PoolRef();
	}

	public virtual PoolRef StubPrefab()
	{
		return new PoolRef();
	}

	public virtual string GetPrefabName()
	{
		return string.Empty;
	}

	public PoolRef SpawnPrefab(string prefabName, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion), Transform parent = null)
	{
		return PoolJson.Spawn(prefabName, position, rotation, parent, this);
	}

	public PoolRef SpawnOrStubPrefab()
	{
		return SpawnOrStubPrefab(GetPrefabName());
	}

	public PoolRef SpawnOrStubPrefab(string prefabName)
	{
		return PoolJson.SpawnOrStub(prefabName, Vector3.zero, Quaternion.identity, null, this);
	}

	public PoolRef StubPrefab(string prefabName)
	{
		return PoolJson.Stub(prefabName, Vector3.zero, Quaternion.identity, null, this);
	}
}
