/*
 * Wraps Unity's Input so that touches, the mouse, on-screen virtual sticks and injected button or
 * key events are all read through one static API. UpdateInput does its work at most once per
 * frame, and the mouse, axis and pointer getters trigger it. It resets the per-frame flags and
 * fills a fixed table of touch slots from Input touches or the mouse. Touches that begin inside a
 * stick's bounds drive that stick, and the first remaining touch then acts as the mouse. The
 * getters check injected overrides, stick values or the chosen touch before falling back to Input,
 * and a frame's first UpdateInput clears any per-frame overrides or consumes that were set before
 * it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// Per-stick state shared with InputEx: bounds is the screen area where a touch must start,
/// curPosition is the axis output, and center is where a floating stick was last anchored.
/// </summary>
public class VirtualStick
{
    public Rect bounds;
    /// <summary>
    /// Touch travel in pixels that maps to a full deflection of 1 on each axis.
    /// </summary>
    public Vector2 size;
    /// <summary>
    /// Names of the input axes this stick answers for in GetAxis; an empty name turns that
    /// component off.
    /// </summary>
    public string xAxis;
    public string yAxis;

    public bool stationary;
    public bool roundCorners;
    /// <summary>
    /// True only on frames when a pressed touch is driving the stick.
    /// </summary>
    public bool active;

    public Vector2 center;
    public Vector2 curPosition;
    
}

public class InputEx
{
    public const int MAX_TOUCHES = 5;
    /// <summary>
    /// Indexed by slot, not by Unity fingerId; a slot keeps its fingerId while active, so the same
    /// finger maps to the same slot across frames.
    /// </summary>
    private static TouchInfo[] touches = new TouchInfo[MAX_TOUCHES];
    private static List<VirtualStick> sticks = new List<VirtualStick>();
    private static List<string> overrideButtonsDown = new List<string>();
    private static List<string> overrideButtonsUp = new List<string>();
    private static List<string> overrideButtonsPressed = new List<string>();

    private static List<KeyCode> overrideKeysDown = new List<KeyCode>();
    private static List<KeyCode> overrideKeysUp = new List<KeyCode>();
    private static List<KeyCode> overrideKeysPressed = new List<KeyCode>();

    /// <summary>
    /// Names of consumed keys in both letter cases, stripped from inputString and emptied on each
    /// UpdateInput.
    /// </summary>
    private static List<string> keysConsumed = new List<string>();

    private static Vector3 _mousePosition;
    /// <summary>
    /// Reports the first active touch that no stick claimed, or slot 0 if there is none. In mouse
    /// mode slot 0 holds the cursor position computed by UpdateInput, so it can differ from
    /// Input.mousePosition while the cursor is locked.
    /// </summary>
    public static Vector3 mousePosition
    {
        get
        {
            UpdateInput();
            if( firstTouch > -1 )
            {
                return touches[firstTouch].position;
            }else
            {
                return touches[0].position;
            }
        }
    }
    internal static Vector3 mouseDownPos = new Vector3();
    /// <summary>
    /// Edges count as on screen: an x equal to Screen.width is accepted.
    /// </summary>
    public static bool mouseOnScreen
    {
        get
        {
            Vector3 pos = mousePosition;
            if( pos.x < 0 ) return false;
            if( pos.y < 0 ) return false;
            if( pos.x > Screen.width ) return false;
            if( pos.y > Screen.height ) return false;

            return true;
        }
    }
    public static string inputString
    {
        get
        {
            UpdateInput();

            string s = Input.inputString;

            foreach( string k in keysConsumed )
            {
                // Cuts the string at the last occurrence of the key name, which drops that
                // character and everything typed after it; with "a" consumed, "xay" becomes "x".
                int i = s.LastIndexOf( k );
                if( i != -1 )
                {
                    s = s.Remove( i );
                }
            }

            return s;
        }
    }

    /// <summary>
    /// activeTouch is the slot that mouse-button queries read; firstTouch is the slot that
    /// mousePosition reads, and it stays put when the mouse buttons are consumed.
    /// </summary>
    private static int activeTouch = -1;
    private static int firstTouch = -1;
    private static int lastUpdateFrame = 0;
    /// <summary>
    /// -Vector2.one marks that no position has been recorded yet.
    /// </summary>
    private static Vector2 lastMousePos = -Vector2.one;
    private static bool lastCursorLocked = false;

    private static bool mouseConsumed = false;
    private static bool wheelConsumed = false;

    public static bool shooterCam = false;
    private static bool freezeMousePos = false;
    private static bool camTargetLocked = false;

    void Start()
    {
        InputEx.ClearInput();
    }

    public static void ClearInput()
    {
        overrideButtonsDown.Clear();
        overrideButtonsUp.Clear();
        overrideButtonsPressed.Clear();

        overrideKeysDown.Clear();
        overrideKeysUp.Clear();
        overrideKeysPressed.Clear();
    }

    public static float mouseSensitivity = 30.0f;
    internal static bool clickedThisFrame = false;
    internal static bool bBrowserFocused = true;
    public static float defaultSensitivity = 0.3f;

    public static void UpdateInput()
    {
        // Every getter calls this, so only the first call in a frame does any work; while
        // unfocused, nothing is refreshed and the previous frame's state stays.
        if( lastUpdateFrame == Time.frameCount ||
            !FocusHandler.focused ) return;

        lastUpdateFrame = Time.frameCount;
        clickedThisFrame = false;
        mouseConsumed = false;
        wheelConsumed = false;

        keysConsumed.Clear();
        overrideButtonsDown.Clear();
        overrideButtonsUp.Clear();

        overrideKeysDown.Clear();
        overrideKeysUp.Clear();

        //clear touches
        for( int i = 0; i < touches.Length; i++ )
        {
            touches[i].down = false;
            touches[i].up = false;

            // A touch stays active for one extra frame after release so that its up flag can be
            // read; after that its slot is freed by setting fingerId to -1.
            if( !touches[i].pressed )
            {
                touches[i].active = false;
            }

            touches[i].handled = false;

            touches[i].pressed = false;

            if( !touches[i].active )
            {
                touches[i].fingerId = -1;
            }
        }

        // Touches have just been reset at this point, so an unfocused browser leaves them released
        // with no new input read.
        if( !bBrowserFocused ) return;
        
        // With the cursor unlocked, the position follows the system mouse. When locked in shooter
        // mode without a target lock, it is pinned to the screen centre. Otherwise, when frozen or
        // on the first locked frame, the last recorded position is restored.
        if( !Screen.lockCursor )
        {
            _mousePosition = Input.mousePosition;
        }else if( shooterCam && !camTargetLocked )
        {
            _mousePosition = new Vector3( Screen.width / 2f, Screen.height / 2f, 0.0f );
        }else if( freezeMousePos || !lastCursorLocked )
        {
            if( lastMousePos != -Vector2.one )
            {
                _mousePosition = lastMousePos;
            }
        }


        if( !freezeMousePos  && ( !shooterCam || camTargetLocked ) )
        {
            if( Screen.lockCursor )
            {
                // While the cursor is locked, the virtual cursor adds up raw mouse deltas; with a
                // sensitivity of 30, a raw delta of 0.5 moves it 15 pixels, clamped to the screen.
                _mousePosition.x = Mathf.Clamp( _mousePosition.x + mouseSensitivity * Input.GetAxisRaw( "Mouse X" ), 0, Screen.width );
                _mousePosition.y = Mathf.Clamp( _mousePosition.y + mouseSensitivity * Input.GetAxisRaw( "Mouse Y" ), 0, Screen.height );
            }            
        }

        lastMousePos = _mousePosition;
        lastCursorLocked = Screen.lockCursor;

        if( Input.GetMouseButtonDown( 0 ) )
        {
            // Records the system mouse position, not the virtual cursor.
            mouseDownPos = Input.mousePosition;
            clickedThisFrame = true;
        }


        bool usingTouch = false;

        //on desktops multiTouchEnabled = false ( I think )
        usingTouch = Input.multiTouchEnabled;

        if( usingTouch )
        {
            //update touch array
            for( int i = 0; i < Input.touchCount; i++ )
            {
                Touch t = Input.GetTouch( i );
                int index = -1;

                // Reuses the slot that already holds this finger, or else takes a free slot, which
                // ends up as the last free one scanned. If every slot belongs to another finger,
                // index stays -1 and the touch is dropped.
                for( int ii = 0; ii < touches.Length; ii++ )
                {
                    if( touches[ii].fingerId == t.fingerId )
                    {
                        index = ii;
                        break;
                    }
                    else if( touches[ii].fingerId == -1 )
                    {
                        index = ii;
                    }
                }

                if( index >= MAX_TOUCHES )
                {
                    GeneratedPlugin.DebugLog( "touches > " + touches.Length + "?!" );
                }else if( index < 0 )
                {
                    GeneratedPlugin.DebugLog( "index is - 1, unhandled touch " + touches.Length + "?!" );
                }else
                {
                    touches[index].fingerId = t.fingerId;
                    touches[index].position = t.position;
                    touches[index].deltaPosition = t.deltaPosition;

                    switch( t.phase )
                    {
                        case TouchPhase.Began:
                        if( !touches[index].pressed )
                        {
                            touches[index].down = true;
                            touches[index].pressed = true;
                            touches[index].active = true;

                            touches[index].downPosition = touches[index].position;
                        }
                        break;
                        case TouchPhase.Stationary:
                        case TouchPhase.Moved:
                        touches[index].pressed = true;
                        touches[index].active = true;
                        break;
                        case TouchPhase.Canceled:
                        case TouchPhase.Ended:
                        // active is left true so that the release is still visible this frame.
                        touches[index].pressed = false;
                        touches[index].up = true;
                        break;
                    }
                }


            }

        }else{
            //mouse
            touches[0].position = new Vector2( _mousePosition.x, _mousePosition.y );
            // Outside the screen, the button flags keep the false values set by the reset above.
            if( !TouchOutOfBounds( touches[0].position ) )
            {
                touches[0].down = Input.GetMouseButtonDown( 0 );
                touches[0].pressed = Input.GetMouseButton( 0 );
                touches[0].up = Input.GetMouseButtonUp( 0 );
                if( touches[0].down )
                {
                    touches[0].downPosition = touches[0].position;
                }
            }
            // Slot 0 is always active in mouse mode, so mousePosition keeps tracking the cursor.
            touches[0].active = true;

        }

        //update sticks
        for( int i = 0; i < sticks.Count; i++ )
        {
            VirtualStick stick = sticks[i];
            float xVal = stick.xAxis == string.Empty ? 0.0f : Input.GetAxisRaw( stick.xAxis );
            float yVal = stick.yAxis == string.Empty ? 0.0f : Input.GetAxisRaw( stick.yAxis );
            stick.active = false;
            // Sticks start each frame from their physical axes, normalized, so a keyboard (1,1)
            // becomes about (0.707,0.707); the touches below may raise these values.
            stick.curPosition = new Vector2( xVal, yVal ).normalized;
        }

        //check touches
        for( int i = 0; i < touches.Length; i++ )
        {
            if( touches[i].active && !touches[i].handled )
            {
                //check sticks
                for( int ii = 0; ii < sticks.Count; ii++ )
                {
                    // The test uses where the touch began, so a drag that leaves the bounds keeps
                    // driving the stick; the touch is marked handled so that it no longer acts as
                    // the mouse.
                    if( sticks[ii].bounds.Contains( touches[i].downPosition ) )
                    {
                        touches[i].handled = true;

                        if( touches[i].pressed )
                        {
                            Vector2 newAxes = ComputeStickAxes( sticks[ii], touches[i] );
                            sticks[ii].curPosition = newAxes;
                            sticks[ii].active = true;

                            //floating sticks always anchor from touch position!
                            if( !sticks[ii].stationary )
                            {
                                sticks[ii].center = touches[i].downPosition;
                            }

                        }
                    }
                }
            }
        }

        activeTouch = -1;
        firstTouch = -1;

        //find first
        for( int i = 0; i < touches.Length; i++ )
        {
            if( touches[i].active && !touches[i].handled )
            {
                activeTouch = i;
                firstTouch = i;
                break;
            }
        }

        //check for android back button press
        if( Application.isPlaying )
        {
            AndroidBackButtonManager.instance.CheckInput();
        }

        //check for swipe
        if( QUALARASystem.instance != null )
        {
            QUALARASystem.instance.CheckInput();
        }

        // A consume requested during the checks above moves mouse-button queries to the next
        // unhandled touch after this one. A consume requested later in the frame only affects the
        // Mouse0 key queries.
        if( mouseConsumed && activeTouch > -1 )
        {
            touches[activeTouch].handled = true;

            //start again from th einex
            int start = activeTouch + 1;

            activeTouch = -1;

            for( int i = start; i < touches.Length; i++ )
            {
                if( touches[i].active && !touches[i].handled )
                {
                    activeTouch = i;
                    break;
                }
            }
        }


    }

    public static void SetSensitivity()
    {
        float sens = PlayerPrefs.GetFloat( "Mouse Sensitivity", InputEx.defaultSensitivity );

        // Squares the stored value and multiplies by 30: the default of 0.3 gives 2.7, and a
        // stored 1 gives 30.
        mouseSensitivity = sens * sens * 30;
    }

    void Awake()
    {

    }

    static Vector2 ComputeStickAxes( VirtualStick stick, TouchInfo touch )
    {
        Vector2 axes;
        // A stationary stick maps the position within its bounds linearly to -1..1; with bounds x
        // at 100 and a width of 200, a touch at x 250 gives 2*150/200-1 = 0.5.
        if( stick.stationary )
        {
            float x = touch.position.x - stick.bounds.x;
            float y = touch.position.y - stick.bounds.y;

            x = 2.0f * x / stick.bounds.width - 1.0f;
            y = 2.0f * y / stick.bounds.height - 1.0f;

            x = Mathf.Clamp( x, -1.0f, 1.0f );
            y = Mathf.Clamp( y, -1.0f, 1.0f );

            axes = new Vector2( x, y );
        }else
        {
            // A floating stick divides the offset from where the touch began by size, so a
            // 25-pixel drag with a size of 50 gives 0.5. With roundCorners, the per-axis clamp is
            // skipped and the vector is normalized below instead.
            float x = ( touch.position.x - touch.downPosition.x ) / stick.size.x;
            float y = ( touch.position.y - touch.downPosition.y ) / stick.size.y;

            if( !stick.roundCorners )
            {
                x = Mathf.Clamp( x, -1.0f, 1.0f );
                y = Mathf.Clamp( y, -1.0f, 1.0f );
            }

            axes = new Vector2( x, y );
        }

        if( stick.xAxis == string.Empty )
        {
            axes.x = 0.0f;
        }

        if( stick.yAxis == string.Empty )
        {
            axes.y = 0.0f;
        }


        // For each axis, the larger magnitude wins between the touch value and curPosition, which
        // already holds the physical axis input; a keyboard x of 1 and a touch x of 0.4 yield 1.
        if( Mathf.Abs( stick.curPosition.x ) > Mathf.Abs( axes.x ) )
        {
            axes.x = stick.curPosition.x;
        }

        if( Mathf.Abs( stick.curPosition.y ) > Mathf.Abs( axes.y ) )
        {
            axes.y = stick.curPosition.y;
        }

        // Rounded sticks cap the combined length at 1, so (1,1) becomes about (0.707,0.707).
        if( axes.sqrMagnitude > 1.0f && stick.roundCorners )
        {
            axes.Normalize();
        }

        return axes;
    }

    static bool TouchOutOfBounds(Vector2 pos)
    {
        if ( pos.x < 0 || 
                pos.y < 0 ||
                pos.x > Screen.width || 
                pos.y > Screen.height) {
                return true;
        }

        return false;
    }
    public static bool MouseOutOfBounds()
    {
        // The same test as mouseOnScreen, inverted.
        if (mousePosition.x < 0 || 
                mousePosition.y < 0 ||
                mousePosition.x > Screen.width || 
                mousePosition.y > Screen.height) {
                return true;
        }

        return false;
    }

    /// <summary>
    /// Read by the next UpdateInput pass; since that runs once per frame, a change made after it
    /// applies from the following frame.
    /// </summary>
    public static void SetShooterCam( bool set )
    {
        shooterCam = set;
    }

    public static void FreezeMousePosition( bool set )
    {
        freezeMousePos = set;
    }

    public static void SetCamTargetLocked( bool set )
    {
        camTargetLocked = set;
    }

    public static void ConsumeMouseButtons()
    {
        mouseConsumed = true;
    }

    public static void ConsumeMouseWheel()
    {
        wheelConsumed = true;
    }

    /// <summary>
    /// Writes only the internal cursor, which mousePosition reflects after the next UpdateInput;
    /// while the cursor is unlocked, that pass replaces it with the system mouse.
    /// </summary>
    public static void CenterMouse()
    {
        _mousePosition = new Vector3( Screen.width / 2f, Screen.height / 2f, 0.0f );
    }


    public static void ConsumeKey( KeyCode keyCode )
    {
        // Stores the enum name, such as "A" or "Space", plus a copy in the opposite case of its
        // first letter, so "A" also adds "a" and "Space" also adds "space".
        string kc = Convert.ToString( keyCode );
        if( !keysConsumed.Contains( kc ) )
        {
            keysConsumed.Add( kc );
        }

        if( Char.IsLetter( kc[ 0 ] ) )
        {
            if( Char.IsLower( kc[0] ) )
            {
                kc = kc.ToUpper();
            }else
            {
                kc = kc.ToLower();
            }

            if( !keysConsumed.Contains( kc ) )
            {
                keysConsumed.Add( kc );
            }
        }
    }



    /// <summary>
    /// The down entry lasts until the next UpdateInput clears it; the pressed entry persists until
    /// SendButtonUp, ClearButton or ClearInput.
    /// </summary>
    public static void SendButtonDown( string button )
    {
        if( !overrideButtonsDown.Contains( button ) )
        {
            overrideButtonsDown.Add( button );
        }

        if( !overrideButtonsPressed.Contains( button ) )
        {
            overrideButtonsPressed.Add( button );
        }
    }
    public static void SendButtonUp( string button )
    {
        // Duplicates are allowed here, and the next UpdateInput empties the up list.
        overrideButtonsUp.Add( button );
        overrideButtonsPressed.Remove( button );
    }

    public static void SendKeyDown( KeyCode key )
    {
        if( !overrideKeysDown.Contains( key ) )
        {
            overrideKeysDown.Add( key );
        }

        if( !overrideKeysPressed.Contains( key ) )
        {
            overrideKeysPressed.Add( key );
        }
    }
    public static void SendKeyUp( KeyCode key )
    {
        overrideKeysUp.Add( key );
        overrideKeysPressed.Remove( key );
        // Unlike SendButtonUp, this also drops a pending down event from the current frame.
        overrideKeysDown.Remove( key );
    }

    //call beginning of frame, do not do more than once per frame
    public static void ClearVirtualSticks()
    {
        sticks.Clear();
    }

    /// <summary>
    /// The returned index is the stick's position in the list and stays valid until
    /// ClearVirtualSticks; center remains zero until a touch anchors it.
    /// </summary>
    public static int AddVirtualStick( Rect bounds, Vector2 size, string xAxis, string yAxis, bool roundCorners )
    {
        VirtualStick vs = new VirtualStick();
        vs.bounds = bounds;
        vs.xAxis = xAxis;
        vs.yAxis = yAxis;
        vs.stationary = false;
        vs.size = size;
        vs.roundCorners = roundCorners;

        sticks.Add( vs );

        return sticks.Count - 1;
    }

    public static int AddVirtualStickStationary( Rect bounds, string xAxis, string yAxis, bool roundCorners )
    {
        VirtualStick vs = new VirtualStick();
        vs.bounds = bounds;
        vs.xAxis = xAxis;
        vs.yAxis = yAxis;
        vs.stationary = true;
        // Set to half the bounds, so full deflection is reached at the edges of the bounds.
        vs.size = new Vector2( bounds.width / 2.0f, bounds.height / 2.0f );
        vs.center = new Vector2( bounds.x + bounds.width / 2.0f, bounds.y + bounds.height / 2.0f );

        vs.roundCorners = roundCorners;
        
        sticks.Add( vs );

        return sticks.Count - 1;
    }

    internal static int VirtualStickCount()
    {
        return sticks.Count;
    }

    internal static VirtualStick GetVirtualStick( int i )
    {
        return sticks[i];
    }

    internal static VirtualStick GetVirtualStickForAxis( string axis )
    {
        // Returns the first stick that names the axis on either component, or null.
        VirtualStick ret = null;

        for( int i = 0; i < sticks.Count; i++ )
        {
            VirtualStick curStick = sticks[i];

            if( curStick.xAxis == axis || curStick.yAxis == axis )
            {
                ret = curStick;
                break;
            }
        }

        return ret;
    }

    public static float GetAxis( string axisName )
    {
        UpdateInput();

        // A consumed wheel reads as zero, and stick axes then take priority over Input; this and
        // GetAxisRaw return the same unsmoothed stick value.
        if( wheelConsumed && axisName == "Mouse ScrollWheel" ) return 0.0f;

        for( int i = 0; i < sticks.Count; i++ )
        {
            if( axisName == sticks[i].xAxis ) return sticks[i].curPosition.x;
            if( axisName == sticks[i].yAxis ) return sticks[i].curPosition.y;
        }

        return Input.GetAxis( axisName );
    }

    public static float GetAxisRaw( string axisName )
    {
        UpdateInput();

        if( wheelConsumed && axisName == "Mouse ScrollWheel" ) return 0.0f;

        for( int i = 0; i < sticks.Count; i++ )
        {
            if( axisName == sticks[i].xAxis ) return sticks[i].curPosition.x;
            if( axisName == sticks[i].yAxis ) return sticks[i].curPosition.y;
        }

        return Input.GetAxisRaw( axisName );
    }

    public static bool GetButton( string buttonName )
    {        

        // Does not call UpdateInput, so injected down and up events last until some other getter
        // triggers the frame's update.
        if( overrideButtonsPressed.Contains( buttonName ) )
        {
            return true;
        }
        
        return Input.GetButton( buttonName );
    }

    public static bool GetButtonDown( string buttonName )
    {
        if( overrideButtonsDown.Contains( buttonName ) )
        {
            return true;
        }
        
        return Input.GetButtonDown( buttonName );
    }

    public static bool GetButtonUp( string buttonName )
    {
        if( overrideButtonsUp.Contains( buttonName ) )
        {
            return true;
        }
        
        return Input.GetButtonUp( buttonName );
    }

    public static void ClearButton( string buttonName )
    {
        if( overrideButtonsPressed.Contains( buttonName ) )
        {
            overrideButtonsPressed.Remove( buttonName );
        }
    }

    public static bool GetKey( KeyCode key )
    {
        // Consumed mouse buttons hide Mouse0 only; the next UpdateInput resets the flag.
        if( mouseConsumed && key == KeyCode.Mouse0 ) return false;

        if( overrideKeysPressed.Contains( key ) )
        {
            return true;
        }
        
        return Input.GetKey( key ); 
    }

    public static bool GetKeyDown( KeyCode key )
    {
        if( mouseConsumed && key == KeyCode.Mouse0 ) return false;

        if( overrideKeysDown.Contains( key ) )
        {
            return true;
        }
        
        return Input.GetKeyDown( key );
    }

    public static bool GetKeyUp( KeyCode key )
    {
        if( mouseConsumed && key == KeyCode.Mouse0 ) return false;

        if( overrideKeysUp.Contains( key ) )
        {
            return true;
        }

        return Input.GetKeyUp( key );
    }

    public static bool GetMouseButton( int button )
    {
        UpdateInput();

        // Button 0 reads the chosen touch, so presses on a stick and consumed presses report
        // false; other buttons pass straight to Input.
        if( button == 0 )
        {
            if( activeTouch == -1 ) return false;
            return touches[activeTouch].pressed;
        }

        return Input.GetMouseButton( button );
    }

    public static bool GetMouseButtonDown( int button )
    {
        UpdateInput();

        if( button == 0 )
        {
            if( activeTouch == -1 ) return false;
            return touches[activeTouch].down;
        }

        return Input.GetMouseButtonDown( button );
    }

    public static bool GetMouseButtonUp( int button )
    {
        UpdateInput();

        if( button == 0 )
        {
            if( activeTouch == -1 ) return false;
            return touches[activeTouch].up;
        }
        return Input.GetMouseButtonUp( button );
    }


    /// <summary>
    /// finger is a slot index into the table, not a Unity fingerId.
    /// </summary>
    public static Vector2 GetTouchPos( int finger )
    {
        if( finger >= touches.Length ) { return Vector2.zero; }

        return touches[finger].position;
    }

    public static Vector2 GetTouchDownPos( int finger )
    {
        if( finger >= touches.Length ) { return Vector2.zero; }

        return touches[finger].downPosition;
    }

    public static Vector2 GetTouchDeltaPos( int finger )
    {
        if( finger >= touches.Length ) { return Vector2.zero; }

        return touches[finger].deltaPosition;
    }
    public static bool GetTouchPressed( int finger )
    {
        if( finger >= touches.Length ) { return false; }

        return touches[finger].pressed;
    }
    public static bool GetTouchDown( int finger )
    {
        if( finger >= touches.Length ) { return false; }

        return touches[finger].down;
    }
    public static bool GetTouchUp( int finger )
    {
        // An out-of-range slot reports released (true), while the other touch getters report false
        // or zero.
        if( finger >= touches.Length ) { return true; }

        return touches[finger].up;
    }

    public static bool GetTouchHandled( int finger )
    {
        if( finger >= touches.Length ) { return false; }

        return touches[finger].handled;
    }

}
