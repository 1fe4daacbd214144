/*
 * Shows animation debug text for the skater the main camera follows. StoreDebugAnimationStatesInfo
 * snapshots the active animation states, and OnGUI draws that snapshot with the state and turning
 * values.
 */
using UnityEngine;

[RequireComponent(typeof(Skater))]
public class DebugSkater : MonoBehaviour {
	public string[] debugAnimNames;
	
	private Skater skater;
	
	void Awake () {
		skater = GetComponent<Skater>();
	}

	void OnGUI () {
		// Turns itself off unless this object is the grandparent of the SkaterCam target; nothing
		// here turns it back on.
		if ( skater == null || Camera.main.GetComponent<SkaterCam>().target == null || Camera.main.GetComponent<SkaterCam>().target == null || transform != Camera.main.GetComponent<SkaterCam>().target.parent.parent)
		{
			enabled = false;
			return;
		}
		
		RenderAnimationStates();
	}

	public void StoreDebugAnimationStatesInfo(SkaterAnim skaterAnim)
	{
		int i = 0;
		// The array is sized to the clip count, but only states that are enabled, weighted and not
		// LocomotionSystem are written, from index 0, so later slots can stay null.
		debugAnimNames = new string[skaterAnim.objectToAnimate.animation.GetClipCount()];
		foreach (AnimationState _state in skaterAnim.objectToAnimate.animation)
        {
			if (_state.enabled && _state.weight != 0.0f && _state.name != "LocomotionSystem")
            {
				string n = _state.name;
				n += "      weight " + _state.weight + "      pct " + _state.normalizedTime;
				debugAnimNames[i] = n;
				i++;
			}
		}
	}
	
	public void RenderAnimationStates()
	{
		int i = 0;
		GUI.color = Color.red;
		GUI.Label (new Rect((Screen.width-400), 480, 400, 20), "state " + skater.lState);
		GUI.Label (new Rect((Screen.width-400), 500, 400, 20), "Carve " + skater.input.carveValue + " TurnCommit " + skater.riding.turnCommitment + " animCommit " + skater.animationComponent.interpolatedTurn);
		
		foreach (string animName in debugAnimNames)
        {
			// Lines stack 20 pixels apart from y 520, and the final State label sits below the
			// last one.
			GUI.Label (new Rect((Screen.width-500), 520+(20*i), 500, 20), animName);
			i++;
		}
		
		GUI.Label (new Rect((Screen.width-400), 520+(20*i), 400, 20), "State " + skater.lState);
	}
}
