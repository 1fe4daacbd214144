/*
 * Wraps a RemoteVersionEntries payload as the data field of a JsonWrapper.
 */
using System;

[System.Serializable]
public class RemoteVersionEntriesWrapper : JsonWrapper {
  public RemoteVersionEntries data;
}
