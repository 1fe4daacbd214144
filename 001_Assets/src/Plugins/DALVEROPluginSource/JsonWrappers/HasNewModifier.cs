/*
 * Sealed property attribute with no members of its own.
 */
using UnityEngine;

public sealed class HasNewModifier : PropertyAttribute
{
}
