/*
 * Help-style screen whose back button opens ScreenSkiierOrSnowboarder as the next step.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenFirstRunComplete : ScreenHelpBase {
    public ScreenFirstRunComplete() {
    }

    public override void backButtonClicked () {
		ScreenStack.ChangeScreen<ScreenSkiierOrSnowboarder> (true, true);
	}
}
