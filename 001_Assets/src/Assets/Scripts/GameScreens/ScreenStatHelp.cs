/*
 * Declares no members, so it behaves exactly as ScreenHelpBase does.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenStatHelp : ScreenHelpBase {



}
