/*
 * Serializable array of build settings, marked for JSON data wrapping.
 */
using System;

[Serializable]
[JsonDataWrapper]
public class BuildDataSettings
{
    public BuildSetting[] entries;
}
