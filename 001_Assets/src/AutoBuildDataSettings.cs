/*
 * Serializable array of auto build settings, marked for JSON data wrapping.
 */
using System;

[Serializable]
[JsonDataWrapper]
public class AutoBuildDataSettings
{
    public AutoBuildSetting[] entries;
}
