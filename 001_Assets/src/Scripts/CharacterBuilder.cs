/*
 * Dresses a skinned character rig with equipment meshes. BuildModelFromInventoryIds keeps one
 * skinned renderer and resolves a skin prefab for each equipped skin id. It spawns each prefab,
 * gathers its submeshes, materials and bones remapped by name onto this rig, then destroys the
 * spawned copy and combines everything into the kept renderer's mesh. AddModelFromPrefab instead
 * keeps each piece as its own child renderer. UpdateUVTiling uses static parallel lists to switch
 * every listed board between its main and alternate look when the stance changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterBuilder : MonoBehaviour {
	public Transform characterToLoad;

	/// <summary>
	/// mainMeshes, altMeshes and boardMeshRenderers are parallel lists: index i in each refers to
	/// the same board, so any removal must touch all three together.
	/// </summary>
	static List<Mesh> mainMeshes = new List<Mesh>();
	static List<Mesh> altMeshes = new List<Mesh>();
	static List<SkinnedMeshRenderer> boardMeshRenderers = new List<SkinnedMeshRenderer>();
	internal static Vector2 boardUVTiling = new Vector2(1, 1);
	static bool wasFakey = false;

	public static void UpdateUVTiling(bool isFakey)
	{
		// Acts only on a change of stance, so a first call with false does nothing because
		// wasFakey starts false.
		if (isFakey == wasFakey) return;

		for (int i = 0; i < boardMeshRenderers.Count; i++) {
			// A renderer whose object was destroyed compares equal to null, so it is dropped from
			// all three lists. i steps back so the entry that slid into slot i is not skipped.
			if (boardMeshRenderers[i] == null) {
				boardMeshRenderers.RemoveAt(i);
				mainMeshes.RemoveAt(i);
				altMeshes.RemoveAt(i);
				i--;
				continue;
			}
			// A board with no alternate mesh is mirrored instead: a vertical texture scale of -1
			// flips its UVs, and 1 restores them.
			if (altMeshes[i] == null) {
				boardUVTiling.y = isFakey ? -1 : 1;
				boardMeshRenderers[i].material.SetTextureScale ("_MainTex", boardUVTiling);
			} else {
				boardMeshRenderers[i].sharedMesh =
					isFakey ? altMeshes[i] : mainMeshes[i];
			}
		}
		wasFakey = isFakey;
	}

	public void SetMaterialsOutline()
	{

	}

	public void SetMaterialsNormal()
	{

	}

	public void StripExtraMeshRenderers()
	{
		// Keeps the first skinned renderer found, which is this object's own if it has one, and
		// removes the rest. DestroyImmediate makes them gone before BuildModelFromInventoryIds
		// looks up the remaining renderer in the same call.
		SkinnedMeshRenderer[] meshes = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		for (int i = 1; i < meshes.Length; i++) {
			DestroyImmediate(meshes[i]);
		}
	}

	void AddModel(AssetManagerRef skinRef, List<Material> materials, Transform[] transforms, List<Transform> bones)
	{
		Object prefab = AssetManager.GetAsset<GameObject>(skinRef);
		if (prefab == null)
		{
			GeneratedPlugin.DebugLogError("MISSING PREFAB: " + skinRef.name);
			return;
		}
		AddModelFromPrefab((prefab as GameObject).transform, materials, transforms, bones);
	}

	public void AddModelFromPrefab(Transform prefab, List<Material> materials, Transform[] transforms, List<Transform> bones)
	{
		if(prefab == null)
		{
			GeneratedPlugin.DebugLogError("NULL PREFAB");
			return;
		}
		
		// The pooled instance only serves as a source of meshes, materials and bone names.
		Transform modelTransform = PoolObject.Spawn(prefab.name, transform.position, transform.rotation).transform;
		if(modelTransform == null)
		{
			GeneratedPlugin.DebugLogError("Failed to instantiate "+prefab.name);
			return;
		}
		
		GameObject modelGo = modelTransform.gameObject;
		if(modelGo == null)
		{
			return;
		}

		Component[] modelRenderers = modelGo.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach(SkinnedMeshRenderer modelRenderer in modelRenderers)
		{
			materials.AddRange(modelRenderer.sharedMaterials);

			//make sure the bone array is empty
			bones = new List<Transform>();
			
			//isolate the hierarchy
			GameObject modelGoCopy = new GameObject("Merged Geometry: "+modelRenderer.name);
			SkinnedMeshRenderer dupRenderer = (SkinnedMeshRenderer)modelGoCopy.AddComponent(typeof(SkinnedMeshRenderer));
			dupRenderer.updateWhenOffscreen = true;
			dupRenderer.sharedMesh = modelRenderer.sharedMesh;
			
			//no need for extras in this object
			dupRenderer.sharedMaterials = modelRenderer.sharedMaterials;
	
			modelGoCopy.transform.parent = gameObject.transform;
			
			foreach(Transform bone in modelRenderer.bones)
			{
				foreach(Transform binding in transforms)
				{
					if(bone == null)
						continue;

					// Bones are matched to the rig purely by name, taking the first transform with
					// that name; a null or unmatched source bone adds nothing.
					if(binding.name == bone.name)
					{
						bones.Add(binding);
						break;
					}
				}		
			}
			dupRenderer.bones = bones.ToArray();
		}
		//hide and kill the now merged rig
		if (Application.isPlaying) {
			// Outside play mode Destroy is skipped, so the spawned model stays in the scene.
			Destroy(modelGo);
		}
	}

	public void BuildModelFromInventoryIds(List<int> equipped_item_ids, bool use_alt_prefabs=false, bool use_lods_prefabs=false)
	{
		StripExtraMeshRenderers();
		List<CombineInstance> combineInstances = new List<CombineInstance>();
		List<Material> materials = new List<Material>();
		List<Transform> bones = new List<Transform>();

		Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();
		Dictionary<int, ManagedEntry> equippable_skin_item_entries = JsonManager.ManagedEntriesDictionary[typeof(EquippableSkinEntry)];
		foreach (int item_id in equipped_item_ids) {
			// Ids with no EquippableSkinEntry are ignored.
			if (!equippable_skin_item_entries.ContainsKey(item_id)) {
				continue;
			}
			EquippableSkinEntry equippable_skin_entry = equippable_skin_item_entries[item_id] as EquippableSkinEntry;
			AssetManagerRef skin = equippable_skin_entry.skin;

			// The base skin is replaced by skin_lod when LOD is requested, then by skin_alt or
			// skin_alt_lod when alt is requested; an empty override keeps the earlier pick. For
			// example, with alt and LOD both on and an empty skin_alt_lod, the result is skin_lod,
			// or skin if that is empty too.
			if (use_lods_prefabs && equippable_skin_entry.skin_lod != "") {
				skin = equippable_skin_entry.skin_lod;
			}

			if (use_alt_prefabs && !use_lods_prefabs && equippable_skin_entry.skin_alt != "") {
				skin = equippable_skin_entry.skin_alt;
			} 
			else if (use_alt_prefabs && use_lods_prefabs && equippable_skin_entry.skin_alt_lod != "") {
				skin = equippable_skin_entry.skin_alt_lod;
			}

			if (skin != null) {
				// material_lod replaces the normal material only when LOD prefabs are requested
				// and material_lod is not null.
				if (!use_lods_prefabs || equippable_skin_entry.material_lod == null) {
					AddModel(skin, equippable_skin_entry.texture, equippable_skin_entry.material, materials, combineInstances, transforms, bones);
				} else {
					AddModel(skin, equippable_skin_entry.texture, equippable_skin_entry.material_lod, materials, combineInstances, transforms, bones);
				}
			}
		}

		//build the mesh
		if(combineInstances.Count > 0) { //error checking in case what we load doesn't provide us with a mesh
			SkinnedMeshRenderer combinedRenderer = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
			if (combinedRenderer != null) {
				combinedRenderer.sharedMesh = new Mesh();
				// Submeshes stay separate, one per CombineInstance, in the order materials were
				// appended, so each submesh pairs with one material. useMatrices false keeps
				// vertices as stored in each source mesh.
				combinedRenderer.sharedMesh.CombineMeshes(combineInstances.ToArray(), false, false);
				combinedRenderer.bones = bones.ToArray();
				combinedRenderer.materials = materials.ToArray();
			}
		}
	}

	void AddModel(AssetManagerRef prefabRef, string textureName, string newMat, List<Material> materials, List<CombineInstance> combineInstances, Transform[] transforms, List<Transform> bones)
	{
		GameObject prefabGo = AssetManager.GetAsset<GameObject>(prefabRef);
		Transform prefab = prefabGo != null ? prefabGo.transform : null;
		if(prefab == null)
		{
			GeneratedPlugin.DebugLog("failed to find prefab for "+prefabRef.name);
			return;
		}

		Transform modelTransform = PoolObject.Spawn(prefabRef).transform;

		if(modelTransform == null)
		{
			return;
		}
		
		GameObject modelGo = modelTransform.gameObject;
		if(modelGo == null)
		{
			return;
		}

		SkinnedMeshRenderer modelRenderer = modelGo.GetComponentInChildren<SkinnedMeshRenderer>();
		if(modelRenderer == null)
		{
			Destroy(modelGo);
			return;
		}

		Material mat = null;

		// A named material is applied before the materials are collected; a failed lookup only
		// logs and keeps the prefab's own materials.
		if (!string.IsNullOrEmpty(newMat))
		{
			mat = AssetManager.GetAsset<Material>(newMat);
			if(mat != null)
			{
				modelRenderer.material = mat;
			}
			else
			{
				GeneratedPlugin.DebugLogError("AssetManager look up failed! Could not find material \""+newMat+"\"");
			}
		}

		materials.AddRange(modelRenderer.materials);
		// Adds one CombineInstance per submesh, matching the materials added just before.
		for(int i = 0; i < modelRenderer.sharedMesh.subMeshCount; ++i)
		{
			CombineInstance combine;
			combine = new CombineInstance();
			combine.mesh = modelRenderer.sharedMesh;
			combine.subMeshIndex = i;
			combineInstances.Add(combine);
		}
		
		foreach(Transform currentBone in modelRenderer.bones)
		{
			foreach(Transform newBone in transforms)
			{
				if(newBone.name == currentBone.name)
				{
					bones.Add(newBone);
					break;
				}
			}
		}

		//hide and kill the now merged rig
		Destroy(modelGo);
	}
}
