/*
 * Places each dual-launcher rocket at alternating muzzle offsets and plays the launcher sound.
 */
using UnityEngine;

public class vp_FPSShooterDualRocketLauncher : vp_FPSShooterDual
{
	private Vector3 ProjectileOffset = new Vector3(0.16f, -0.13f, 0.35f);

	protected override void OnCreateProjectile(GameObject p)
	{
		SoundController.PlaySE(SoundController.SEClips.Launcher);
		Vector3 rot = p.transform.eulerAngles;
		// Zeroing roll undoes the random z spin Fire applies before this hook.
		p.transform.eulerAngles = new Vector3(rot.x, rot.y, 0);

		Vector3 pos = p.transform.position;
		// Fire flips switchWeapon after this call, so the local x offset alternates between 0.16
		// and -0.16 each shot.
		p.transform.position = pos + p.transform.TransformDirection(new Vector3(ProjectileOffset.x * (switchWeapon ? 1 : -1), ProjectileOffset.y, ProjectileOffset.z));
	}
}
