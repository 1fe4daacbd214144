/*
 * A second help screen that adds nothing to ScreenHelpBase.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenStatHelp2 : ScreenHelpBase {



}
