/*
 * Serializable base for entries JsonManager catalogues by integer id.
 */
using System;

[Serializable]
public class ManagedEntry
{
	[LockedInEditor]
	public int id;

	[DefaultNameField]
	public string displayName = string.Empty;
}
