/*
 * Links a slider to a vertical QUALARAList in both directions: dragging the slider scrolls the
 * list, and the list's scroll callback moves the slider. Init runs only once, hides the slider
 * whenever the list's content fits inside its collider, and routes mouse-wheel input to list
 * scrolling.
 */
using UnityEngine;

[AddComponentMenu("")]
public class QUALARAListSlider : QUALARASlider
{
	public QUALARAList list;
	public QUALARAButton button;
		
	private bool initialized = false;
	public override void Start()
	{
		base.Start();
		Init();
	}
	
	public void Init()
	{
		if(initialized)
			return;
		
		initialized = true;
		if(list == null)
		{
			GeneratedPlugin.DebugLogError("QUALARAListSlider requires a list!");
		}
		
		if(Application.isPlaying && list != null)
		{
			// don't support horizontal at the moment
			if(list.scrollDirection != QUALARAListDirection.Vertical)
			{
				GeneratedPlugin.DebugLogError("QUALARAList only supports scrollbars with vertical lists!");
				
			}
			else
			{			
				// hide scrolling if not needed
				ShowScrollbarIfEnoughData();
				// Visibility is checked again whenever list elements change, because the content
				// height may have changed.
				list.QUALARAListElementsModified += ShowScrollbarIfEnoughData;
				
				// mouse wheel
	            SetMouseWheelUpCallback( () => {
					// Both wheel directions use the signed axis value, so the same expression
					// scrolls either way.
					list.ScrollAmount(InputEx.GetAxis("Mouse ScrollWheel") * 5);
				});
	            SetMouseWheelDownCallback( () => {
					list.ScrollAmount(InputEx.GetAxis("Mouse ScrollWheel") * 5);
				});
				
				// set initial slider pos
				SetScrollValue(1.0f, true);
			
				// set callback for dragging
				SetSlidingCallback( OnScrollSlide );
				
				// callback for list
				list.scrollCallback = OnScrollList;
				
			}
		}
	}
	
	private void ShowScrollbarIfEnoughData()
	{	
		// Extents are half-sizes, so doubling gives the full content height to compare with the
		// visible collider height.
		float totalDataHeight = list.boundsObject.bounds.extents.y * 2f;
		float dataHeight = list.collider.bounds.size.y;
		
		
		this.gameObject.SetActive(totalDataHeight > dataHeight);
	}
	
	private void OnScrollSlide()
	{
		list.ScrollTo(GetScrollValue());
	}
	
	public void OnScrollList()
	{
		bool anyDataToShow = false;
		float totalDataHeight = list.boundsObject.bounds.extents.y * 2f;
		float dataHeight = list.collider.bounds.size.y;
		
		float listBoundsTopEdge = (list.boundsObject.bounds.center.y - list.boundsObject.bounds.extents.y);
		float listColliderTopEdge = (list.collider.bounds.center.y - list.collider.bounds.size.y * 0.5f);
		
		if(totalDataHeight > dataHeight)
		{
			// For example, content 300, view 100 and edge offset 50 give 50/200 = 0.25. The guard
			// above prevents a zero or negative divisor.
			SetScrollValue(Mathf.Clamp01((listColliderTopEdge-listBoundsTopEdge)/(totalDataHeight - dataHeight)), false);
			anyDataToShow = true;
		}
		
		SetDisabled(!anyDataToShow);
		
		if(button != null)
		{
			button.SetDisabled(!anyDataToShow);
		}
	}

}
