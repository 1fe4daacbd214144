/*
 * Gameplay screen built on BaseScreenGameplay, with a static setter that ignores its value.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenGameplay : BaseScreenGameplay {
    public ScreenGameplay() {
    }

    public static bool isTournament {
        set {}
    }
}
