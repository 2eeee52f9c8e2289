/*
 * After each frame's updates, keeps this listener on FlowGameObject while sound effects are on,
 * and otherwise at its parent's origin.
 */
using UnityEngine;

public class AudioListenerController : EL_Singleton<AudioListenerController>
{
	public GameObject FlowGameObject = null;

	private void LateUpdate()
	{
		if (SoundController.sIsSEEnabled)
		{
			transform.position = FlowGameObject.transform.position;
		}
		else
		{
			transform.localPosition = Vector3.zero;
		}
	}
}
