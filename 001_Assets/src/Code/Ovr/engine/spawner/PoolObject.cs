using System.Collections.Generic;
using UnityEngine;

/*
 * Base class of every prefab that is spawned through the Pool: the pool calls OnPreseed once when it creates
 * the instance, OnSpawn/OnDespawn each time it hands the instance out or takes it back, and PoolUpdate/
 * PoolLateUpdate every frame while the instance is spawned.
 */
[AddComponentMenu("")]
public class PoolObject : MonoBehaviour
{
	protected PoolObjectSpawnInterface _data;

	public float timer;						// seconds since the last spawn
	public bool useDynamicBounds;			// list bounds are measured from the live hierarchy instead of the prefab
	public List<QUALARABase> qualaraBases = new List<QUALARABase>();
	public PoolObject root;					// the pooled object at the top of this hierarchy
	public QUALARACallback DespawnCallback;	// called once after the next despawn

	internal string poolName;
	internal int handle;
	internal bool isSpawned;

	public static PoolRef Spawn(AssetManagerRefStruct asset, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion), Transform parent = null)
	{
		return Pool.instance.Spawn<PoolObject>(new JsonSpawnParams(asset, position, rotation, parent, null));
	}

	public static PoolRef Preseed(AssetManagerRefStruct asset, Vector3 position, Quaternion rotation)
	{
		return Pool.instance.Spawn<PoolObject>(new JsonSpawnParams(asset, position, rotation, null, null), true);
	}

	internal void SetSpawnData(PoolObjectSpawnInterface p)
	{
		_data = p;
	}

	public virtual void OnPreseed() { }
	public virtual void OnSpawn() { }
	public virtual void OnDespawn() { }
	public virtual void PoolUpdate() { }
	public virtual void PoolLateUpdate() { }

	// Hands the object back to its pool; a preseeded object was never spawned, so it gets no OnDespawn.
	public void Despawn(bool preseeding = false)
	{
		if (handle == 0)
			return;

		bool wasSpawned = isSpawned;
		isSpawned = false;	// a despawn from its own OnDespawn (a screen changing the screen away from itself) only returns it
		if (wasSpawned && !preseeding)
			OnDespawn();
		if (handle == 0)
			return;
		Pool.instance.Return(this);

		QUALARACallback callback = DespawnCallback;
		DespawnCallback = null;
		if (callback != null)
			callback();
	}

	// Removes the object for good instead of keeping it for reuse.
	public void Kill(bool immediate)
	{
		if (isSpawned)
			OnDespawn();
		isSpawned = false;
		DespawnCallback = null;
		Pool.instance.Forget(this);
		if (immediate)
			DestroyImmediate(gameObject);
		else
			Destroy(gameObject);
	}

	public void GetDynamicBounds(out Vector3 extents, out Vector3 centerOffset)
	{
		Bounds b = QUALARAMultiBounds.GetBoundsFromPoolObject(this);
		extents = b.extents;
		centerOffset = b.center - transform.position;
	}
}
