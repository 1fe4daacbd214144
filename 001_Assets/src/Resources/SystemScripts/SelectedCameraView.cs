using UnityEngine;

// Selects a camera and permanently displays its view, removing the need to play to see the camera's view of the world

[AddComponentMenu("Miscellaneous/Selected Camera View")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]	// Run the script inside the editor
public class SelectedCameraView : MonoBehaviour {
	
	public bool showScenePreview = false;				// Show a large camera preview inside the editor Scene window
	public bool showInspectorPreview = true;			// Show a smaller camera preview inside the editor Inspector
	public float scenePreviewScale = 0.2f;				// Scale the camera preview window inside the editor Scene window
	
	Rect viewRect = new Rect(0,0,100,100);	
	public Rect sceneRect = new Rect (0,0,200,150);
	
	public aspectRatioEnum aspectRatio = aspectRatioEnum.Ratio_16_by_9;		// Aspect ratio applied to the camera preview
	
	public void InspectorUpdate(Rect newRect){
		viewRect = UpdateRect(newRect);
	}
	
	Rect UpdateRect(Rect newRect){		// Apply the selected aspect ratio
		
		float newHeight = 0;
		float biggestDim = newRect.width > newRect.height ? newRect.width : newRect.height;
		switch (aspectRatio){
		case aspectRatioEnum.Ratio_4_by_3:
			newHeight = biggestDim * 0.75f;
			break;
		case aspectRatioEnum.Ratio_16_by_9:
			newHeight = biggestDim * 0.5625f;
			break;
		case aspectRatioEnum.Ratio_16_by_10:
			newHeight = biggestDim * 0.625f;
			break;
		}
		
		if (newRect.width > newRect.height){
			newRect.height = newHeight;
		}else{
			newRect.width = newHeight;
		}
		return newRect;
	}
	
	
	public void SceneUpdate(){
		sceneRect.width = (Camera.current.pixelWidth - 20) * scenePreviewScale;
		sceneRect.height = 0;
		sceneRect = UpdateRect(sceneRect);
	}	
	
	public Rect GetRect()
	{
		return viewRect;
	}
}
