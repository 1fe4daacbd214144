/*
 * Managed auto build entry grouping Xcode, TestFlight and FTP settings with a required
 * BuildSetting reference.
 */
using System;

[Serializable]
public class AutoBuildSetting : ManagedEntry
{
    public UnityVersion unityVersion;
	
	public XcodeDataSettings[] xcode;
	
	public TestFlightDataSettings[] testFlight;
	
	public FTPDataSettings[] ftp;

    [RequireType(typeof(BuildSetting))]
    public ManagedEntryRef buildSettings = 0;
}
