// Stand-in for the vp_ FPS kit plug-in: a weapon held by the FPS camera.
using UnityEngine;

/// <summary>
/// A weapon of vp_FPSCamera.Weapons with its shooter. Recoil is kept as plain state: the force
/// of the last kicks, reduced by the reset factors of ResetSprings.
/// </summary>
public class vp_FPSWeapon : vp_Component
{
	public vp_FPSShooter Shooter;
	public bool IsOneShoot;	// fires only on a touch that has just begun

	protected Vector3 m_PositionForce;
	protected Vector3 m_RotationForce;
	protected float m_PositionPause;
	protected float m_RotationPause;

	void Awake()
	{
		if (Shooter == null)
			Shooter = GetComponent<vp_FPSShooter>();
	}

	public void ResetSprings(float positionReset, float rotationReset, float positionPause, float rotationPause)
	{
		m_PositionForce = m_PositionForce * (1f - positionReset);
		m_RotationForce = m_RotationForce * (1f - rotationReset);
		m_PositionPause = positionPause;
		m_RotationPause = rotationPause;
	}

	public void AddForce2(Vector3 positional, Vector3 angular)
	{
		m_PositionForce += positional;
		m_RotationForce += angular;
	}
}
