/*
 * Component holding the sync flag and JSON version that RemoteVersionEntry copies onto it.
 */
using UnityEngine;
using SimpleJSON;

[JsonDataClass(true, true, true)]
[AddComponentMenu("")]
public class RemoteVersion : PoolJson {

  [JsonDataField("false", true)]
  public bool enableSync = false;

  [JsonDataField("0", true)]
  public int jsonVersion = 0;
}
