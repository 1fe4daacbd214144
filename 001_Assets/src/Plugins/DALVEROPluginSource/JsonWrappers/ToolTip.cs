/*
 * Property attribute that stores the tooltip text passed to its constructor.
 */
using UnityEngine;

[UseDALVEROPropertyDrawer ("ToolTipDrawer")]
public class ToolTip : PropertyAttribute
{
	public string toolTip;

	public ToolTip (string toolTipIn)
	{
		toolTip = toolTipIn;
	}
}
