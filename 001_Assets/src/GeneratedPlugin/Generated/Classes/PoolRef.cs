/*
 * Value handle to an object spawned from Pool.instance. It pairs the object with an int handle
 * that the pool checks on each access, so a stale reference yields null instead of a recycled
 * object. Despawn and Kill clear the handle, and Respawn spawns a new object from the stored
 * parameters once the handle is no longer valid. Because this is a struct, those changes apply
 * only to the copy they are called on.
 */
using UnityEngine;

public struct PoolRef
{
	public readonly PoolObjectSpawnInterface parameters;

#region Constructor Methods
	PoolObject t;

	/// <summary>
	/// Set to 0 by Despawn and Kill. Whether a handle is valid is decided only by
	/// Pool.instance.HandleIsValid.
	/// </summary>
	int handle;

	public PoolRef(PoolObjectSpawnInterface parametersIn, PoolObject tIn, int handleIn)
	{
		parameters = parametersIn;
		t = tIn;
		handle = handleIn;
	}

	public PoolRef(PoolObjectSpawnInterface parametersIn) : this(parametersIn, null, 0)
	{
	}
#endregion

	public bool isValid
	{
		get { return Pool.instance.HandleIsValid(handle); }
	}

	public GameObject gameObject
	{
		get
		{
			var obj = poolObject;
			if (obj != null)
				return obj.gameObject;

			return null;
		}
	}

	public Transform transform
	{
		get
		{
			var obj = poolObject;
			if (obj != null)
				return obj.transform;

			return null;
		}
	}

	public T GetPoolObject<T>() where T : PoolObject
	{
		if (Pool.instance.HandleIsValid(handle))
			return t as T;
		
		return null;
	}

	private PoolObject poolObject
	{
		get
		{
			if (Pool.instance.HandleIsValid(handle))
				return t;
			
			return null;
		}
	}

	public void Despawn(bool preseeding = false)
	{
		if (Pool.instance.HandleIsValid(handle))
		{
			// The handle is cleared before the object is despawned, so this copy reads as invalid
			// from then on.
			handle = 0;
			t.Despawn(preseeding);			
		}
		else
			handle = 0;
	}

	public void Kill()
	{
		if (Pool.instance.HandleIsValid(handle))
		{
			handle = 0;
			t.Kill(false);
		}
		else
			handle = 0;
	}

	public PoolRef Respawn()
	{
		if (!Pool.instance.HandleIsValid(handle))
		{
			// The new object and handle are copied into this instance and also returned.
			PoolRef newRef = Pool.instance.Spawn<PoolObject>(parameters, false);
			t = newRef.t;
			handle = newRef.handle;
			return newRef;
		}

		// When the object is still alive, nothing is spawned and a default PoolRef with null
		// parameters is returned.
		return new PoolRef();
	}

	public Vector3 extents
	{
		get { return Pool.instance.GetExtents(parameters); }
	}

	public Vector3 centerOffset
	{
		get { return Pool.instance.GetCenterOffset(parameters); }
	}
}
