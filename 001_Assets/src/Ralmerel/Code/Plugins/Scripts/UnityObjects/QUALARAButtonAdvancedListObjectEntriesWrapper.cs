/*
 * Serializable wrapper holding one QUALARAButtonAdvancedListObjectEntries object in its data
 * field.
 */
using System;

[Serializable]
public class QUALARAButtonAdvancedListObjectEntriesWrapper : JsonWrapper
{
	public QUALARAButtonAdvancedListObjectEntries data;
}
