/*
 * Sealed property attribute whose presence is its only content.
 */
using UnityEngine;

public sealed class HideInJsonDataEditor : PropertyAttribute
{
}
