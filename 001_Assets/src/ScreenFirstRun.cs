/*
 * Subclasses ScreenHelpBase without adding any behavior, and is kept out of Unity's Add Component
 * menu.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenFirstRun : ScreenHelpBase {
    public ScreenFirstRun() {
    }
}
