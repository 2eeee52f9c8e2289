using UnityEngine;

/// <summary>
/// The laser rifle's beam. vp_FPSShooterLaserRifle parents it to the weapon and destroys it when
/// the fire time ends; while it lives, the first thing along its forward is hit every
/// HitInterval seconds for Damage per second, through the same ApplyDamage message as
/// vp_BulletDual.
/// </summary>
public class BulletLaser : MonoBehaviour
{
	public Weapons Weapon = Weapons.LAZER_KILL;
	public float Range = 100f;
	public float Damage = 1f;	//!< per second
	public float HitInterval = 0.2f;
	public string DamageMethodName = "ApplyDamage";

	private float time;

	void Update()
	{
		time += Time.deltaTime;
		if (time < HitInterval)
			return;
		time -= HitInterval;

		RaycastHit hit;
		// all layers except 2, 29 and 30, as vp_BulletDual
		if (Physics.Raycast(new Ray(transform.position, transform.forward), out hit, Range, -1610612741))
		{
			hit.collider.SendMessage(DamageMethodName, new object[]{(object)(Damage * HitInterval), Weapon}, SendMessageOptions.DontRequireReceiver);
		}
	}
}
