/*
 * Sizes the QUALARAImage on the same object to the preview bounds of the QUALARAText on its
 * parent, plus extra width and height, and moves it to the text's anchor offset. Start finds both
 * components, logging an error for a missing one, and sets the image anchor to middle centre.
 * Update also runs in the editor and skips all work until the bounds or padding change.
 */
using UnityEngine;


[ExecuteInEditMode]
[AddComponentMenu("")]
[RequireComponent(typeof(QUALARAImage))]
public class QUALARAImageControlForText : MonoBehaviour
{
	public Rect textRect;
	private Rect oldRect;
	public float additionalWidthX = 0f;
	/// <summary>
	/// Cached values from the last resize, compared in Update to detect changes.
	/// </summary>
	private float oldadditionalWidthX;
	public float additionalWidthY = 0f;
	private float oldadditionalWidthY;

	[HideInInspector]
	public QUALARAImage image;
	
	[HideInInspector]
	public QUALARAText text;
	
	public void Start()
	{
        if(image == null)
	    {
 			image = (QUALARAImage) GetComponent(typeof(QUALARAImage));
 			if (image == null) GeneratedPlugin.DebugLogError("There should be a QUALARAImage!");
 			image.anchorFrom = TextAnchor.MiddleCenter;
		}
		
		if(text == null) {
			Transform parent = transform.parent;
			if (parent == null) {
				GeneratedPlugin.DebugLogError("There should be a parent with QUALARAText component!");
				// Returning leaves text null, so Update does nothing from then on.
				return;
			}
			text = (QUALARAText) parent.GetComponent(typeof(QUALARAText));
		 	if (text == null) {
		 		GeneratedPlugin.DebugLogError("There should be a parent with QUALARAText component!");
		 		return;
		 	}
		}
	}	
	

	public void Update()
	{
		if(text == null || image == null)
			return;
			
		textRect = text.GetPreviewBounds();

		// Resizes only on change: bounds 100 by 30 with additionalWidthX 20 and additionalWidthY
		// 10 give an image of 120 by 40.
		if (textRect == oldRect && oldadditionalWidthX == additionalWidthX && oldadditionalWidthY == additionalWidthY) { return; }
		oldadditionalWidthX = additionalWidthX;
		oldadditionalWidthY = additionalWidthY;
		oldRect = textRect;
		float width = textRect.width + additionalWidthX;
		float height = textRect.height + additionalWidthY;
		
		image.SetWidth(width);
		image.SetHeight(height);
		Vector2 offset = text.GetAnchorFromOffset();
		// Keeps the image's current z, so only x and y follow the text anchor.
		image.transform.localPosition = new Vector3(offset.x, offset.y, image.transform.localPosition.z);
	}
}
