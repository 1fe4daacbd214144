using System.Collections.Generic;
using UnityEngine;

/*
 * Keeps one pool of instances per prefab name. Prefabs are found by name through the AssetManager;
 * a despawned instance waits, inactive, under the pool's object until the same name is spawned again.
 * Every spawn gets a fresh handle, so a PoolRef goes stale as soon as its object is despawned.
 */
[AddComponentMenu("")]
public class Pool : MonoBehaviour
{
	private static Pool _instance;

	private Dictionary<string, List<PoolObject>> pools = new Dictionary<string, List<PoolObject>>();
	private Dictionary<int, PoolObject> spawned = new Dictionary<int, PoolObject>();
	private Dictionary<string, Bounds> prefabBounds = new Dictionary<string, Bounds>();
	private List<PoolObject> updating = new List<PoolObject>();
	private PoolObject running;	// the object whose PoolUpdate/PoolLateUpdate runs: despawned from it, it is deactivated when that returns
	private int lastHandle;

	public static Pool instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("Pool").AddComponent<Pool>();
			}
			return _instance;
		}
	}

	public PoolRef Spawn<T>(PoolObjectSpawnInterface p, bool preseed = false) where T : PoolObject
	{
		string name = p.assetName;
		PoolObject po = TakeFromPool(name);
		if (po == null)
		{
			po = Create(name);
			if (po == null)
				return new PoolRef(p);
		}

		Transform t = po.transform;
		t.parent = p.parent;
		t.position = p.pos;
		t.rotation = p.quat;

		po.handle = ++lastHandle;
		spawned[po.handle] = po;
		po.timer = 0.0f;
		po.SetSpawnData(p);
		po.gameObject.SetActive(true);
		if (!preseed)
		{
			po.isSpawned = true;
			po.OnSpawn();
		}
		return new PoolRef(p, po, po.handle);
	}

	private PoolObject TakeFromPool(string name)
	{
		List<PoolObject> free;
		if (!pools.TryGetValue(name, out free))
			return null;

		while (free.Count > 0)
		{
			PoolObject po = free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
			if (po != null)
				return po;
		}
		return null;
	}

	private PoolObject Create(string name)
	{
		GameObject prefab = AssetManager.GetAsset<GameObject>(name);
		if (prefab == null)
			return null;

		GameObject go = (GameObject)Instantiate(prefab);
		go.name = name;
		PoolObject po = go.GetComponent<PoolObject>();
		if (po == null)
		{
			GeneratedPlugin.DebugLogError("prefab " + name + " has no PoolObject");
			Destroy(go);
			return null;
		}

		if (!pools.ContainsKey(name))
			pools[name] = new List<PoolObject>();
		po.poolName = name;
		foreach (PoolObject child in go.GetComponentsInChildren<PoolObject>(true))
			child.root = po;
		po.qualaraBases = new List<QUALARABase>(go.GetComponentsInChildren<QUALARABase>(true));
		po.OnPreseed();
		return po;
	}

	// Takes a despawned object back for reuse.
	internal void Return(PoolObject po)
	{
		spawned.Remove(po.handle);
		po.handle = 0;
		if (po != running)
			po.gameObject.SetActive(false);
		po.transform.parent = transform;

		List<PoolObject> free;
		if (po.poolName != null && pools.TryGetValue(po.poolName, out free))
			free.Add(po);
	}

	internal void Forget(PoolObject po)
	{
		spawned.Remove(po.handle);
		po.handle = 0;
	}

	public bool HandleIsValid(int handle)
	{
		PoolObject po;
		return handle != 0 && spawned.TryGetValue(handle, out po) && po != null;
	}

	public bool PoolExists(AssetManagerRefStruct asset)
	{
		return pools.ContainsKey(asset);
	}

	public Vector3 GetExtents(PoolObjectSpawnInterface p)
	{
		return GetPrefabBounds(p.assetName).extents;
	}

	public Vector3 GetCenterOffset(PoolObjectSpawnInterface p)
	{
		return GetPrefabBounds(p.assetName).center;
	}

	// Bounds of a prefab relative to its own position.
	private Bounds GetPrefabBounds(string name)
	{
		Bounds b;
		if (!prefabBounds.TryGetValue(name, out b))
		{
			GameObject prefab = AssetManager.GetAsset<GameObject>(name);
			PoolObject po = prefab != null ? prefab.GetComponent<PoolObject>() : null;
			if (po != null)
			{
				b = QUALARAMultiBounds.GetBoundsFromPoolObject(po);
				b.center -= po.transform.position;
			}
			prefabBounds[name] = b;
		}
		return b;
	}

	// Removes every spawned object for good (log out).
	public void Kill()
	{
		foreach (PoolObject po in new List<PoolObject>(spawned.Values))
		{
			if (po != null)
				po.Kill(false);
		}
		spawned.Clear();
	}

	// Removes every object, spawned or waiting, and the pool itself.
	public void Destroy()
	{
		Kill();
		foreach (List<PoolObject> free in pools.Values)
		{
			foreach (PoolObject po in free)
			{
				if (po != null)
					Destroy(po.gameObject);
			}
		}
		pools.Clear();
		prefabBounds.Clear();
		Destroy(gameObject);
		_instance = null;
	}

	private void Update()
	{
		updating.Clear();
		updating.AddRange(spawned.Values);
		for (int i = 0; i < updating.Count; i++)
		{
			PoolObject po = updating[i];
			if (po != null && po.isSpawned)
			{
				po.timer += Time.deltaTime;
				running = po;
				try { po.PoolUpdate(); }
				finally { Ran(po); }
			}
		}
	}

	private void LateUpdate()
	{
		updating.Clear();
		updating.AddRange(spawned.Values);
		for (int i = 0; i < updating.Count; i++)
		{
			PoolObject po = updating[i];
			if (po != null && po.isSpawned)
			{
				running = po;
				try { po.PoolLateUpdate(); }
				finally { Ran(po); }
			}
		}
	}

	// Deactivates an object that its own update despawned (and did not spawn again).
	private void Ran(PoolObject po)
	{
		running = null;
		if (po != null && po.handle == 0)
			po.gameObject.SetActive(false);
	}
}
