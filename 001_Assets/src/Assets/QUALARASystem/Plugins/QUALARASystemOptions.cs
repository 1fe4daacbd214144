using UnityEngine;
using System;

public class QUALARASystemOptions : ScriptableObject {
	static QUALARASystemOptions _instance;

	/// <summary>
	/// Return the singleton instance of the script
	/// </summary>
	public static QUALARASystemOptions instance
	{
		get
		{
			if (_instance == null)
			{
				Type t = typeof(QUALARASystemOptions);
				_instance = Util.ResourcesLoad(typeof(QUALARASystemOptions).Name, t) as QUALARASystemOptions;
				if (_instance == null)
				{
				}
			}
			return _instance;
		}
	}

	public int guiWidth = 960;
	public int guiHeight = 640;
		
	public bool grayButtonsOnDisable = true;
	public float globalLineLeading = 0;
	
	/// <summary>
	/// What should happen internally when a button is pressed for some time. This is system wide so that everything
	/// that reacts on PressAndHold is synchronized.
	/// </summary>
	public float pressAndHoldTime = 0.5f;
	
    public bool autoAddToScenes = true;
	public bool useMaxScale = false;
    public float maxWidth = 7;
    public float maxHeight = 7;
    public float maxScaleRatio = 1.5f;
}
