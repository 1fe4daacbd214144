/*
 * Two-button dialog. On spawn it subscribes callback1 and callback2 to the matching buttons, and
 * on despawn it removes the same delegates, so a pooled instance that is reused does not keep the
 * old handlers.
 */
using UnityEngine;

[JsonDataClass( true, true, true )]
[AddComponentMenu( "" )]
public class DialogTwoButton : Dialog
{    
    [JsonDataField]      public QUALARAText TextButton1;
    [JsonDataField]      public QUALARAText TextButton2;
    [JsonDataField]      public QUALARAText Title;
    [JsonDataField]      public QUALARAText Message;
    public QUALARAButtonBase Button1;
    public QUALARAButtonBase Button2;

    public override void OnDialogSpawn()
    {
        base.OnDialogSpawn();    
        Button1.clickCallback += data.callback1;
        Button2.clickCallback += data.callback2;
    }

    public override void OnDespawn()
    {
        Button1.clickCallback -= data.callback1;
        Button2.clickCallback -= data.callback2;
    }       
}
