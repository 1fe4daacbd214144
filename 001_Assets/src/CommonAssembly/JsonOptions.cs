/*
 * Extends the common JSON options: it reuses the base load settings unchanged and appends one sync
 * setting for scheduler job data to the base sync list.
 */
using System.Collections.Generic;

public class JsonOptions : JsonCommonOptions {
		
	private static JsonOptions _instance;
	
	public new static JsonOptions instance {
		get {
			if(_instance == null) {
        var type = typeof(JsonOptions);
				_instance = Util.ResourcesLoad(typeof(JsonOptions).Name, type) as JsonOptions;
				if(_instance == null) {
				}
			}
			return _instance;
		}
	}  
	
  public override List<TuningDataLoadSetting> GetLoadSettingList(){
    var loadSettings = base.GetLoadSettingList();
    return(loadSettings);
  }

  public override List<JsonSyncSetting> GetSyncSettingsList() {
    var syncSettings = base.GetSyncSettingsList();

    // Reading GlobalOptions.instance here loads that object if it is not loaded yet.
    syncSettings.Add(new JsonSyncSetting(typeof(SharedGameData.SchedulerJobServerData), "TuningData", "SchedulerJobs", GlobalOptions.instance.schedulerJobsFolderRef, -1824588963));
    return syncSettings;
	}
}
