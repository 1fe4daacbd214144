/*
 * Marker attribute for one field or property; it carries no data.
 */
using System;
using UnityEngine;

[AttributeUsage(
    AttributeTargets.Field |
    AttributeTargets.Property,
    AllowMultiple = false)]
public class DefaultNameField : Attribute
{

}
