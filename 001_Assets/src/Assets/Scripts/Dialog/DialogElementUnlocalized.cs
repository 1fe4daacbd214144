/*
 * Dialog whose title, message and button labels are raw strings copied in from its entry, not
 * localized ids. OnDialogSpawn writes the strings into the text components and subscribes the
 * spawn callbacks to the buttons, and OnDespawn unsubscribes them. The scroll variant first adds a
 * "DebugDialogElement" row, built from the same entry, to its list.
 */
using UnityEngine;


[AddComponentMenu( "" )]
[JsonDataClass( true, true, true )]
public class DialogElementUnlocalized : Dialog
{    
    [HideInInspector]
    [JsonDataField]      public string StringTextButton1;    
    public QUALARAText TextButton1;
    [HideInInspector]
    [JsonDataField]      public string StringTextButton2;
    public QUALARAText TextButton2;

    [HideInInspector]
    [JsonDataField]      public string StringTitle;
    public QUALARAText Title;

    [HideInInspector]
    [JsonDataField]      public string StringMessage;
    public QUALARAText Message;

    public QUALARAButtonBase Button1;
    public QUALARAButtonBase Button2;

    public override void OnDialogSpawn()
    {
        if ( TextButton1 != null )
            TextButton1.SetUnlocalizedText( StringTextButton1 );      

        if ( TextButton2 != null )
            TextButton2.SetUnlocalizedText( StringTextButton2 );        

        if ( Title != null )
        {
            Title.SetUnlocalizedText( StringTitle, false );
            // Called directly so that the text's per-frame update has run before bounds.Update
            // works on it.
            Title.LateUpdate();
            QUALARATextBounds bounds = Title.GetComponent<QUALARATextBounds>();
            if ( bounds != null )
            {
                bounds.Update();                
                // A bounds component on either the title or the message is enough to switch on
                // dynamic bounds.
                useDynamicBounds = true;
            }
        }
        
        if ( Message != null )
        {
            Message.SetUnlocalizedText( StringMessage, false );
            Message.LateUpdate();
            QUALARATextBounds bounds = Message.GetComponent<QUALARATextBounds>();
            if ( bounds != null )
            {
                bounds.Update();                
                useDynamicBounds = true;
            }
        }
        
        // Callbacks from Dialog.Spawn are always wrapped and so are never null; these checks
        // matter only for other spawn paths.
        if ( Button1 != null && data.callback1 != null )
            Button1.clickCallback += data.callback1;

        if ( Button2 != null && data.callback2 != null )
            Button2.clickCallback += data.callback2;         
    }

    public override void OnDespawn()
    {
        // Removes the same delegate instances that OnDialogSpawn added, which data still holds, so
        // pooled reuse does not stack handlers.
        if ( Button1 != null && data.callback1 != null )
            Button1.clickCallback -= data.callback1;

        if ( Button2 != null && data.callback2 != null )
            Button2.clickCallback -= data.callback2;
    }
}

public class DialogElementUnlocalizedScroll : DialogElementUnlocalized
{
    public QUALARAList scrollList;

    public override void OnDialogSpawn()
    {
        PoolRef element = data.data.SpawnOrStubPrefab( "DebugDialogElement" );
        scrollList.AddListElement( element );               
        base.OnDialogSpawn();
    }
}
