/*
 * Named integer codes for AI behaviour states, with zero meaning none.
 */
using UnityEngine;

public enum AIStatus
{
		Nothing=0,
		Birth=1,
		Move=2,
		Shoot=3,
		Idle=4,
		Jump=5,
		Suside=6,
		Barrage=7,
		AutoMove=8,
		Aim=9,

}
