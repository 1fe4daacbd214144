/*
 * Serializable settings that group a domain, a directory, wildcard file patterns, and username and
 * password variable names.
 */
using System;

[Serializable]
public class FTPDataSettings
{
	public string domain;
	
	public string directory;

    //uses file wildcards
    //https://msdn.microsoft.com/en-us/library/windows/desktop/ee792896.aspx
    public string[] files;
	
	public string usernameEnvVar;
	
	public string passwordEnvVar;
}
