/*
 * Serializable Xcode signing settings with a bundle id and a file.
 */
using System;

[Serializable]
public class XcodeDataSettings
{
	public string codeSign;
	
	public string provision;
	
	public string bundleId;
	
	public string file;
}
