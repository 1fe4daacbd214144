using UnityEngine;

/*
 * A slider along its collider (vertical when the collider is taller than wide): pressing or dragging on it sets
 * its value from the pointer position, 0 at the left/bottom end to 1 at the right/top end, moves the thumb there
 * and calls the sliding callback.
 */
[RequireComponent(typeof(BoxCollider))]
[AddComponentMenu("")]
public class QUALARASlider : QUALARAInputBase
{
	public Transform thumb;

	private float value;
	private bool disabled;
	private bool sliding;
	private QUALARACallback slidingCallback;
	private QUALARACallback mouseWheelUpCallback;
	private QUALARACallback mouseWheelDownCallback;

	private bool IsVertical
	{
		get { return GetColliderHeight() > GetColliderWidth(); }
	}

	public override void Start()
	{
		base.Start();
		inputFlags = QUALARAInputFlags.Clickable | (IsVertical ? QUALARAInputFlags.DraggableVertical : QUALARAInputFlags.DraggableHorizontal);
		MoveThumb();
	}

	public void SetSlidingCallback(QUALARACallback cb)
	{
		slidingCallback = cb;
	}

	public void SetMouseWheelUpCallback(QUALARACallback cb)
	{
		mouseWheelUpCallback = cb;
	}

	public void SetMouseWheelDownCallback(QUALARACallback cb)
	{
		mouseWheelDownCallback = cb;
	}

	public float GetScrollValue()
	{
		return value;
	}

	// Sets the value from code; the sliding callback only hears of it when sendCallback is set.
	public void SetScrollValue(float v, bool immediate = false, bool sendCallback = false)
	{
		value = Mathf.Clamp01(v);
		MoveThumb();
		if (sendCallback && slidingCallback != null)
			slidingCallback();
	}

	public void SetDisabled(bool d)
	{
		disabled = d;
		if (d)
			sliding = false;
	}

	public override bool isDisabled()
	{
		return disabled;
	}

	public override bool DoEvent(QUALARAEvent ev)
	{
		base.DoEvent(ev);
		if (disabled)
			return false;

		switch (ev)
		{
		case QUALARAEvent.MouseDown:
		case QUALARAEvent.DragBegin:
			sliding = true;
			SlideToPointer();
			return true;
		case QUALARAEvent.MouseUp:
		case QUALARAEvent.DragEnd:
			if (sliding)
				SlideToPointer();
			sliding = false;
			return true;
		case QUALARAEvent.ScrollUp:
			if (mouseWheelUpCallback == null) return false;
			mouseWheelUpCallback();
			return true;
		case QUALARAEvent.ScrollDown:
			if (mouseWheelDownCallback == null) return false;
			mouseWheelDownCallback();
			return true;
		}
		return false;
	}

	protected void Update()
	{
		if (sliding && InputEx.GetMouseButton(0))
			SlideToPointer();
	}

	private void SlideToPointer()
	{
		if (boxCollider == null)
			return;
		Vector3 p = QUALARASystem.instance.camera.ScreenToWorldPoint(InputEx.mousePosition);
		Bounds b = boxCollider.bounds;
		float v = IsVertical ? (p.y - b.min.y) / b.size.y : (p.x - b.min.x) / b.size.x;
		v = Mathf.Clamp01(v);
		if (v == value)
			return;
		value = v;
		MoveThumb();
		if (slidingCallback != null)
			slidingCallback();
	}

	private void MoveThumb()
	{
		if (thumb == null || boxCollider == null)
			return;
		Bounds b = boxCollider.bounds;
		Vector3 pos = thumb.position;
		if (IsVertical)
			pos.y = b.min.y + value * b.size.y;
		else
			pos.x = b.min.x + value * b.size.x;
		thumb.position = pos;
	}
}
