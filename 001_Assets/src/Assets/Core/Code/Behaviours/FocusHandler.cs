/*
 * Tracks whether the application has focus through one persistent singleton component, and can
 * pause the AudioListener while unfocused.
 */
using UnityEngine;

[AddComponentMenu( "" )]
public class FocusHandler : MonoBehaviour
{
    private static FocusHandler instance;
    private bool _focused = true;

    public bool muteAudioListener = true;


    public static bool focused
    {
        get
        {
            // With no handler present, the application counts as focused.
            if( !instance )
            {
                return true;
            }

            return instance._focused;
        }
    }

    void Awake()
    {
        if( instance == null )
        {
            instance = this;
            // Detached first, because DontDestroyOnLoad works only on root objects.
            transform.parent = null;
            DontDestroyOnLoad( gameObject );
        }else if( instance != this )
        {
            // A duplicate removes its whole GameObject, not just this component.
            Destroy( gameObject );
        }
    }
    void OnApplicationFocus( bool focus )
    {
        _focused = focus;

        if( muteAudioListener )
        {
            AudioListener.pause = !_focused;
        }
    }

}
