using System.Collections.Generic;
using UnityEngine;

// Which tuning data the game reads from the BigDB table "TuningData" at log-in (keys, entry types, where the
// results go), and which JSON folders the admin tools push back to it.
public class JsonCommonOptions : ScriptableObject {

  public virtual List<TuningDataLoadSetting> GetLoadSettingList(){
    var options = GlobalOptions.instance;
    var loadSettings = new List<TuningDataLoadSetting>();
    loadSettings.Add(new TuningDataLoadSetting(typeof(GameSettingsEntry), "GameSettings", false, options.gameSettingsFolderRef, o => BaseGame.GameSettings = (GameSettingsEntry)o));
    loadSettings.Add(new TuningDataLoadSetting(typeof(RemoteVersionEntry), "RemoteVersion", false, options.remoteVersionFolderRef, o => BaseGame.RemoteVersion = (RemoteVersionEntry)o));
    loadSettings.Add(new TuningDataLoadSetting(typeof(GameModeEntry), "GameModes", true, options.gameModeFolderRef, o => BaseGame.GameModes = (List<GameModeEntry>)o));
    loadSettings.Add(new TuningDataLoadSetting(typeof(AchievementEntry), "Achievements", true, options.achievementFolderRef, o => BaseGame.Achievements = (List<AchievementEntry>)o));
    loadSettings.Add(new TuningDataLoadSetting(typeof(ChallengeEntry), "Challenges", true, options.challengeFolderRef, o => BaseGame.Challenges = (List<ChallengeEntry>)o));
    return(loadSettings);
  }

  public virtual List<JsonSyncSetting> GetSyncSettingsList() {
    var options = GlobalOptions.instance;
    var syncSettings = new List<JsonSyncSetting>();
    syncSettings.Add(new JsonSyncSetting(typeof(SharedGameData.GameSettingsServerData), "TuningData", "GameSettings", options.gameSettingsFolderRef, GameSettingsEntry.GeneratedHashCode));
    syncSettings.Add(new JsonSyncSetting(typeof(SharedGameData.RemoteVersionServerData), "TuningData", "RemoteVersion", options.remoteVersionFolderRef, RemoteVersionEntry.GeneratedHashCode));
    syncSettings.Add(new JsonSyncSetting(typeof(SharedGameData.AchievementServerData), "TuningData", "Achievements", options.achievementFolderRef, AchievementEntry.GeneratedHashCode));
    return syncSettings;
  }
}
