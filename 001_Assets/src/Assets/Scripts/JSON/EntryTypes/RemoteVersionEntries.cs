/*
 * Holds an array of remote version entries and, on save, sorts them by display name, breaking ties
 * by id.
 */
using System;

[System.Serializable]
[JsonDataWrapper]
public class RemoteVersionEntries  {
  public RemoteVersionEntry[] entries;

  public void OnSave() {
    if (entries != null) {
      Array.Sort(entries, (RemoteVersionEntry a, RemoteVersionEntry b) => { int result = String.Compare(a.displayName, b.displayName); if (result == 0) result = a.id.CompareTo(b.id); return result; });
    }
  }
}
