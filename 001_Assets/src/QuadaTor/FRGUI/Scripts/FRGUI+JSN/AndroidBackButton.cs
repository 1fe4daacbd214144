using UnityEngine;

/// <summary>Attach this script to buttons to activate when the user presses the android back button</summary>
public class AndroidBackButton : MonoBehaviour
{
    /// <summary>If the back button is available in multiple locations, choose the one with the highest priority</summary>
    public int priority;

    void OnEnable()
    {
        if ( AndroidBackButtonManager.instance != null )
            AndroidBackButtonManager.instance.AddButton( this );
    }

    void OnDisable()
    {
        if ( AndroidBackButtonManager.instance != null )
            AndroidBackButtonManager.instance.RemoveButton( this );
    }

    public bool Activate()
    {
        var button = (QUALARAButton)GetComponent( typeof( QUALARAButton ) );

        if ( button != null )
        {
            if ( !button.GetDisabled() )
            {
                button.DoEvent( QUALARAEvent.Click );
                return true;
            }
        }
        else
        {
            GeneratedPlugin.DebugLogError( "no button!" );
        }

        return false;
    }
}
