using UnityEngine;

/*
 * A pressable element: QUALARASystem hit-tests the pointer against its collider and hands it the events;
 * the button turns them into its callbacks. A disabled button calls none of them.
 */
[RequireComponent(typeof(BoxCollider))]
[AddComponentMenu("")]
public class QUALARAButtonBase : QUALARAInputBase
{
	public QUALARACallback clickCallback;
	public QUALARACallback pressAndHoldCallback;
	public QUALARACallback dragBeginCallback;
	public QUALARACallback dragEndCallback;

	protected bool disabled;
	protected bool isOn;
	protected bool pressed;
	protected bool hover;

	public override void Start()
	{
		base.Start();
		UpdateState();
	}

	public void SetDisabled(bool d)
	{
		disabled = d;
		UpdateState();
	}

	public bool GetDisabled()
	{
		return disabled;
	}

	public override bool isDisabled()
	{
		return disabled;
	}

	// Toggled-on look (tabs, filters).
	public void SetOn(bool on)
	{
		isOn = on;
		UpdateState();
	}

	public override bool DoEvent(QUALARAEvent ev)
	{
		base.DoEvent(ev);

		switch (ev)
		{
		case QUALARAEvent.MouseDown: pressed = true; break;
		case QUALARAEvent.MouseUp: case QUALARAEvent.MouseLeave: case QUALARAEvent.DragBegin: pressed = false; hover = false; break;
		case QUALARAEvent.MouseOver: hover = true; break;
		}
		UpdateState();

		if (disabled)
			return false;

		QUALARACallback callback = null;
		switch (ev)
		{
		case QUALARAEvent.Click: callback = clickCallback; break;
		case QUALARAEvent.PressAndHold: callback = pressAndHoldCallback; break;
		case QUALARAEvent.DragBegin: callback = dragBeginCallback; break;
		case QUALARAEvent.DragEnd: callback = dragEndCallback; break;
		}
		if (callback == null)
			return false;
		callback();
		return true;
	}

	// Shows the button's current state.
	protected virtual void UpdateState()
	{
	}
}
