/*
 * A draggable on-screen button. A click toggles the debug menu, spawned as its child. A
 * press-and-hold followed by a drag moves the button to follow the pointer. Each spawn also asks
 * DebugConsole to register its log callback; calls after the first do nothing, so log capture
 * starts with the first spawn.
 */
using UnityEngine;

[AddComponentMenu("")]
public class DebugMenuButton : PoolObject
{
	private const string debugMenuPrefabName = "DebugMenu";

	public QUALARAButtonBase button;

	public QUALARAText DebugText;

	private PoolRef debugMenu;

	private bool dragging;

	private bool held;

	public static DebugMenuButton instance
	{
		get
		{
			return Singleton<DebugMenuButton>.instance;
		}
	}

	public override void OnSpawn()
	{
		// Clickable plus draggable on both axes, which the hold-and-drag move below needs.
		this.button.inputFlags = (QUALARAInputBase.QUALARAInputFlags.Clickable | QUALARAInputBase.QUALARAInputFlags.DraggableVertical | QUALARAInputBase.QUALARAInputFlags.DraggableHorizontal);
		this.button.clickCallback += this.ToggleMenuCallback;
		this.button.pressAndHoldCallback += this.PressAndHold;
		this.button.dragBeginCallback += this.DragBegin;
		this.button.dragEndCallback += this.DragEnd;
		this.DebugText.SetUnlocalizedText("Debug Menu", false);
		DebugConsole.RegisterLogCallback();
	}

	private string GetPrefabName()
	{
		// An empty or missing global option falls back to the constant name.
		string text = (string)GlobalOptions.instance.defaultDebugMenu;
		if (string.IsNullOrEmpty(text))
		{
			text = "DebugMenu";
		}
		return text;
	}

	/// <summary>
	/// Same three cases as the spawner: spawn on first use, respawn if the object is gone,
	/// otherwise despawn.
	/// </summary>
	private void ToggleMenuCallback()
	{
		if (this.debugMenu.parameters == null)
		{
			this.debugMenu = PoolObject.Spawn((AssetManagerRefStruct)this.GetPrefabName(), Vector3.zero, Quaternion.identity, base.transform);
		}
		else if (this.debugMenu.gameObject == null)
		{
			this.debugMenu.Respawn();
		}
		else
		{
			this.debugMenu.Despawn(false);
		}
	}

	/// <summary>
	/// Moving needs both a hold and an active drag; DragEnd clears both, so every move starts with
	/// a new hold.
	/// </summary>
	private void PressAndHold()
	{
		this.held = true;
	}

	private void DragBegin()
	{
		this.dragging = true;
	}

	private void DragEnd()
	{
		this.dragging = false;
		this.held = false;
	}

	/// <summary>
	/// Converts the pointer's screen position to world space with the QUALARA camera and copies
	/// only x and y, keeping z.
	/// </summary>
	public override void PoolLateUpdate()
	{
		if (this.dragging && this.held)
		{
			Vector2 vector = QUALARASystem.instance.camera.ScreenToWorldPoint(InputEx.mousePosition);
			Vector3 position = base.transform.position;
			position.x = vector.x;
			position.y = vector.y;
			base.transform.position = position;
		}
	}
}
