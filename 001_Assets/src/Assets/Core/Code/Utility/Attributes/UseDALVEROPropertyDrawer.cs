/*
 * Attribute that names a drawer type by string for a class, field or property, once per target.
 */
using UnityEngine;
using System;

[AttributeUsage( 
    AttributeTargets.Class | 
     AttributeTargets.Field |
    AttributeTargets.Property,
    AllowMultiple = false)]
public class UseDALVEROPropertyDrawer : System.Attribute
{
    public string typeName;

    public UseDALVEROPropertyDrawer( string typeName ){
        this.typeName = typeName;
    }
}
