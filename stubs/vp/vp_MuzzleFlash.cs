// Stand-in for the vp_ FPS kit plug-in: the muzzle flash of a weapon.
using UnityEngine;

/// <summary>
/// Shows its renderer for FlashTime seconds on each Shoot.
/// </summary>
public class vp_MuzzleFlash : MonoBehaviour
{
	public float FlashTime = 0.05f;

	private float m_HideTime;

	public void Shoot()
	{
		m_HideTime = Time.time + FlashTime;
		if (renderer != null)
			renderer.enabled = true;
	}

	void Update()
	{
		if (renderer != null && renderer.enabled && Time.time >= m_HideTime)
			renderer.enabled = false;
	}
}
