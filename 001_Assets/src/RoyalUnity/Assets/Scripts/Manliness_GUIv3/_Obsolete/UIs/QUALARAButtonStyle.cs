/*
 * Button style giving a texture asset for each of four states, both normally and when toggled on.
 */
using UnityEngine;

public class QUALARAButtonStyle : QUALARAButtonStyleBase
{
	public QUALARATextureAsset Normal;

	public QUALARATextureAsset Hover;

	public QUALARATextureAsset Active;

	public QUALARATextureAsset Disabled;

	public QUALARATextureAsset ToggledOnNormal;

	public QUALARATextureAsset ToggledOnHover;

	public QUALARATextureAsset ToggledOnActive;

	public QUALARATextureAsset ToggledOnDisabled;

	public QUALARAButtonStyle()
	{
	}
}
