using UnityEngine;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

/// <summary>
/// Central calls in this file makes sure the Camera is set up and other elements are placed right.
/// It also detects which Mouse-controlled elements have what kind of status you call
/// </summary>
[
    AddComponentMenu(""),
	ExecuteInEditMode
]
public class QUALARASystem : MonoBehaviour
{
	// The standard depth is UI_WORLD_SCALE units, which gives us room left to load up to a full depth of UI_FULL_DEPTH
    public const float UI_WORLD_SCALE = 0.01f;
	public const float UI_FULL_DEPTH = 1000.0f;
	public const int MAX_NUM_CHARS = 1024;
	public const int MAX_NUM_LINES = 64;

	
	/// <summary>
	/// Contains the managed entry with all the build setting.
	/// </summary>
	[RequireType(typeof(BuildSetting))]
	public ManagedEntryRef test;
	public static bool simulateBuild;

    private static QUALARASystem _instance = null;
    private Camera _camera = null;

    private int oldScreenWidth;
    private int oldScreenHeight;

    private LayerMask _QUALARAMask = 0;

	// Last frame we checked the input. Each QUALARA that is not placed under the default QUALARASystem camera can
	// change the input, and it would be good to have up to date input once it its own Update routine is called
	private int lastUpdateFrame = 0;

    /// <summary>
    /// What should happen internally when a button is pressed for some time. This is system wide so that everything
    /// that reacts on PressAndHold is synchronized.
    /// </summary>
    public float pressAndHoldTime = 0.5f;
    public bool grayButtonsOnDisable = true;

    Camera lastMainCamera;

	public int guiWidth = 960;
	public int guiHeight = 640;
	
	internal float pixelWidth = 0.01f;
	internal float pixelHeight = 0.01f;

    public static float maxScale = 1.0f;

	QUALARAInputBase clickElementCurrent;
	QUALARAInputBase dragElementVerticalCurrent;
	QUALARAInputBase dragElementHorizontalCurrent;

	List<QUALARAInputBase> mouseElements = new List<QUALARAInputBase>();
	

	enum InputState
	{
		Nothing,
		HandleClickable,
		HandleDraggable,
	};
	
	InputState inputState = InputState.Nothing;
	Vector3 firstMouseLoc;

	QUALARAInputBase mouseOverClick;

	QUALARAInputBase lastClickElementCurrent;
	float lastClickTime;
	QUALARAInputBase activeClickable;
	QUALARAInputBase activeDraggable;
	QUALARAInputBase DraggableCandidateVertical;
	QUALARAInputBase DraggableCandidateHorizontal;

	const float DOUBLE_CLICK_TIME = 0.3f; //if less the DOUBLE_CLICK_TIME: then double click
	
	float pressAndHoldTimer = 0;

	public static int QUALARALayer
	{
		get { return LayerMask.NameToLayer("QUALARA"); }
	}
    /// <summary>
    /// This should just be used to create LayerMask.
    /// </summary>
    public LayerMask QUALARAMask
    {
        get
        {
            // Zero means the mask is not computed yet, so a zero result is recomputed on every
            // access.
            if ((int)_QUALARAMask == 0)
            {
                _QUALARAMask = (LayerMask)(1 << QUALARALayer);
                if ((int)_QUALARAMask == 0) GeneratedPlugin.DebugLogError("You need to have a QUALARA layer in tags");
            }
            return _QUALARAMask;
        }
    }
    public static int QUALARADropDownLayer
    {
        get { return LayerMask.NameToLayer("QUALARADropDown"); }
    }

    /// <summary>
    /// Return the singleton instance of the script
    /// </summary>
    public static QUALARASystem instance
    {
        get
        {
            // Created on first access if no instance exists in the scene.
            if (_instance == null)
            {
                _instance = Util.FindExpensivelyObjectOfType(typeof(QUALARASystem)) as QUALARASystem;
                // Did not exist? Instantiate a new one
                if (_instance == null)
                {
                    GameObject go = new GameObject("QUALARASystem", typeof(QUALARASystem));
                    _instance = go.GetComponent<QUALARASystem>();
                }
            }
            return _instance;
        }

        set { _instance = value; }
    }

    /// <summary>
    /// The Camera component, that will be used for rendering
    /// </summary>
    /// <value>The camera.</value>
    public Camera camera
    {
        get
        {
            if (_camera == null)
            {
                _camera = transform.GetComponent(typeof(Camera)) as Camera;
                if (_camera == null)
                {
                    _camera = gameObject.AddComponent(typeof(Camera)) as Camera;
                }
            }

            return _camera;
        }
    }

	// Update instance with the options, necessary for OnApplicationQuit to do save
	public void UpdateData()
	{
		if (QUALARASystemOptions.instance != null)
		{
			guiWidth = QUALARASystemOptions.instance.guiWidth;
			guiHeight = QUALARASystemOptions.instance.guiHeight;
			pressAndHoldTime = QUALARASystemOptions.instance.pressAndHoldTime;
			grayButtonsOnDisable = QUALARASystemOptions.instance.grayButtonsOnDisable;
		}
		else
		{
			GeneratedPlugin.DebugLogError("Internal UI error. Cannot find UI system options.");
		}
	}
	
	public bool MouseOverUI()
	{
		if (clickElementCurrent != null || dragElementVerticalCurrent != null || dragElementHorizontalCurrent != null)
			return true;
		
		return false;
	}
	
	void UpdateMouseElements()
	{
		Ray ray = camera.ScreenPointToRay(InputEx.mousePosition);

        RaycastHit[] hits = null; 
		
		mouseElements.Clear();

		if (mouseElements.Count < 1) {
			// Only the QUALARA layer is hit, within UI_FULL_DEPTH. Hits without a QUALARAInputBase
			// are dropped.
			hits = Physics.RaycastAll (ray, UI_FULL_DEPTH, QUALARAMask); 
			for (int i = 0; i < hits.Length; i++) {
				QUALARAInputBase b = (QUALARAInputBase)hits [i].collider.gameObject.GetComponent (typeof(QUALARAInputBase)); 

				if (b != null) {
					mouseElements.Add (b); 
				}
			}
		}
		
		// The sort order sets priority, since click and drag targets are taken from the front.
		mouseElements.Sort((c1, c2) => c1.Compare(c2));

		GetCurrentClickAndDragElements();
	}

	void GetCurrentClickAndDragElements() {
		clickElementCurrent = null;
		dragElementVerticalCurrent = null;
		dragElementHorizontalCurrent = null;

		// Only the three nearest hits after sorting are scanned. The first clickable ends the
		// scan, and the first vertical and first horizontal draggable found win, so one element
		// can be both the click and the drag target.
		for(int i=0; i < Mathf.Min(3,mouseElements.Count); ++i) {
			bool draggable = false;
			if (mouseElements[i].isDraggableVertical()) {
				if (dragElementVerticalCurrent == null) {
					dragElementVerticalCurrent = mouseElements[i];
				}
				draggable = true;
			}
			if (mouseElements[i].isDraggableHorizontal()){
				if (dragElementHorizontalCurrent == null) {
					dragElementHorizontalCurrent = mouseElements[i];
				}
				draggable = true;
			}
			
			if (mouseElements[i].isClickable()) {
				clickElementCurrent = mouseElements[i];
				break;
			}
			
			if (!draggable) GeneratedPlugin.DebugLogError(mouseElements[i]+"-QUALARAInputBase.inputFlags should have at least one flag set:Clickable,DraggableVertical,DraggableHorizontal");
		}
	}

	QUALARAInputBase GetFirstElement() {
		if (mouseElements.Count == 0) return null;

		return mouseElements[0];
	}

	QUALARAInputBase GetSecondElement() {
		if (mouseElements.Count <= 1) return null;
		
		return mouseElements[1];
	}

	public void CheckInput()
	{
		// Only the first call in a frame raycasts and advances the state machine. Later callers in
		// the same frame reuse that result, so no event fires twice per frame.
		if ((lastUpdateFrame) == Time.frameCount) return;
		lastUpdateFrame = Time.frameCount;
		
		bool consumeMouse = false;
		bool consumeWheel = false;

        UpdateMouseElements();

		switch (inputState)
		{
		case InputState.Nothing:
			CheckNothing(ref consumeMouse, ref consumeWheel);
			break;
		case InputState.HandleClickable:
			CheckClickable(ref consumeMouse, ref consumeWheel);
			break;
		case InputState.HandleDraggable:
			CheckDraggable(ref consumeMouse, ref consumeWheel);
			break;
		}
		
		if (consumeMouse)
		{
			InputEx.ConsumeMouseButtons();
		}

		if (consumeWheel)
		{
			InputEx.ConsumeMouseWheel();
		}
	}

	public void CheckNothing(ref bool consumeMouse, ref bool consumeWheel) {
		bool mouseDown = InputEx.GetMouseButtonDown(0);
		 
		HandleMouseOver(mouseDown);
		// Hover runs before press, so MouseLeave reaches the old element before the new one gets
		// MouseDown.
		consumeMouse |= HandleMouseDown(mouseDown);
        HandleScrollWheel(ref consumeWheel);
	}
		
	void HandleMouseOver(bool mouseDown) {
        // On touch devices, MouseLeave is a problem. When the finger moves over different elements,
        // we don't know where the user started their move, so mouse over is skipped on Android and iOS.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return;
        }

		// During a press frame MouseOver is not sent, yet mouseOverClick is still updated. That
		// element therefore gets no MouseOver until the hovered element changes again.
		if (clickElementCurrent != mouseOverClick) {
			if (mouseOverClick != null) mouseOverClick.DoEvent(QUALARAEvent.MouseLeave);
			if (clickElementCurrent != null && !mouseDown) {
				clickElementCurrent.DoEvent(QUALARAEvent.MouseOver);

				if (mouseOverClick != clickElementCurrent) clickElementCurrent.DoEvent(QUALARAEvent.NewMouseOver);
			}

			mouseOverClick = clickElementCurrent;
		}	
	}
	
	bool HandleMouseDown(bool mouseDown) {
		bool consumeMouse = false;

		if (mouseDown)
		{
			if (activeClickable!= null && activeClickable != clickElementCurrent) activeClickable.DoEvent(QUALARAEvent.FocusLost);

			lastClickElementCurrent = clickElementCurrent;
			activeClickable = clickElementCurrent;
			if (activeClickable != null) {
				activeClickable.DoEvent(QUALARAEvent.MouseDown);
				// The delay is read from the singleton so every element shares the same hold time.
				pressAndHoldTimer = instance.pressAndHoldTime;

				consumeMouse = true;
			}

			DraggableCandidateVertical = dragElementVerticalCurrent;
			// This is skipped when the candidate is also the clickable, so the same element never
			// gets MouseDown twice.
			if (DraggableCandidateVertical != null && activeClickable != DraggableCandidateVertical) {
				DraggableCandidateVertical.DoEvent(QUALARAEvent.MouseDown);

				consumeMouse = true;
			}

			DraggableCandidateHorizontal = dragElementHorizontalCurrent;
			if (DraggableCandidateHorizontal != null && activeClickable != DraggableCandidateHorizontal) {
				DraggableCandidateHorizontal.DoEvent(QUALARAEvent.MouseDown);

				consumeMouse = true;
			}

			firstMouseLoc = InputEx.mousePosition;
			inputState = InputState.HandleClickable;
		}

		return consumeMouse;
	}

    /// <summary>
    /// Needs to be handled seperately, as it is not connected to the click/drag
    /// </summary>
    /// <param name="consumeWheel">If set to <c>true</c> consume wheel.</param>
    void HandleScrollWheel(ref bool consumeWheel)
    {
        // Only the current vertical draggable receives the wheel, and the wheel is consumed only
        // if the event reports it used.
        if (dragElementVerticalCurrent != null)
        {
            float scroll = InputEx.GetAxis("Mouse ScrollWheel");

            if (scroll < 0.0f)
            {
                bool scrollUsed = dragElementVerticalCurrent.DoEvent(QUALARAEvent.ScrollDown);
                if (scrollUsed) consumeWheel = true;
            }
            else if (scroll > 0.0f)
            {
                bool scrollUsed = dragElementVerticalCurrent.DoEvent(QUALARAEvent.ScrollUp);
                if (scrollUsed) consumeWheel = true;
            }
        }
    }

	public void CheckClickable(ref bool consumeMouse, ref bool consumeWheel) {
		if (InputEx.GetMouseButton(0))
		{
			Vector3 deltaVec = firstMouseLoc - InputEx.mousePosition;
			deltaVec.x = Mathf.Abs(deltaVec.x);
			deltaVec.y = Mathf.Abs(deltaVec.y);
			// After dividing by Util.dpi, the threshold is 0.04 per dpi unit. With Util.dpi = 160
			// that is 6.4 pixels, so a 7-pixel move can start a drag.
			deltaVec /= Util.dpi;

			const float DRAGGING_DISTANCE = 0.04f;

			// Horizontal is tested first and wins ties (x >= y). The vertical branch never
			// compares against x, so without a horizontal candidate a mostly sideways move still
			// starts a vertical drag once y passes the threshold.
			if ((deltaVec.x > DRAGGING_DISTANCE) && (deltaVec.x >= deltaVec.y) && DraggableCandidateHorizontal != null)
			{
				consumeMouse = true;
				
                inputState = InputState.HandleDraggable;
				activeDraggable = DraggableCandidateHorizontal;
				DraggableCandidateHorizontal = null;
				DraggableCandidateVertical = null;
				// The pressed clickable gets MouseLeave and is cleared so that releasing produces
				// no Click. Clearing mouseOverClick makes HandleMouseOver send MouseOver again
				// after the drag.
				if (activeClickable != null) activeClickable.DoEvent(QUALARAEvent.MouseLeave);
				activeClickable = null;
				mouseOverClick = null;
				
				activeDraggable.DoEvent(QUALARAEvent.DragBegin);
			}
			else if ((deltaVec.y > DRAGGING_DISTANCE) && (DraggableCandidateVertical != null))
			{
				consumeMouse = true;
				
                inputState = InputState.HandleDraggable;
				activeDraggable = DraggableCandidateVertical;
				DraggableCandidateHorizontal = null;
				DraggableCandidateVertical = null;
				if (activeClickable != null) activeClickable.DoEvent(QUALARAEvent.MouseLeave);
				activeClickable = null;
				mouseOverClick = null;
				
				activeDraggable.DoEvent(QUALARAEvent.DragBegin);
			}

			// Are we moving over another clickable?
			if (lastClickElementCurrent != clickElementCurrent)
			{
				if (clickElementCurrent == activeClickable)
				{
					// Moved back onto us
					if (activeClickable != null) {
						consumeMouse = true;

						activeClickable.DoEvent(QUALARAEvent.MouseDown);
						pressAndHoldTimer = instance.pressAndHoldTime;
					}
				}
				else
				{
					// Moved over an other clickable
					if (activeClickable != null)
						activeClickable.DoEvent(QUALARAEvent.MouseLeave);
				}
			}
			// No changes, we are still pressing
			else if (activeClickable != null && clickElementCurrent == activeClickable)
			{
				consumeMouse = true;

				// PressAndHold fires once, because the timer stays at or below zero until the next
				// MouseDown resets it. With UIDeltaTime capped at 0.05, a 0.5 s hold needs at
				// least 10 frames.
				if (pressAndHoldTimer > 0.0f)
				{
					pressAndHoldTimer -= UIDeltaTime;
					if (pressAndHoldTimer <= 0.0f) activeClickable.DoEvent(QUALARAEvent.PressAndHold);
				}
			}

			lastClickElementCurrent = clickElementCurrent;
		}
		else
		{
			//not dragging if clicked on candidate, and then mouse button is released	
			if (DraggableCandidateHorizontal != null && activeClickable != DraggableCandidateHorizontal) {
				consumeMouse = true;
				
				DraggableCandidateHorizontal.DoEvent(QUALARAEvent.MouseUp);
				DraggableCandidateHorizontal = null;
			}

			if (DraggableCandidateVertical != null && activeClickable != DraggableCandidateVertical) {
				consumeMouse = true;

				DraggableCandidateVertical.DoEvent(QUALARAEvent.MouseUp);
				DraggableCandidateVertical = null;
			}
			
			#region Mouse Up
			
			if (clickElementCurrent != null && activeClickable == clickElementCurrent)   //if the mouse is released and we are clicking the same element(uielement),
			{
				consumeMouse = true;
				
				activeClickable.DoEvent(QUALARAEvent.MouseUp);

				// Handle normal click or double click

				if (Time.time - lastClickTime < DOUBLE_CLICK_TIME)
				{
					bool doubleClickUsed = clickElementCurrent.DoEvent(QUALARAEvent.DoubleClick);
					if (!doubleClickUsed) clickElementCurrent.DoEvent(QUALARAEvent.Click);
				}
				else
				{
					clickElementCurrent.DoEvent(QUALARAEvent.Click);
				}

				// This is set after single and double clicks alike, so a third quick click also
				// counts as a double click.
				lastClickTime = Time.time;
			}				
			
			#endregion Mouse Up
			
			inputState = InputState.Nothing;
		}
	}
	
	public void CheckDraggable(ref bool consumeMouse, ref bool consumeWheel) {
		if (!InputEx.GetMouseButton(0))
		{			
			// DragEnd is sent before MouseUp. activeDraggable is set whenever the state becomes
			// HandleDraggable.
			activeDraggable.DoEvent(QUALARAEvent.DragEnd);
			activeDraggable.DoEvent(QUALARAEvent.MouseUp);
			activeDraggable = null;
			inputState = InputState.Nothing;
		}
		else
		{
			consumeMouse = true;
		}
	}

	void Start( ) 
	{
		// Only the singleton survives scene loads, and any other copy removes its whole
		// GameObject.
		if (instance == this) 
		{
			DontDestroyOnLoad(this); 
		} 
		else 
		{
			DestroyImmediate(gameObject);
		}
	}

	void OnEnable ()
	{
		// Copies that are not the singleton skip setup, so the buffers are initialised by the
		// singleton only.
		if (instance != this) 
		{
			return;
        }
		
        UpdateData();
        HandleResolutionChanged();

		QUALARATextData.InitBuffers(MAX_NUM_CHARS, MAX_NUM_LINES);
    }
	
	public void Update()
	{
        // If camera has changed, or resolution, then reinit the camera
        if (lastMainCamera != Camera.main || oldScreenWidth != Screen.width || oldScreenHeight != Screen.height)
        {
            HandleResolutionChanged();
        }
					
		// ExecuteInEditMode also runs Update in the editor, and input is polled only in play mode.
		if(Application.isPlaying){
		    InputEx.UpdateInput();
        }
	}

    void HandleResolutionChanged()
    {
        UpdateCamera(camera.pixelWidth, camera.pixelHeight);

        Vector3 min = camera.ScreenToWorldPoint(new Vector3(0, 0, 0));
        Vector3 max = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth, camera.pixelHeight, 0));

        // These are world units per camera pixel. An orthographic size of 3.2 over 640 pixels
        // gives 6.4/640 = 0.01.
        pixelWidth = (max.x - min.x) / camera.pixelWidth;
        pixelHeight = (max.y - min.y) / camera.pixelHeight;

        oldScreenWidth = Screen.width;
        oldScreenHeight = Screen.height;

        lastMainCamera = Camera.main;
    }

    /// <summary>
    /// Sets up UI camera for a certain width and height, taking virtual GUI width/height into account
    /// </summary>
    /// <param name="cameraIn"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    public static void SetUpUICamera(Camera cameraIn, float width, float height)
    {
		float xOffset = 0.0f;
		float yOffset = 0.0f;
		
		// The 0.005 offset is half of UI_WORLD_SCALE, i.e. half a GUI unit.
		if (SystemInfo.graphicsDeviceVersion.StartsWith("Direct"))
		{
			// A skew fix
			xOffset += 0.005f;
			yOffset -= 0.005f;
		}

        cameraIn.transform.position = new Vector3(xOffset, yOffset, cameraIn.transform.position.z);

        // Unneded UI renderstates for speed
        cameraIn.clearFlags = CameraClearFlags.Depth;
        cameraIn.nearClipPlane = 0.0f;
        cameraIn.farClipPlane = 10;
        cameraIn.depth = 150.0f;
		cameraIn.orthographic = true;

		float guiAspect = (float)instance.guiWidth / (float)instance.guiHeight;
        float viewHeightAtUnitDepth = height * guiAspect;
        float screenAspect = width / height;

        maxScale = 1.0f;
        if (QUALARASystemOptions.instance.useMaxScale)
        {
            // Set MaxScale3D
            float dpi = Screen.dpi;
            if (dpi != 0.0f)
            {
                float widthInInches = Screen.width / dpi;
                float heightInInches = Screen.height / dpi;
                // The smaller of the width and height ratios is used, then clamped to [1,
                // maxScaleRatio]. A 20-inch-wide screen with maxWidth 10 gives 2. When Screen.dpi
                // is 0, maxScale stays 1.
                maxScale = widthInInches / QUALARASystemOptions.instance.maxWidth;
                float maxScaleHeight = heightInInches / QUALARASystemOptions.instance.maxHeight;
                if (maxScaleHeight < maxScale) maxScale = maxScaleHeight;

                maxScale = Mathf.Max(maxScale, 1.0f); //scale always bounded to [1.0f .. xx]
                maxScale = Mathf.Min(maxScale, QUALARASystemOptions.instance.maxScaleRatio);
            }
        }


        // viewHeightAtUnitDepth > width is the same test as screenAspect < guiAspect. With a
        // 960x640 GUI (1.5) on 1024x768 (1.333), 768*1.5 = 1152 > 1024, so the width is kept and
        // the size is (960/1.333)/2*0.01 = 3.6. On 1920x1080 the height is kept and the size is
        // 320*0.01 = 3.2, both times maxScale.
        if (viewHeightAtUnitDepth > width)
        {
            // width constrained

            cameraIn.orthographicSize = (instance.guiWidth / screenAspect) / 2.0f * UI_WORLD_SCALE * maxScale;
        }
        else
        {
            // height constrained

            cameraIn.orthographicSize = (instance.guiHeight / 2.0f) * UI_WORLD_SCALE * maxScale;
		}
	}

	void UpdateCamera(float width, float height)
	{
		// We want to preserve the left/right sides of the screen and are willing to discard the top/bottom

		// First unshow the UI gui for all cameras,
		if (Camera.main != null) Camera.main.cullingMask &= ~QUALARAMask;

        SetUpUICamera(camera, width, height);

		camera.cullingMask = QUALARAMask;
	}
	
	public static float UIDeltaTime
	{
		// Frame time is capped at 0.05 s, so a long frame advances timers by at most 0.05.
		get { return Mathf.Min(0.05f, Time.deltaTime); }
	}

    void OnDrawGizmos()
    {
        const float worldScale = UI_WORLD_SCALE;
        Vector3 pos = transform.position;
        // A 960x640 GUI draws a 9.6 by 6.4 world-unit box, 10 units deep to match farClipPlane.
        Vector3 middleVecWidth = new Vector3(guiWidth / 2.0f, 0, 0) * worldScale;
        Vector3 middleVecHeight = new Vector3(0, guiHeight / 2.0f, 0) * worldScale;

        Vector3 topLeft = pos - middleVecWidth + middleVecHeight;
        Vector3 topRight = pos + middleVecWidth + middleVecHeight;
        Vector3 bottomLeft = pos - middleVecWidth - middleVecHeight;
        Vector3 bottomRight = pos + middleVecWidth - middleVecHeight;

        Vector3 depth = new Vector3(0, 0, 10.0f);
        Vector3 topLeft2 = topLeft + depth;
        Vector3 topRight2 = topRight + depth;
        Vector3 bottomLeft2 = bottomLeft + depth;
        Vector3 bottomRight2 = bottomRight + depth;

        Gizmos.color = Color.green;

        //Draw two squares
        Gizmos.DrawLine(topLeft, topRight);
        Gizmos.DrawLine(topLeft, bottomLeft);
        Gizmos.DrawLine(topRight, bottomRight);
        Gizmos.DrawLine(bottomLeft, bottomRight);

        Gizmos.color = Color.grey;
        Gizmos.DrawLine(topLeft2, topRight2);
        Gizmos.DrawLine(topLeft2, bottomLeft2);
        Gizmos.DrawLine(topRight2, bottomRight2);
        Gizmos.DrawLine(bottomLeft2, bottomRight2);

        //Draw outer squares
        Gizmos.DrawLine(topLeft, topLeft2);
        Gizmos.DrawLine(bottomLeft, bottomLeft2);
        Gizmos.DrawLine(topRight, topRight2);
        Gizmos.DrawLine(bottomRight, bottomRight2);
    }
}
