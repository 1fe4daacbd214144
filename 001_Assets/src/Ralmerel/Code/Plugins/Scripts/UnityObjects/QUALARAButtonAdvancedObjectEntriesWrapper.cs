/*
 * Serializable wrapper holding one QUALARAButtonAdvancedObjectEntries object in its data field.
 */
using System;

[Serializable]
public class QUALARAButtonAdvancedObjectEntriesWrapper : JsonWrapper
{
	public QUALARAButtonAdvancedObjectEntries data;
}
