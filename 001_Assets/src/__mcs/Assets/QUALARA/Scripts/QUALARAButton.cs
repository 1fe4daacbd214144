using UnityEngine;

/*
 * A button drawn by the QUALARAImage on its object; its style gives the click sounds and, for a
 * QUALARAButtonStyle, the texture of each state.
 */
[AddComponentMenu("")]
public class QUALARAButton : QUALARAButtonBase
{
	public QUALARAButtonStyleBase ButtonStyle;

	public override void Start()
	{
		SetSoundEvents(ButtonStyle);
		base.Start();
	}

	protected override void UpdateState()
	{
		QUALARAImage image = GetComponent<QUALARAImage>();
		if (image == null)
			return;

		QUALARAButtonStyle style = ButtonStyle as QUALARAButtonStyle;
		if (style != null)
		{
			QUALARATextureAsset texture;
			if (disabled)
				texture = isOn ? style.ToggledOnDisabled : style.Disabled;
			else if (pressed)
				texture = isOn ? style.ToggledOnActive : style.Active;
			else if (hover)
				texture = isOn ? style.ToggledOnHover : style.Hover;
			else
				texture = isOn ? style.ToggledOnNormal : style.Normal;
			if (texture != null && texture != image.textureAsset)
				image.SetImageTexture(texture);
		}
		if (image.mr != null)
			image.SetGray(disabled && QUALARASystem.instance.grayButtonsOnDisable);
	}
}
