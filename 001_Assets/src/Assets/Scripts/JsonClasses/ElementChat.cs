using UnityEngine;

// One line of the chat log: the coloured sender tag followed by the message.
[AddComponentMenu("")]
public class ElementChat : PoolJson
{
	public QUALARAText text;
	public string sender;
	public string message;

	public override void OnJsonSpawn()
	{
		if (text != null && !string.IsNullOrEmpty(message))
		{
			text.SetUnlocalizedText(sender + message);
		}
	}
}
