// Stand-in for the vp_ FPS kit plug-in: the shooter that fires a weapon's projectiles.
using UnityEngine;

/// <summary>
/// Sits beside a vp_FPSWeapon under the FPS camera. Fire creates ProjectilePrefab at the camera,
/// facing where the camera looks, within a fire rate and an ammo count; the player's reloads
/// refill the ammo after AmmoReloadTime. Projectiles are given the shooter's damage.
/// </summary>
public class vp_FPSShooter : vp_Component
{
	public GameObject ProjectilePrefab;
	public float ProjectileScale = 1f;
	public float ProjectileFiringRate = 0.3f;	// seconds between shots
	public int ProjectileCount = 1;
	public float ProjectileSpread = 0f;	// degrees of yaw either way

	public Vector3 MotionPositionRecoil = new Vector3(0f, 0f, -0.035f);
	public Vector3 MotionRotationRecoil = new Vector3(-10f, 0f, 0f);
	public float MotionPositionReset = 0.5f;
	public float MotionRotationReset = 0.5f;
	public float MotionPositionPause = 1f;
	public float MotionRotationPause = 1f;

	public GameObject ShellPrefab;
	public float ShellEjectDelay = 0f;

	public AudioClip SoundFire;
	public Vector2 SoundFirePitch = new Vector2(1f, 1f);	// lowest and highest pitch

	protected vp_FPSWeapon m_Weapon;
	protected vp_FPSCamera m_Camera;
	protected vp_MuzzleFlash m_MuzzleFlashComponent;
	protected float m_NextAllowedFireTime;
	protected float m_NextAllowedReloadTime;
	protected int m_AmmoCount;
	protected int m_AmmoMaxCount;
	protected float m_AmmoReloadTime = 1f;
	protected float m_Damage = 1f;

	public int AmmoCount
	{
		get { return m_AmmoCount; }
		set { m_AmmoCount = value; }
	}

	public int AmmoMaxCount
	{
		get { return m_AmmoMaxCount; }
	}

	public float AmmoReloadTime
	{
		get { return m_AmmoReloadTime; }
	}

	public float Damage
	{
		get { return m_Damage; }
	}

	protected virtual void Start()
	{
		m_Weapon = GetComponent<vp_FPSWeapon>();
		m_MuzzleFlashComponent = gameObject.GetComponentInChildren<vp_MuzzleFlash>();
		for (Transform t = transform; t != null && m_Camera == null; t = t.parent)
			m_Camera = t.GetComponent<vp_FPSCamera>();
	}

	public void SetAmmoReloadTime(float time)
	{
		m_AmmoReloadTime = time;
	}

	public void SetProjectileFiringRate(float rate)
	{
		ProjectileFiringRate = rate;
	}

	public void SetAmmoMaxCount(int count)
	{
		m_AmmoMaxCount = count;
	}

	public void SetShooterDamage(float damage)
	{
		m_Damage = damage;
	}

	public virtual void Fire()
	{
		if (m_Weapon == null || Time.time < m_NextAllowedFireTime || m_AmmoCount < 1)
			return;

		m_NextAllowedFireTime = Time.time + ProjectileFiringRate;
		m_NextAllowedReloadTime = Time.time;
		m_AmmoCount--;

		m_Weapon.ResetSprings(MotionPositionReset, MotionRotationReset, MotionPositionPause, MotionRotationPause);
		m_Weapon.AddForce2(MotionPositionRecoil, MotionRotationRecoil);
		if (audio != null)
		{
			audio.pitch = Random.Range(SoundFirePitch.x, SoundFirePitch.y);
			audio.clip = SoundFire;
			audio.Play();
		}

		for (int i = 0; ProjectilePrefab != null && i < ProjectileCount; ++i)
			CreateProjectile().transform.Rotate(0, Random.Range(-ProjectileSpread, ProjectileSpread), 0);

		if (ShellPrefab != null)
		{
			if (ShellEjectDelay > 0)
				vp_Timer.In(ShellEjectDelay, new vp_Timer.Callback(EjectShell));
			else
				EjectShell();
		}

		if (m_MuzzleFlashComponent != null)
			m_MuzzleFlashComponent.Shoot();
	}

	/// <summary>
	/// A projectile at the FPS camera, facing its aim, scaled by ProjectileScale, carrying the
	/// shooter's damage; kept in the projectile bin of TrashManager.
	/// </summary>
	protected GameObject CreateProjectile()
	{
		Transform aim = (m_Camera != null) ? m_Camera.transform : transform;
		GameObject p = (GameObject)Instantiate(ProjectilePrefab, aim.position, aim.rotation);
		TrashManager.Push(p, TrashType.Projectile);
		p.transform.localScale = new Vector3(ProjectileScale, ProjectileScale, ProjectileScale);

		vp_BulletDual bullet = p.GetComponent<vp_BulletDual>();
		if (bullet != null)
			bullet.Damage = m_Damage;
		BulletLaser laser = p.GetComponent<BulletLaser>();
		if (laser != null)
			laser.Damage = m_Damage;
		return p;
	}

	/// <summary>
	/// Drops a shell at the weapon into the shell bin of TrashManager.
	/// </summary>
	protected void EjectShell()
	{
		GameObject shell = (GameObject)Instantiate(ShellPrefab, transform.position, transform.rotation);
		TrashManager.Push(shell, TrashType.Shell);
	}
}
