using UnityEngine;

//doda nowy element w menu komponentów - Unity Menu

[AddComponentMenu("FX/Animating Texture")]



public class Animating_Texture_Script : MonoBehaviour
{
	
	public float startFrame = 0.0f;
	/// <summary>
	/// Reversed index can equal the frame count; the start-frame modulo wraps it to 0.
	/// </summary>
	public bool reverse;
    public float uvAnimationTileX = 4.0f; //Here you can place the number of columns of your sheet.
    public float uvAnimationTileY = 2.0f; //Here you can place the number of rows of your sheet.
    public float framesPerSecond = 10.0f;
	
    // Every frame we calculate the new tiling sample, so that we offset the current frame. That current frame
    // can be calcuated using the Unity3D standard property, Time.time, and using the frames per second to know when
    // we have to update to the next frame.
    
	
	void Update() {
		
		
		// With a 4x2 sheet at 10 fps, time 1.25 gives 12.5, which wraps to 4.5 and floors to frame
		// 4: column 0, row 1, offset (0, 0), scale (0.25, 0.5).
		float index = (Time.time * framesPerSecond);
    	// the repeat property of a material would repeat the texture over and over, so lets clamp it
    	index = index % (uvAnimationTileX * uvAnimationTileY);
		
		//make the animation go in reverse
		if(reverse)
			index = (uvAnimationTileX * uvAnimationTileY ) - index;
		
		//set the start frame
		index = (index+startFrame) % (uvAnimationTileX * uvAnimationTileY);
        // clamp it so it doesn't crash
        index = Mathf.Floor(Mathf.Max(0, Mathf.Min(uvAnimationTileX*uvAnimationTileY-1,index)));
	   
        // size of every tile
        Vector2 size = new Vector2 (1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
	   
        // split into horizontal and vertical index
        float uIndex = index % uvAnimationTileX;
        float vIndex = Mathf.Floor(index / uvAnimationTileX);
	   
        // build offset
        // v coordinate is the bottom of the image in opengl/directx, so we need to invert it.
        Vector2 offset = new Vector2 (uIndex * size.x, 1.0f - size.y - vIndex * size.y);
       
		// Reading renderer.material gives this renderer its own material instance, so objects
		// sharing the material keep their offset.
		renderer.material.SetTextureOffset("_MainTex", offset);
        renderer.material.SetTextureScale("_MainTex", size);

    }
    
}
