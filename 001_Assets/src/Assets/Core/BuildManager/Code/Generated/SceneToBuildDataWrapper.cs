/*
 * Serializable JsonWrapper subclass holding one SceneToBuildData value in its data field.
 */
using System;
[Serializable]
public class SceneToBuildDataWrapper : JsonWrapper
{
    public SceneToBuildData data;
}
