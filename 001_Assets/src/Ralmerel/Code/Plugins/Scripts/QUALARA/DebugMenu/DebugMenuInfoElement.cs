/// <summary>
/// Pooled list row showing unlocalized text; on spawn it forces text layout and bounds updates,
/// then enables dynamic bounds.
/// </summary>
[JsonDataClass(true, true, true)]
public class DebugMenuInfoElement : PoolJson
{
	[JsonDataField]
	public string textString;

	public QUALARAText text;

	public override void OnJsonSpawn()
	{
		this.text.SetUnlocalizedText(this.textString, false);
		this.text.LateUpdate();
		this.text.GetComponent<QUALARATextBounds>().Update();
		this.useDynamicBounds = true;
	}
}
