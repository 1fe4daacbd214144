/*
 * Attribute carrying per-class export options: a prefab name plus switches for generating JSON and
 * server data files and for alphabetical sorting, all true by default. The first constructor sets
 * prefabName to empty; exportFields, includePrivateFields and nonAllocating are set only as named
 * arguments and default to false.
 */
using System;

public sealed class JsonDataClass : System.Attribute
{
	public string prefabName;
	public bool generateJsonDataFile = true;
	public bool generateServerDataFile = true;
	public bool sortAlphaBetically = true;
	public bool exportFields, includePrivateFields, nonAllocating;

	public JsonDataClass(bool generateJsonDataFile = true, bool generateServerDataFile = true, bool sortAlphaBetically = true)
	{
		prefabName = string.Empty;
		this.generateJsonDataFile = generateJsonDataFile;
		this.generateServerDataFile = generateServerDataFile;
		this.sortAlphaBetically = sortAlphaBetically;
	}

	public JsonDataClass(string prefabName, bool generateJsonDataFile = true, bool generateServerDataFile = true, bool sortAlphaBetically = true)
	{
		this.prefabName = prefabName;
		this.generateJsonDataFile = generateJsonDataFile;
		this.generateServerDataFile = generateServerDataFile;
		this.sortAlphaBetically = sortAlphaBetically;
	}
}
