/*
 * Serializable wrapper that holds one DebugMenuInfoElementEntries object in its data field.
 */
using System;

[Serializable]
public class DebugMenuInfoElementEntriesWrapper : JsonWrapper
{
	public DebugMenuInfoElementEntries data;
}
