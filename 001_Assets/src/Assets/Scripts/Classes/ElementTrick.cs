/*
 * Pooled list row showing a trick name filled from JSON data, whose button is routed to
 * trickListButtonClicked on each spawn.
 */
using UnityEngine;

[JsonDataClass(true,true,true)]
[AddComponentMenu("")]
public class ElementTrick : PoolJson
{
	[JsonDataField][DefaultNameField] public QUALARAText trickName;
    public QUALARAButton trickListButton;


    public override void OnJsonSpawn()
	{
        trickListButton.clickCallback += trickListButtonClicked;
	}

    public void trickListButtonClicked()
    {
    }



    public override void OnDespawn()
	{
	}
}
