using System;
using UnityEngine;

/// <summary>
/// designed for use with Mech (Human Lazer) or Mech_2 (Disco Bunny) weapon models
/// from the weapon pack package. this is a simple yet functional laser
/// cannon weapon - most of the code is reused from vp_FPSShooter
/// </summary>
public class vp_FPSShooterLaserRifle : vp_FPSShooter
{
	private BulletLaser firingBulletLaser;
	private bool isFiring;
	private float NextFireStopTime;
	public float FireTime = 5;

	protected void Start()
	{
		base.Start();
		isFiring = false;
	}

	/// <summary>
	/// Each call starts one beam that lasts FireTime seconds and costs a single round.
	/// </summary>
	public override void Fire()
	{
		// Only one beam at a time. Fire is ignored until Update ends the current beam.
		if (isFiring)
			return;

		if (m_Weapon == null)
			return;

		if (Time.time < m_NextAllowedFireTime)
			return;

		if (AmmoCount < 1)
		{
            //現在のクラスのAmmoCountは0のまま移動もなし、
			PlayerController.GetInstance().Player.AutoReload();
			return;
		}



		/// new fire
		m_NextAllowedFireTime = Time.time + ProjectileFiringRate;	// wait a moment until next allowed fire
		m_NextAllowedReloadTime = Time.time;
		// subtract a round from ammo count
		m_AmmoCount --;
		SoundController.PlaySE(SoundController.SEClips.Lazer);

		ScoreController.GetInstance().StageScore.Shell++;
		GUIManager.GetMenu<Menu_GameFace>().SetBulletCount(m_AmmoCount);

		isFiring = true;
		// Update checks against the same clock.
		NextFireStopTime = Time.timeSinceLevelLoad + FireTime;

		/// weapon effects
		m_Weapon.ResetSprings(MotionPositionReset, MotionRotationReset, MotionPositionPause, MotionRotationPause);	// fire recoil, but summed to repeated automated firing
		m_Weapon.AddForce2(MotionPositionRecoil, MotionRotationRecoil);	// fire recoil, but summed to repeated automated firing
		if (audio != null)
		{
			audio.pitch = UnityEngine.Random.Range(SoundFirePitch.x, SoundFirePitch.y);		// vary the sound's pitch
			audio.clip = SoundFire;
			audio.Play();
		}

		// if a projectile (i.e. bullet) has been defined, create it now as its own game object
		if (ProjectilePrefab != null)
		{
			GameObject p = null;
			p = CreateProjectile();
			// The beam is parented to the weapon so it follows the aim. It sits 1 unit ahead,
			// pitched -5 degrees.
			p.transform.parent = transform;
			p.transform.localPosition = Vector3.forward * 1f;
			p.transform.localEulerAngles = new Vector3(-5, 0, 0);

			// Kept so Update can destroy the beam when its time is up.
			firingBulletLaser = p.GetComponent<BulletLaser>();
		}

		// if a shell has been defined, delay a moment and then eject it from the weapon
		if (ShellPrefab != null)
		{
			// option 1: no delay (useful if you use the microsecond-detailed models from the
			// Weapon Pack to eject shells within the FPSExample's weapon meshes)
			if (ShellEjectDelay > 0)
			{
				// option 2: delay a moment
				vp_Timer.In(ShellEjectDelay, new vp_Timer.Callback(EjectShell));
			}
			else
			{
				EjectShell();
			}
		}

		// if muzzle flash has been defined, have that flash now
		if (m_MuzzleFlashComponent != null)
			m_MuzzleFlashComponent.Shoot();
	}

	protected void Update()
	{
		if (isFiring && NextFireStopTime <= Time.timeSinceLevelLoad) {
			isFiring = false;
			if (firingBulletLaser != null) {
				Destroy(firingBulletLaser.gameObject);
			}
			// An empty reload is started here, because Fire returns early while a beam is active.
			if (AmmoCount < 1)
			{
				PlayerController.GetInstance().Player.AutoReload();
			}
		}
	}
}
