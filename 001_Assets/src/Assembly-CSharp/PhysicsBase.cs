/*
 * Moves a skater's transform each tick from its velocity and time step, turns it by facing and
 * pitch rates, and carries it along with an object it stands on. Init must run first: it caches
 * the Skater component and the facing rate that Reset restores. UpdateTick moves and rotates the
 * skater and records its old position and velocity. LateTick then adds the mover's position and
 * yaw change since the last tick, and drops the mover once a short downward raycast stops hitting
 * it. MoveIt is the overridable movement step.
 */
using System;
using UnityEngine;

public class PhysicsBase : PoolObject
{
	public virtual void Init()
	{
		this.skater = base.GetComponent<Skater>();
		this.baseFacingSpeed = this.facingSpeed;
		this.isInitialized = true;
	}

	public virtual string GetGameName()
	{
		if (!string.IsNullOrEmpty(this.gameName))
		{
			return this.gameName;
		}
		// A null name fails this test and returns "Unknown"; only an empty name falls back to the
		// object's name.
		if (this.gameName == string.Empty && base.gameObject != null)
		{
			return base.gameObject.name;
		}
		return "Unknown";
	}

	public virtual void Reset()
	{
		this.velocity = Vector3.zero;
		this.oldVelocity = Vector3.zero;
		this.oldPosition = base.transform.position;
		this.ignoreCollision = false;
		this.mover = null;
		this.lastMover = null;
		this.facingSpeed = this.baseFacingSpeed;
		this.pitchSpeed = 0f;
		this.rollSpeed = 0f;
		this.gravity = Physics.gravity.y;
	}

	public virtual void UpdateTick(bool ghost)
	{
		if (ghost)
		{
			return;
		}
		// Displacement for this tick; for example, velocity (0,0,10) with dT 0.02 moves 0.2 units
		// forward.
		Vector3 move = this.velocity * this.dT;
		this.speed = this.velocity.magnitude;
		if (this.ignoreCollision)
		{
			this.skater.myTransform.position += move;
			GeneratedPlugin.DebugLog("bad physics move");
		}
		else
		{
			this.MoveIt(move);
		}
		if (this.bRotateThisFrame)
		{
			// Shifts the transform by its offset to the rotation node before turning. The matching
			// subtraction after the rotations uses the node's position at that later point.
			this.skater.myTransform.position += this.skater.rotationNode.position - this.skater.myTransform.position;
			if (Mathf.Abs(this.facingSpeed) > 0f && Mathf.Abs(this.pitchSpeed) > 0f)
			{
				if (this.rightAndUpDecoupled)
				{
					// A zero axis means none has been captured yet. It is taken once from
					// idealRotation and then held while both rates stay nonzero, so pitch keeps
					// turning about the same axis as yaw changes.
					if (this.rightAxis == Vector3.zero)
					{
						this.rightAxis = this.skater.idealRotation * Vector3.right;
						this.rightAxis.Normalize();
						this.upAxis = this.skater.idealRotation * Vector3.up;
						this.upAxis.Normalize();
					}
					Quaternion rotation = Quaternion.AngleAxis(this.pitchSpeed * this.dT, this.rightAxis);
					this.skater.myTransform.rotation = rotation * this.skater.myTransform.rotation;
					Quaternion rotation2 = Quaternion.AngleAxis(this.facingSpeed * this.dT, base.transform.up);
					this.skater.myTransform.rotation = rotation2 * this.skater.myTransform.rotation;
					this.skater.idealRotation = rotation * this.skater.idealRotation;
					this.skater.idealRotation = rotation2 * this.skater.idealRotation;
				}
				else
				{
					// The unnormalized sum of right and up is the pitch axis here; AngleAxis
					// normalizes it.
					Vector3 axis = this.skater.idealRotation * Vector3.right + this.skater.idealRotation * Vector3.up;
					Quaternion rotation3 = Quaternion.AngleAxis(this.pitchSpeed * this.dT, axis);
					this.skater.myTransform.rotation = rotation3 * this.skater.myTransform.rotation;
					this.skater.idealRotation = this.skater.myTransform.rotation;
				}
			}
			else if (Mathf.Abs(this.facingSpeed) > 0f)
			{
				Quaternion rotation4 = Quaternion.AngleAxis(this.facingSpeed * this.dT, this.skater.idealRotation * Vector3.up);
				this.skater.myTransform.rotation = rotation4 * this.skater.myTransform.rotation;
				this.skater.idealRotation = rotation4 * this.skater.idealRotation;
				// Clearing the axis makes the next pitch-only turn capture a fresh one.
				this.rightAxis = Vector3.zero;
			}
			else if (Mathf.Abs(this.pitchSpeed) > 0f)
			{
				if (this.rightAxis == Vector3.zero)
				{
					this.rightAxis = this.skater.idealRotation * Vector3.right;
				}
				Quaternion rotation5 = Quaternion.AngleAxis(this.pitchSpeed * this.dT, this.rightAxis);
				this.skater.myTransform.rotation = rotation5 * this.skater.myTransform.rotation;
				this.skater.idealRotation = rotation5 * this.skater.idealRotation;
			}
			else
			{
				this.rightAxis = Vector3.zero;
				this.upAxis = Vector3.zero;
			}
			this.skater.myTransform.position -= this.skater.rotationNode.position - this.skater.myTransform.position;
		}
		this.oldPosition = this.skater.myTransform.position;
		this.oldVelocity = this.velocity;
	}

	public virtual void LateTick()
	{
		Vector3 frameMove = this.velocity * this.dT;
		// Falls back to lastMover so a platform keeps being followed after mover is cleared each
		// tick.
		if (this.mover != null || this.lastMover != null)
		{
			if (this.mover == null)
			{
				this.mover = this.lastMover;
			}
			Vector3 moverDelta = this.mover.transform.position - this.lastMoverPos;
			// Both branches apply the platform's move; when it is level or moving down, vertical
			// velocity is also zeroed.
			if (moverDelta.y > 0f)
			{
				base.transform.position += moverDelta;
			}
			else
			{
				base.transform.position += moverDelta;
				this.velocity.y = 0f;
			}
			// The yaw difference can wrap, e.g. 1 - 359 = -358, which turns the same as +2
			// degrees.
			float yawDelta = this.mover.transform.rotation.eulerAngles.y - this.lastMoverRot.eulerAngles.y;
			base.transform.rotation = Quaternion.Euler(base.transform.rotation.eulerAngles.x, base.transform.rotation.eulerAngles.y + yawDelta, base.transform.rotation.eulerAngles.z);
			this.lastMoverPos = this.mover.transform.position;
			this.lastMoverRot = this.mover.transform.rotation;
			this.lastMover = this.mover;
			this.mover = null;
		}
		if (this.lastMover != null)
		{
			RaycastHit hit;
			// Casts down from one unit above; the reach grows with downward motion, e.g.
			// frameMove.y -0.1 gives 1.2.
			if (Physics.Raycast(base.transform.position + Vector3.up, -Vector3.up, out hit, 1.1f - frameMove.y))
			{
				if (hit.collider.gameObject != this.lastMover)
				{
					this.lastMover = null;
					return;
				}
			}
			else
			{
				this.lastMover = null;
			}
		}
	}

	protected virtual void MoveIt(Vector3 move)
	{
		this.skater.myTransform.position += move;
	}

	public static void IgnoreCollisionWithTag(Collider coll, string tag, bool ignore)
	{
		// Unity's bool conversion is false for null or destroyed colliders.
		if (coll)
		{
			foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag(tag))
			{
				if (gameObject.collider && gameObject.collider != coll)
				{
					Physics.IgnoreCollision(gameObject.collider, coll, ignore);
				}
			}
		}
	}

	public float gravity = Physics.gravity.y;

	internal float facingSpeed;

	internal float pitchSpeed;

	internal float rollSpeed;

	protected float baseFacingSpeed;

	internal Vector3 velocity;

	internal Vector3 oldVelocity;

	internal float speed;

	internal float lastSpeed;

	internal Vector3 oldPosition;

	internal bool ignoreCollision;

	/// <summary>
	/// Scales velocity and turn rates; it must be set before ticking, or nothing moves.
	/// </summary>
	internal float dT;

	protected bool bRotateThisFrame = true;

	public float cogY = 1f;

	public float cogZ = 0.35f;

	public bool rightAndUpDecoupled = true;

	internal GameObject mover;

	internal GameObject lastMover;

	internal Vector3 lastMoverPos;

	internal Quaternion lastMoverRot;

	public string gameName;

	private Skater skater;

	internal bool isInitialized;

	/// <summary>
	/// Zero means no pitch axis is held.
	/// </summary>
	private Vector3 rightAxis;

	private Vector3 upAxis;
}
