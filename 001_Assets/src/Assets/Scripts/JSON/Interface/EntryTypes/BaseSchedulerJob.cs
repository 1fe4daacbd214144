/*
 * Declares a scheduled job: its name, its start date, and whether it repeats and after how many
 * days.
 */
using UnityEngine;

[AddComponentMenu("")]
public abstract class BaseSchedulerJob : PoolJson {
  
  [DefaultNameField]
  [JsonDataField(true)]
  public string job;
  
  [DateTimeField]
  [JsonDataField(true)]
  public string startDate;

  [JsonDataField("false", true)]
  public bool repeating;

  [JsonDataField("1", true)]
  public int repeatAfterDays;
}
