/*
 * Button style whose eight state entries are asset references limited to GameObjects, together
 * with a playNormalEffect flag.
 */
using UnityEngine;

public class QUALARAButtonStyleAdvanced : QUALARAButtonStyleBase
{
	public bool playNormalEffect;

	/// <summary>
	/// RequireType restricts the referenced asset to a GameObject, and the same restriction applies
	/// to every state field below.
	/// </summary>
	[RequireType(typeof (GameObject))]
	public AssetManagerRef Normal;

	[RequireType(typeof (GameObject))]
	public AssetManagerRef Hover;

	[RequireType(typeof (GameObject))]
	public AssetManagerRef Active;

	[RequireType(typeof (GameObject))]
	public AssetManagerRef Disabled;

	[RequireType(typeof (GameObject))]
	public AssetManagerRef ToggledOnNormal;

	[RequireType(typeof (GameObject))]
	public AssetManagerRef ToggledOnHover;

	[RequireType(typeof (GameObject))]
	public AssetManagerRef ToggledOnActive;

	[RequireType(typeof (GameObject))]
	public AssetManagerRef ToggledOnDisabled;

	public QUALARAButtonStyleAdvanced()
	{
	}
}
