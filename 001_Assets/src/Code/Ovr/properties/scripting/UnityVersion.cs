/*
 * Names the engine versions the code tells apart; plain Unity is value zero.
 */
using UnityEngine;

public enum UnityVersion
{
	Unity,
	Unity35,
	Unity4,
	Unity41,
	Unity42
}
