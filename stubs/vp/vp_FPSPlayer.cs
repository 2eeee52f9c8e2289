// Stand-in for the vp_ FPS kit plug-in: the player with its weapons and reloads.
using System.Collections;
using UnityEngine;

/// <summary>
/// The FPS player: its camera (with the weapons) and body controller, the current weapon chosen
/// by index, and the reloads. Only the current weapon's GameObject is active.
/// </summary>
public class vp_FPSPlayer : vp_Component
{
	public vp_FPSCamera Camera;
	public vp_FPSController Controller;

	protected int m_CurrentWeaponIndex;
	protected bool m_Reloading;

	public vp_FPSWeapon CurrentWeapon
	{
		get { return (m_CurrentWeaponIndex < Camera.Weapons.Count) ? Camera.Weapons[m_CurrentWeaponIndex] : null; }
	}

	public vp_FPSShooter CurrentShooter
	{
		get { return (CurrentWeapon != null) ? CurrentWeapon.Shooter : null; }
	}

	void Awake()
	{
		if (Camera == null)
			Camera = gameObject.GetComponentInChildren<vp_FPSCamera>();
		if (Controller == null)
			Controller = GetComponent<vp_FPSController>();
	}

	void Start()
	{
		SetWeapon(m_CurrentWeaponIndex);
	}

	/// <summary>
	/// Makes Camera.Weapons[index] the current weapon and shooter.
	/// </summary>
	public void SetWeapon(int index)
	{
		m_CurrentWeaponIndex = index;
		for (int i = 0; i < Camera.Weapons.Count; ++i)
			Camera.Weapons[i].gameObject.SetActive(i == index);
	}

	/// <summary>
	/// Fills every weapon's ammo, drops a reload in progress and shows the current weapon's ammo.
	/// </summary>
	public void AllReload()
	{
		StopAllCoroutines();
		m_Reloading = false;
		foreach (vp_FPSWeapon weapon in Camera.Weapons)
			weapon.Shooter.AmmoCount = weapon.Shooter.AmmoMaxCount;
		if (CurrentShooter != null)
			GUIManager.GetMenu<Menu_GameFace>().SetBulletCount(CurrentShooter.AmmoCount);
	}

	/// <summary>
	/// Refills the current shooter after its reload time, showing the reload mark meanwhile.
	/// Calls during a reload are ignored.
	/// </summary>
	public void AutoReload()
	{
		vp_FPSShooter shooter = CurrentShooter;
		if (m_Reloading || shooter == null)
			return;
		m_Reloading = true;
		GUIManager.GetMenu<Menu_GameFace>().SetReload(true);
		StartCoroutine(Reload(shooter));
	}

	private IEnumerator Reload(vp_FPSShooter shooter)
	{
		yield return new WaitForSeconds(shooter.AmmoReloadTime);
		shooter.AmmoCount = shooter.AmmoMaxCount;
		m_Reloading = false;
		GUIManager.GetMenu<Menu_GameFace>().SetReload(false);
		if (shooter == CurrentShooter)
			GUIManager.GetMenu<Menu_GameFace>().SetBulletCount(shooter.AmmoCount);
	}
}
