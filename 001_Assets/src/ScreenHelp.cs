/*
 * Help menu in which four buttons each open a help sub-screen: controls, scoring, levelling and
 * daily races. Every spawn adds the click handlers with +=, and the matching -= in OnDespawn keeps
 * a screen that is spawned again from running each callback more than once.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ScreenHelp : PoolScreen {
    public QUALARAButton buttonControls;
    public QUALARAButton buttonScoring;
    public QUALARAButton buttonLevelling;
    public QUALARAButton buttonDailyRaces;

    public ScreenHelp() {
    }

    public override void OnScreenSpawn() {
        buttonControls.clickCallback += Controls;
        buttonScoring.clickCallback += Scoring;
        buttonLevelling.clickCallback += Levelling;
        buttonDailyRaces.clickCallback += dailyRaces;
    }

    public override void OnDespawn() {
        buttonControls.clickCallback -= Controls;
        buttonScoring.clickCallback -= Scoring;
        buttonLevelling.clickCallback -= Levelling;
        buttonDailyRaces.clickCallback -= dailyRaces;
    }

    /// <summary>
    /// Each handler opens its screen with the same two flags, so all four sub-screens are opened
    /// the same way.
    /// </summary>
    private void Controls() {
        ScreenStack.ChangeScreen<ScreenHelpControls>(true, true);
    }

    private void Scoring() {
        ScreenStack.ChangeScreen<ScreenHelpScoring>(true, true);
    }

    private void Levelling() {
        ScreenStack.ChangeScreen<ScreenHelpLevelling>(true, true);
    }

    private void dailyRaces() {
        ScreenStack.ChangeScreen<ScreenHelpDailyRaces>(true, true);
    }
}
