// Stand-in for the vp_ FPS kit plug-in: the player's body controller.
using UnityEngine;

/// <summary>
/// The rig itself is carried along the stage path by a tween (StageController.PlayMove), which
/// calls MoveForward on every update of the walk; the controller only records that it walks.
/// </summary>
public class vp_FPSController : vp_Component
{
	private int m_LastStepFrame = -2;

	/// <summary>
	/// True while a path walk drives the controller (a step this frame or the one before).
	/// </summary>
	public bool IsWalking
	{
		get { return Time.frameCount - m_LastStepFrame <= 1; }
	}

	public void MoveForward()
	{
		m_LastStepFrame = Time.frameCount;
	}
}
