/*
 * Repeatable marker attribute for types, members and fields; ManagedEntry.id carries it.
 */
using System;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
public class LockedInEditor : Attribute
{
	public LockedInEditor()
	{
	}
}
