/*
 * Keeps a skater's state as one integer bitmask, set whole through the constructor or SetFlags, or
 * one bit at a time through AddFlag and RemoveFlag with a Flags value. Each read-only property
 * tests one constant's bit, so callers can OR constants together when setting and read single
 * conditions back.
 */
using UnityEngine;

// Skater State

[RequireComponent (typeof (DebugSkater))]
[RequireComponent (typeof (Bailing))]
[RequireComponent (typeof (Riding))]
[RequireComponent (typeof (Grinding))]
[RequireComponent (typeof (Jumping))]

public class SkState
{	
	// bitmask constants
	public const int grind = 1, ground = 2, ignoreSnap = 4, launch = 8, torso = 16, backWheels = 32, land = 64;
	public const int vert = 128, animateVert = 256, noRotColl = 512, noGrav = 1024, noTurn = 2048, frontWheels = 4096;
	public const int noRotAnim = 8192, stopIK = 16384, offBoard = 32768, noGood = 65536;
	
	private int flags;
	
	public SkState(int f)
	{
		flags = f;
	}
	
	public void SetFlags(int f)
	{
		flags = f;
	}
	
	public void AddFlag(Flags flag)
	{
		// The enum ordinal is the shift, so LAUNCHING (3) sets 8, the launch bit.
		flags |= 1 << ((int) flag);
	}
	
	public void RemoveFlag(Flags flag)
	{
		// Clears only that bit; removing a flag that is not set changes nothing.
		flags &= ~(1 << ((int) flag));
	}
	
	public enum Flags
	{
        /// <summary>
        /// Order must match the constants, since AddFlag and RemoveFlag use ordinals as bit
        /// positions.
        /// </summary>
        GRINDING, GROUND_SNAPPING, IGNORE_SNAPPING, LAUNCHING, TORSO_TRACKING, ON_BACK_WHEELS, LANDING,
        VERT, ANIMATE_VERTICAL, NO_BOARD_ROT, NO_GRAV, NO_TURN, ON_FRONT_WHEELS, NO_BOARD_ROT_ANIM, STOP_IK, OFF_BOARD,
		NO_GOOD
	}
	
	public bool grinding
	{
		get {return (flags & grind) != 0;}
	}
	
	public bool groundSnapping
	{
		get {return (flags & ground) != 0;}
	}
	
	public bool ignoreGroundSnapCollision
	{
		get {return (flags & ignoreSnap) != 0;}
	}
	
	public bool launching
	{
		get {return (flags & launch) != 0;}
	}
	
	public bool torsoTracking
	{
		get {return (flags & torso) != 0;}
	}
	
	public bool onBackWheels
	{
		get {return (flags & backWheels) != 0;}
	}
	
	public bool landing
	{
		get {return (flags & land) != 0;}
	}
	
	public bool vertical
	{
		get {return (flags & vert) != 0;}
	}
	
	public bool animateVertical
	{
		get {return (flags & animateVert) != 0;}
	}
	
	public bool noBoardRotFromColl
	{
		get {return (flags & noRotColl) != 0;}
	}
	
	public bool noGravity
	{
		get {return (flags & noGrav) != 0;}
	}
	
	public bool noTurnInput
	{
		get {return (flags & noTurn) != 0;}
	}
	
	public bool onFrontWheels
	{
		get {return (flags & frontWheels) != 0;}
	}
	
	public bool noBoardRotFromAnim
	{
		get {return (flags & noRotAnim) != 0;}
	}
	
	public bool turnOffIK
	{
		get {return (flags & stopIK) != 0;}
	}
	
	public bool amOffBoard
	{
		get {return (flags & offBoard) != 0;}
	}
	
	/// <summary>
	/// NO_GOOD is ordinal 16, giving 65536.
	/// </summary>
	public bool sNoGood
	{
		get {return (flags & noGood) != 0;}
	}
}
