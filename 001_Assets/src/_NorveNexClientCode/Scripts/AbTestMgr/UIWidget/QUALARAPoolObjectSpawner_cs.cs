/*
 * Spawns a pooled instance of previewAsset, or of a JsonToMonoEntry prefab, at this transform's
 * position and rotation, and keeps its reference in spawnedObject. Each Spawn overload despawns
 * the previous reference first. In edit mode, Awake instead preseeds a preview copy parented under
 * this transform.
 */
using UnityEngine;

[ExecuteInEditMode]
public class QUALARAPoolObjectSpawner : MonoBehaviour {
	
	[HideInInspector]
	public GameObject previewedObject;
	[RequireType( typeof( GameObject ) )]
	public AssetManagerRef previewAsset;

	public bool SpawnAtRuntime;
	
	public bool inheritScale;
	
	private PoolRef spawnedObject;
	
	/// <summary>
	/// Any stored preview is destroyed on every Awake, in play mode too, and a warning is logged
	/// outside the editor.
	/// </summary>
	public void Awake(){
		if( previewedObject != null ){
			if( !Application.isEditor ){
				GeneratedPlugin.DebugLogWarning( "deleting preview object in build " + this.name );
			}
			DestroyImmediate( previewedObject );
			previewedObject = null;
		}

		// A new preview is made only in edit mode, with a QUALARADepthCustom whose depthReference
		// is this transform.
		if( !Application.isPlaying && previewAsset != null )
		{
			PoolRef tempRef = PoolObject.Preseed( previewAsset, this.transform.position, this.transform.rotation );
			if( tempRef.isValid )
			{
				previewedObject = tempRef.gameObject;
				if( inheritScale ){
					previewedObject.transform.localScale = transform.localScale;
				}
				previewedObject.transform.parent = transform;

				QUALARADepthCustom depthToTransform = previewedObject.AddComponent<QUALARADepthCustom>();
				depthToTransform.depthReference = transform;
			}
		}
	}

	public T Get<T>() where T : PoolObject {
		return spawnedObject.GetPoolObject<T>();
	}

	public T Spawn<T>() where T : PoolObject
	{
		// Despawn runs before the null check, so a spawn that returns null still leaves the
		// earlier instance despawned.
		Despawn();

		GameObject previewObject = previewAsset.Get<GameObject>();

		if( previewObject == null ){
			return null;
		}
		spawnedObject = PoolObject.Spawn( previewAsset, this.transform.position, this.transform.rotation, this.transform );
		if( inheritScale ){
			spawnedObject.transform.localScale = transform.localScale;
		}
		
		return spawnedObject.GetPoolObject<T>();
	}
	
	public T Spawn<T>( JsonToMonoEntry entry ) where T : PoolJson {
		return this.Spawn<T>( entry, this.transform );
	}

	public T Spawn<T>( JsonToMonoEntry entry, Transform parent ) where T : PoolJson
	{
		Despawn();
		spawnedObject = entry.SpawnPrefab( this.transform.position, this.transform.rotation, parent );
		if( inheritScale ){
			spawnedObject.transform.localScale = transform.localScale;
		}
		return spawnedObject.GetPoolObject<T>();
	}

	/// <summary>
	/// Spawns only when SpawnAtRuntime is set, asking for the base PoolObject type.
	/// </summary>
	public void OnSpawn(){
		if (SpawnAtRuntime){
			this.Spawn<PoolObject>();
		}
	}

	public void Despawn(){
		spawnedObject.Despawn();
	}
}
