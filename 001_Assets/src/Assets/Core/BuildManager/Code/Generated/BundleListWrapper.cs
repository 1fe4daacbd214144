/*
 * Serializable JsonWrapper subclass holding one BundleList value in its data field.
 */
using System;

[Serializable]
public class BundleListWrapper : JsonWrapper
{
    public BundleList data;
}
