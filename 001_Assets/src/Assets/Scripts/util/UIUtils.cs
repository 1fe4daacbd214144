/*
 * Static UI helpers that format seconds as an m:ss.fff string, plus a coroutine that grows a popup
 * into place.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIUtils : Util {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Rebuilt from its parts so that any ticks below one millisecond are dropped. Example: 65.4321
	/// s gives 1 min 5 s 432 ms.
	/// </summary>
	public static TimeSpan ConvertFloatToTimeSpan(float time)
	{			
		TimeSpan timeSpan = TimeSpan.FromSeconds(Convert.ToDouble(time));			
		timeSpan = new TimeSpan(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds);					
		return(timeSpan);
	}
	
	public static string runTimeString(float time)
	{
		return runTimeString(ConvertFloatToTimeSpan(time));
	}				
	
	/// <summary>
	/// Returns "---" from 100 minutes up. Otherwise it uses invariant culture, so 65.432 s becomes
	/// "1:05.432".
	/// </summary>
	public static string runTimeString(TimeSpan ts)
	{
		if(ts.TotalMinutes >= 100)
		{
			return ("---");
		}				
		
		string minutes = ts.Minutes.ToString( "0" , System.Globalization.CultureInfo.InvariantCulture);
		string seconds = ts.Seconds.ToString( "00" , System.Globalization.CultureInfo.InvariantCulture);
		string milliseconds = ts.Milliseconds.ToString( "000" , System.Globalization.CultureInfo.InvariantCulture);
		
		string strTime = string.Empty;				
		strTime = minutes + ":" + seconds + "." + milliseconds;
		return (strTime);	
	}
	
	/// <summary>
	/// Over 10 seconds of Time.deltaTime, moves the object from the start object's local x and y (z
	/// is dropped by the Vector2 cast) to the local origin while it scales up from zero.
	/// </summary>
	public static IEnumerator AnimPopUpOn(GameObject objToAnimate, GameObject objToStartFrom){
		
		float tempTimer = 0.0f;
		Vector3 startScale = new Vector3(0, 0, 0);
		Vector3 endScale = objToAnimate.transform.localScale;
		Vector3 endPos = new Vector3(0,0,0);
		Vector2 startPos = (Vector2)objToStartFrom.transform.localPosition;
		
		while(tempTimer < 10)
		{
			objToAnimate.transform.localPosition = Vector3.Lerp(startPos, endPos, tempTimer/10);
			objToAnimate.transform.localScale = Vector3.Lerp(startScale, endScale, tempTimer/10);				
			tempTimer += Time.deltaTime;
			yield return 0;
		}
	}
}
