/*
 * Declares a help screen type that inherits all its behavior from ScreenHelpBase.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenBuffHelp : ScreenHelpBase
{
}
