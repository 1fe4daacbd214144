/*
 * Measures frame rate in real time. It counts frames, and once more than updateInterval seconds
 * have passed, sets fps to frames divided by the elapsed time and restarts the count. For example,
 * 31 frames over 0.52 s gives about 59.6.
 */
using UnityEngine;

[AddComponentMenu("")]
public class QualityMonitor : MonoBehaviour
{
	private double lastInterval;

	private int frames;

	internal float fps;

	private float updateInterval = 0.5f;

	public static QualityMonitor instance
	{
		get
		{
			return Singleton<QualityMonitor>.instance;
		}
	}

	public virtual void Start()
	{
		this.lastInterval = Time.realtimeSinceStartup;
		this.frames = 0;
	}

	public virtual void Update()
	{
		// Only the singleton counts; other instances keep fps at 0.
		if (QualityMonitor.instance != this)
		{
			return;
		}
		this.frames++;
		double realtimeSinceStartup = (double)Time.realtimeSinceStartup;
		if (realtimeSinceStartup > this.lastInterval + (double)this.updateInterval)
		{
			this.fps = (float)((double)this.frames / (realtimeSinceStartup - this.lastInterval));
			this.frames = 0;
			this.lastInterval = realtimeSinceStartup;
		}
	}
}
