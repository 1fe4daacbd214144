/*
 * Serializable TestFlight settings with two tokens, a distribute string and a file.
 */
using System;

[Serializable]
public class TestFlightDataSettings
{
	public string apiToken;
	
	public string teamToken;
	
	public string distribute;
	
	public string file;
}
