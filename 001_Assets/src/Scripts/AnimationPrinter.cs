/*
 * Draws a debug readout on every GUI pass. It shows the object's name, then, for each playing
 * animation state, its name tinted from red to green by its weight, followed by lines for time,
 * speed and weight.
 */
using UnityEngine;


// A small script to help you debug your animations by showing how far in and how much weight each animation has.
public class AnimationPrinter : MonoBehaviour
{

    void OnGUI()
    {
        Rect labelRect = new Rect( 50f, 50f, 500f, 200f );
		GUI.Label(labelRect, transform.name );
		labelRect.y += 20; labelRect.x += 20;

        // Loops over the states of the legacy Animation component; states that are not playing are
        // skipped and take no screen space.
        foreach( AnimationState state in animation )
        {
            bool playing = animation.IsPlaying( state.name );
            if( !playing )
                continue;

            // GUI.color is not reset afterwards, so the tint also applies to the detail lines
            // below and to any later GUI drawing.
            GUI.color = Color.Lerp( Color.red, Color.green, state.weight );
            GUI.Label( labelRect, state.name );

            Rect stateDescriptionRect = labelRect;
            stateDescriptionRect.x += 20; stateDescriptionRect.y += 20;

            if( playing )
            {
                // Progress is time divided by length; for example, a time of 0.5 with a length of
                // 2 shows about 25%.
                GUI.Label( stateDescriptionRect, "Time: " + state.time.ToString("n4") + " / " + state.length.ToString("n4") + "  (" + (state.time / state.length).ToString("p2") + ")" );
                stateDescriptionRect.y += 20;
                GUI.Label( stateDescriptionRect, "Speed: " + state.speed.ToString("n4") );
                stateDescriptionRect.y += 20;
                GUI.Label( stateDescriptionRect, "Weight: " + state.weight.ToString("n4") );
            }

			// The next state starts 20 pixels below its last detail line, so each state's block
			// takes 80 pixels.
			labelRect.y = stateDescriptionRect.y + 20;
        }
    }
}
