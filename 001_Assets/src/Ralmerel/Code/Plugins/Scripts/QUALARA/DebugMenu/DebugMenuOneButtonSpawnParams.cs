/*
 * Spawn data for a one-button debug row. It carries the prefab name, label and click callback, and
 * reports a fixed placement of the origin, identity rotation and no parent.
 */
using UnityEngine;

public struct DebugMenuOneButtonSpawnParams : PoolObjectSpawnInterface, DebugMenuOneButtonSpawnInterface
{
	private string _assetName;

	private string _buttonName;

	private QUALARACallback _callback;

	public AssetManagerRefStruct assetName
	{
		get
		{
			return (AssetManagerRefStruct)this._assetName;
		}
	}

	public Vector3 pos
	{
		get
		{
			return Vector3.zero;
		}
	}

	public Quaternion quat
	{
		get
		{
			return Quaternion.identity;
		}
	}

	public Transform parent
	{
		get
		{
			return null;
		}
	}

	public string buttonName
	{
		get
		{
			return this._buttonName;
		}
	}

	public QUALARACallback callback
	{
		get
		{
			return this._callback;
		}
	}

	/// <summary>
	/// The name is stored as a plain string and converted to AssetManagerRefStruct on every read of
	/// assetName.
	/// </summary>
	public DebugMenuOneButtonSpawnParams(string assName, string buttonName, QUALARACallback callback)
	{
		this._assetName = assName;
		this._buttonName = buttonName;
		this._callback = callback;
	}
}
