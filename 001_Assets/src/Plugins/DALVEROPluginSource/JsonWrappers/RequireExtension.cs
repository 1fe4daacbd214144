using System;

/*
 * Using this attribute will restrict the drag and drop to only assets with the given extension.
 */

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
public class RequireExtension : Attribute
{
	public string extension;

	public RequireExtension(string extensionIn)
	{
		extension = extensionIn;
	}
}
