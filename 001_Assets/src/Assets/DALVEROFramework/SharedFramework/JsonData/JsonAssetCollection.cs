/*
 * Keeps JsonFolder assets and their paths in parallel lists, where paths[i] belongs to folders[i].
 * UpdateAsset adds or re-paths a folder, then re-sorts both lists by descending priority, and
 * GetAssets joins each folder's dataList in that order.
 */
using UnityEngine;
using System.Collections.Generic;

public class JsonFolderCollection : ScriptableObject
{
	public List<string> paths = new List<string>();
	public List<JsonFolder> folders = new List<JsonFolder>();

	public List<Object> GetAssets()
	{
		var jsonAssets = new List<Object>();
		for (int i = 0; i < folders.Count; i++) {
			var folder = folders[i];
			if (folder == null) {
				GeneratedPlugin.DebugLogError("Unexpected null folder");
				continue;
			}
			jsonAssets.AddRange(folder.dataList);
		}
		return jsonAssets;
	}

	public void UpdateAsset(JsonFolder folder, string path)
	{
		int index = folders.IndexOf(folder);
		if (index >= 0) {
			paths[index] = path;
		} else {
			paths.Add(path);
			folders.Add(folder);
		}
		// Records each folder's path before sorting so that paths can be rebuilt in the new folder
		// order and stay aligned with folders.
		var pathOf = new Dictionary<JsonFolder, string>();
		for (int i = 0; i < folders.Count; i++) {
			pathOf[folders[i]] = paths[i];
		}
		folders.Sort((a, b) => b.priority.CompareTo(a.priority));
		paths.Clear();
		for (int i = 0; i < folders.Count; i++) {
			paths.Add(pathOf[folders[i]]);
		}
	}

	public void DeleteAsset(string path)
	{
		int index = paths.IndexOf(path);
		if (index >= 0) {
			paths.RemoveAt(index);
			folders.RemoveAt(index);
		}
	}
}
