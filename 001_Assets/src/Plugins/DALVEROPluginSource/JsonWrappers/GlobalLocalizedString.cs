/// <summary>
/// GlobalManagedEntry attribute storing a default string value given at construction.
/// </summary>
public class GlobalLocalizedString : GlobalManagedEntry
{
	public string defaultValue;

	public GlobalLocalizedString(string defaultValueIn)
	{
		defaultValue = defaultValueIn;
	}
}
