/*
 * Serializable pair of a bundle name and its integer version.
 */
using System;

[Serializable]
public class BundleItem
{
    public string name;
    public int version;
}
