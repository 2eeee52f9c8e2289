using System;
using System.Collections;
using UnityEngine;
using EL_SpriteDataLib;

/// <summary>
/// Fires from two meshes in turn. On each shot one mesh is held on WeaponFixTransform so it skips
/// the recoil, while the other stays on this transform and kicks back.
/// </summary>
public class vp_FPSShooterDual : vp_FPSShooter
{
	public Transform WeaponFixTransform;
	public GameObject WeaponMeshLeft;
	public GameObject WeaponMeshRight;

	protected bool switchWeapon;

	private Vector3 leftWeaponOriginPos;
	private Vector3 rightWeaponOriginPos;
	private Quaternion leftWeaponOriginRot;
	private Quaternion rightWeaponOriginRot;

	/// <summary>
	/// Rest poses are captured once, before any reparenting, because FixedUpdate eases the meshes
	/// back to them.
	/// </summary>
	protected void Start()
	{
		base.Start();
		leftWeaponOriginPos = WeaponMeshLeft.transform.localPosition;
		leftWeaponOriginRot = WeaponMeshLeft.transform.localRotation;
		rightWeaponOriginPos = WeaponMeshRight.transform.localPosition;
		rightWeaponOriginRot = WeaponMeshRight.transform.localRotation;
	}

	public override void Fire()
	{
		if (m_Weapon == null)
			return;

		if (Time.time < m_NextAllowedFireTime)
			return;

		// When empty, both meshes return to this transform so neither stays held on
		// WeaponFixTransform.
		if (AmmoCount < 1)
		{
			ResetRightWeapon();
			ResetLeftWeapon();
			//現在のクラスのAmmoCountは0のまま移動もなし、

			PlayerController.GetInstance().Player.AutoReload();
			return;
		}

		/// new fire
		m_NextAllowedFireTime = Time.time + ProjectileFiringRate;	// wait a moment until next allowed fire
		m_NextAllowedReloadTime = Time.time;
		// subtract a round from ammo count
		m_AmmoCount--;
		ScoreController.GetInstance().StageScore.Shell++;
		GUIManager.GetMenu<Menu_GameFace>().SetBulletCount(m_AmmoCount);

		/// weapon effects
		m_Weapon.ResetSprings(MotionPositionReset, MotionRotationReset, MotionPositionPause, MotionRotationPause);	// fire recoil, but summed to repeated automated firing
		m_Weapon.AddForce2(MotionPositionRecoil, MotionRotationRecoil);		// fire recoil, but summed to repeated automated firing
		if (audio != null)
		{
			audio.pitch = UnityEngine.Random.Range(SoundFirePitch.x, SoundFirePitch.y);		// vary the sound's pitch
			audio.clip = SoundFire;
			audio.Play();
		}

		// if a projectile (i.e. bullet) has been defined, create it now as its own game object
		if (ProjectilePrefab != null)
		{
			// Each projectile gets a random roll in whole degrees 0 to 359, then a yaw within plus
			// or minus ProjectileSpread.
			for (int i = 0; i < ProjectileCount; ++i)
			{
				GameObject p = null;
				p = CreateProjectile();

				// apply optional scale factor to projectile
				p.transform.localScale = new Vector3(ProjectileScale, ProjectileScale, ProjectileScale);

				// apply optional spray patterns to the projectile's rotation
				p.transform.Rotate(0,0,UnityEngine.Random.Range(0,360));
				p.transform.Rotate(0, UnityEngine.Random.Range(-ProjectileSpread, ProjectileSpread), 0);

				OnCreateProjectile(p);
			}
		}

		// When true, the left mesh is held for 0.1 seconds and the right one takes the recoil.
		// When false, the sides swap.
		if (switchWeapon)
		{
			WeaponMeshLeft.transform.parent = WeaponFixTransform;
			ResetRightWeapon();
			StartCoroutine(ResetLeftWeaponIn(0.1f));
			SetState("ShotLeft", false);
			SetState("ShotRight", true);
		}
		else
		{
			WeaponMeshRight.transform.parent = WeaponFixTransform;
			ResetLeftWeapon();
			StartCoroutine(ResetRightWeaponIn(0.1f));
			SetState("ShotRight", false);
			SetState("ShotLeft", true);
		}
		// This flips only after the projectiles exist, so OnCreateProjectile sees the side that
		// fired this shot.
		switchWeapon = !switchWeapon;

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

	void ResetRightWeapon()
	{
		WeaponMeshRight.transform.parent = transform;
	}

	IEnumerator ResetRightWeaponIn(float sec)
	{
		yield return new WaitForSeconds(sec);
		ResetRightWeapon();
	}

	void ResetLeftWeapon()
	{
		WeaponMeshLeft.transform.parent = transform;
	}

	IEnumerator ResetLeftWeaponIn(float sec)
	{
		yield return new WaitForSeconds(sec);
		ResetLeftWeapon();
	}

	/// <summary>
	/// Only meshes parented to this transform are eased back. Each step closes 5% of the position
	/// gap (0.1 becomes 0.095) and 30% of the rotation gap.
	/// </summary>
	protected void FixedUpdate()
	{
		if (WeaponMeshLeft.transform.parent == transform)
		{
			WeaponMeshLeft.transform.localPosition = Vector3.Lerp(WeaponMeshLeft.transform.localPosition, leftWeaponOriginPos, 0.05f);
			WeaponMeshLeft.transform.localRotation = Quaternion.Lerp(WeaponMeshLeft.transform.localRotation, leftWeaponOriginRot, 0.3f);
		}
		if (WeaponMeshRight.transform.parent == transform)
		{
			WeaponMeshRight.transform.localPosition = Vector3.Lerp(WeaponMeshRight.transform.localPosition, rightWeaponOriginPos, 0.05f);
			WeaponMeshRight.transform.localRotation = Quaternion.Lerp(WeaponMeshRight.transform.localRotation, rightWeaponOriginRot, 0.3f);
		}
	}

	/// <summary>
	/// Called once per projectile, after its scale and spread are set.
	/// </summary>
	protected virtual void OnCreateProjectile(GameObject p) { }
}
