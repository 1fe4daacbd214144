/*
 * Single-button dialog. On spawn it only subscribes the first spawn callback to its button, and on
 * despawn it removes that same delegate.
 */
using UnityEngine;

[JsonDataClass( true, true, true )]
[AddComponentMenu( "" )]
public class DialogOneButton : Dialog
{    
    [JsonDataField]      public QUALARAText TextButton1;
    [JsonDataField]      public QUALARAText Title;
    [JsonDataField]      public QUALARAText Message;
    public QUALARAButtonBase Button1;

    public override void OnDialogSpawn()
    {      
        base.OnDialogSpawn();
        Button1.clickCallback += data.callback1;
    }

    public override void OnDespawn()
    {
        Button1.clickCallback -= data.callback1;    
    }
}
