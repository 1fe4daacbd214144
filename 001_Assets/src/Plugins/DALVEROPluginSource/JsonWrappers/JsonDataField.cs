/*
 * Property attribute carrying a default string and a database-field flag. The parameterless
 * constructor sets the default to empty; the bool-only constructor leaves it null.
 */
using UnityEngine;

public sealed class JsonDataField : PropertyAttribute
{
	public string defaultValue;
	public bool isDatabaseField;

	public JsonDataField()
	{
		defaultValue = string.Empty;
		isDatabaseField = false;
	}

	public JsonDataField(string defaultValue)
	{
		this.defaultValue = defaultValue;
	}

	public JsonDataField(bool isDatabaseField)
	{
		this.isDatabaseField = isDatabaseField;
	}

	public JsonDataField(string defaultValue, bool isDatabaseField)
	{
		this.defaultValue = defaultValue;
		this.isDatabaseField = isDatabaseField;
	}
}
