/*
 * Serializable JsonWrapper subclass holding one AutoBuildDataSettings value in its data field.
 */
using System;

[Serializable]
public class AutoBuildDataSettingsWrapper : JsonWrapper
{
    public AutoBuildDataSettings data;
}
