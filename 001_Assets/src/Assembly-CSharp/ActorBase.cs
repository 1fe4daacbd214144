using System;
using UnityEngine;

public class ActorBase : PhysicsBase
{
	public override void Init()
	{
		this.body = base.GetComponent<Rigidbody>();
		base.Init();
	}

	public virtual bool GroundState()
	{
		return !this.iAir;
	}

	public virtual void UpdateSenses()
	{
	}

	public virtual bool isThisStateInSetWithLast()
	{
		return false;
	}

	public virtual void UpdateTransitions()
	{
	}

	public virtual bool UpdateStates()
	{
		return false;
	}

	public virtual void UpdatePostMove()
	{
	}

	protected virtual void UpdateTerrainAndPaths()
	{
	}

	public override void UpdateTick(bool ghost)
	{
		if (this.paused)
		{
			return;
		}
		this.dT = Time.deltaTime;
		this.UpdateTerrainAndPaths();
		this.UpdateSenses();
		this.UpdateTransitions();
		if (this.UpdateStates() && !this.isThisStateInSetWithLast())
		{
			this.ClearStateSenses();
		}
		base.UpdateTick(ghost);
		this.UpdatePostMove();
		this.ClearFrameSenses();
	}

	// Senses that hold for the whole of a loco state.
	private void ClearStateSenses()
	{
		this.iLocoLooped = false;
		this.iFlipPressedThisState = false;
		this.iSpinPressedThisState = false;
		this.iSpinHeldThisState = false;
	}

	// Senses gathered for one tick (the board finds the rail again each tick). The input flags belong to PlayerInput and
	// iAir to the board.
	private void ClearFrameSenses()
	{
		this.iAerialBack = false;
		this.iAerialForward = false;
		this.iBackward = false;
		this.iBail = false;
		this.iBounce = false;
		this.iBronze = false;
		this.iCanSlide = false;
		this.iChestBounce = false;
		this.iCurbCollide = false;
		this.iDismount = false;
		this.iFail = false;
		this.iFlipBack = false;
		this.iFlipForward = false;
		this.iFlipTrick = false;
		this.iFrontWheelCollide = false;
		this.iGold = false;
		this.iGrind = false;
		this.iInternalCollision = false;
		this.iKick = false;
		this.iLandAhoy = false;
		this.iLeftways = false;
		this.iLipApproach = false;
		this.iPipeDown = false;
		this.iPipeUp = false;
		this.iPostCrouch = false;
		this.iReflectBS = false;
		this.iReflectFS = false;
		this.iRightways = false;
		this.iSilver = false;
		this.iSkim = false;
		this.iSlightlyBackward = false;
		this.iSoftLeftways = false;
		this.iSoftRightways = false;
		this.iStopped = false;
		this.iTeleport = false;
		this.iUpward = false;
		this.iVert = false;
		this.iWheelCollided = false;
	}

	internal bool paused;

	internal bool inShopMode;

	internal Rigidbody body;

	internal bool iAerialBack;

	internal bool iAerialForward;

	internal bool iAir;

	internal bool iBackward;

	internal bool iBail;

	internal bool iBounce;

	internal bool iBronze;

	internal bool iCanSlide;

	internal bool iCarve;

	internal bool iChestBounce;

	internal bool iCurbCollide;

	internal bool iDismount;

	internal bool iFail;

	internal bool iFlipBack;

	internal bool iFlipForward;

	internal bool iFlipPressedThisState;

	internal bool iFlipTrick;

	internal bool iFrontWheelCollide;

	internal bool iGold;

	internal bool iGrind;

	internal bool iInternalCollision;

	internal bool iJumpHeld;

	internal bool iJumpReleased;

	internal bool iKick;

	internal bool iLandAhoy;

	internal bool iLandTriggered;

	internal bool iLeft;

	internal bool iLeftDown;

	internal bool iLeftUp;

	internal bool iLeftways;

	internal bool iLipApproach;

	internal bool iLocoLooped;

	internal bool iPipeDown;

	internal bool iPipeUp;

	internal bool iPostCrouch;

	internal bool iReflectBS;

	internal bool iReflectFS;

	internal bool iRevert;

	internal bool iRight;

	internal bool iRightways;

	internal bool iSilver;

	internal bool iSkim;

	internal bool iSlightlyBackward;

	internal bool iSoftLeftways;

	internal bool iSoftRightways;

	internal bool iSpinHeldThisState;

	internal bool iSpinPressedThisState;

	internal bool iStopped;

	internal bool iTeleport;

	internal bool iTweakHeld;

	internal bool iUpward;

	internal bool iVert;

	internal bool iWheelCollided;
}
