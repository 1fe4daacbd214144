/*
 * Holds the data for one remote version record and copies it onto a pooled RemoteVersion prefab
 * instance. Every spawn and stub call passes the fixed prefab name to the base-class overloads.
 * PopulatePrefab then writes enableSync and jsonVersion onto the spawned object's component, so
 * both fields must be set before that call.
 */
using System;

// RemoteVersionEntry Class
[System.Serializable]
public class RemoteVersionEntry : JsonToMonoEntry {

  // Prefab Name
  public const string prefabName = "RemoteVersion";

  /* BEGIN GENERATED REQUIRED BY RemoteVersionEntry */
  public const int GeneratedHashCode = 1438394796;
  [JsonDataField(true)]
  public bool enableSync = false;

  [JsonDataField(true)]
  public int jsonVersion = 0;
  // Remote Version Entry
  public RemoteVersionEntry() { }
  /* END GENERATED REQUIRED BY RemoteVersionEntry */

  public override string GetPrefabName() {
    return prefabName;
  }

  public override PoolRef SpawnPrefab() {
    return SpawnPrefab(GetPrefabName(), UnityEngine.Vector3.zero, default(UnityEngine.Quaternion), null);
  }

  public override PoolRef SpawnPrefab(UnityEngine.Vector3 position, UnityEngine.Quaternion rotation = default(UnityEngine.Quaternion), UnityEngine.Transform parent = null) {
    return SpawnPrefab(GetPrefabName(), position, rotation, parent);
  }
  public override PoolRef StubPrefab() {
    return StubPrefab(GetPrefabName());
  }

  /// <summary>
  /// The GameObject must carry a RemoteVersion component, because the cast result is used directly.
  /// </summary>
  public override void PopulatePrefab(UnityEngine.GameObject go) {
    RemoteVersion mono = (RemoteVersion)go.GetComponent(typeof(RemoteVersion));

    mono.enableSync = enableSync;
    mono.jsonVersion = jsonVersion;
  }
}
