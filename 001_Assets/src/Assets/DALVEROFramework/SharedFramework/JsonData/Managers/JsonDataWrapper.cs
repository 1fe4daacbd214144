/*
 * Sealed marker attribute with no members of its own.
 */
using System;

public sealed class JsonDataWrapper : System.Attribute
{
}
