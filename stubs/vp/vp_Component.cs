// Stand-in for the vp_ FPS kit plug-in: the base component of the FPS classes.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the vp_FPS* classes. Keeps the names of the states switched on with SetState.
/// </summary>
public class vp_Component : MonoBehaviour
{
	protected HashSet<string> m_EnabledStates = new HashSet<string>();

	public void SetState(string state, bool enabled = true)
	{
		if (enabled)
			m_EnabledStates.Add(state);
		else
			m_EnabledStates.Remove(state);
	}
}
