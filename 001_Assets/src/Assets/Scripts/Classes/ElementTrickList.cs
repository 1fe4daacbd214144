/*
 * Pooled row for one trick in a list: the name comes from JSON data, and the score, animation clip
 * name and input are also filled from JSON but hidden from the Inspector.
 */
using UnityEngine;

[JsonDataClass(true,true,true)]
[AddComponentMenu("")]
public class ElementTrickList : PoolJson
{
	[JsonDataField][DefaultNameField] public QUALARAText trickName;
    [JsonDataField]
    [HideInInspector] public int trickScore;
    [JsonDataField] [HideInInspector] public string animClipName;
    [JsonDataField] [HideInInspector] public TrickInput input;
    public QUALARAText trickScoreText;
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
