/*
 * Serializable scene reference holding a guid and a name, and ToString returns the name.
 */
using System;

[Serializable]
[UseDALVEROPropertyDrawer ("SceneRefDrawer")]
public class SceneRef
{
	public string guid;
	public string name;

	public SceneRef(string guid)
	{
		this.guid = guid;
	}
	
	public override string ToString()
	{
		return name;
	}
}
