/*
 * Lazily loads and caches the one GlobalPoolSoundData object from JsonManager, retrying on each
 * access while the result is null.
 */
using UnityEngine;

[System.Serializable]
[JsonDataWrapper]
public class GlobalPoolSoundData : GlobalCommonPoolSoundData
{
  
  private static GlobalPoolSoundData _instance = null;
  public static GlobalPoolSoundData instance {
    get {
      if( _instance == null){
        _instance = JsonManager.GetJsonData(typeof(GlobalPoolSoundData)) as GlobalPoolSoundData;
      }
      return(_instance);
    }
  } 
}
