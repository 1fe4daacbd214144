/*
 * Shows the version and frame rate on the text component of the same object, using strings
 * prebuilt at Start for 0 to 120. The fps value is capped at 120 and truncated, so 59.6 shows as
 * 59.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("")]
public class SimpleFPSCounter : QualityMonitor
{
	private const int MAX_FPS = 120;

	private QUALARAText text;

	private Dictionary<int, string> lookup = new Dictionary<int, string>();

	public override void Start()
	{
		base.Start();
		this.text = base.GetComponent<QUALARAText>();
		for (int i = 0; i <= 120; i++)
		{
			this.lookup[i] = "v: " + BuildVersion.version + " fps: " + i;
		}
	}

	public override void Update()
	{
		base.Update();
		if (this.text != null)
		{
			// The cap writes back into the inherited fps field, so that field never exceeds 120 on
			// this component.
			if (this.fps > 120f)
			{
				this.fps = 120f;
			}
			if (this.lookup.ContainsKey((int)this.fps))
			{
				this.text.SetUnlocalizedText(this.lookup[(int)this.fps], false);
			}
		}
	}
}
