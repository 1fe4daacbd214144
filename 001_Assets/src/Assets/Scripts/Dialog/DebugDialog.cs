/*
 * Opens a plain-text dialog from the "DebugDialog" prefab with up to two buttons, except in PILLOW
 * builds, where nothing spawns and the invalid handle 0 is returned.
 */
using UnityEngine;

public class DebugDialog
{
    public static DialogHandle DoDialog( string message, string title, string button1Text, QUALARACallback button1Callback = null, string button2Text = "", QUALARACallback button2Callback = null )
    {
        DialogElementUnlocalizedEntry data = new DialogElementUnlocalizedEntry();
        data.StringMessage     = message;
        data.StringTitle = title;
        data.StringTextButton1 = button1Text;
        data.StringTextButton2 = button2Text;

        if ( GeneratedBuildData.instance.type != BuildMode.PILLOW )
            return DialogManager.instance.DoDialog( Dialog.Spawn( "DebugDialog", data, button1Callback, button2Callback ) );

        return 0;
    }
}
