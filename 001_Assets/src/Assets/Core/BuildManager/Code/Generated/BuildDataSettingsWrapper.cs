/*
 * Serializable JsonWrapper subclass holding one BuildDataSettings value in its data field.
 */
using System;

[Serializable]
public class BuildDataSettingsWrapper : JsonWrapper
{
    public BuildDataSettings data;
}
