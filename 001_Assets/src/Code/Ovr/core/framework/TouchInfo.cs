/*
 * Holds one finger's touch state: current, starting and delta positions, phase flags, and its id.
 */
using UnityEngine;

internal struct TouchInfo
{
	public Vector2 position;

	public Vector2 downPosition;

	public Vector2 deltaPosition;

	public bool down;

	public bool pressed;

	public bool up;

	public bool active;

	public bool handled;

	public int fingerId;
}
