using UnityEngine;

/// <summary>
/// Weapon panes of the play overlay: the Cursor marks the current weapon, whose ammo BulletCount
/// shows; icons of locked weapons stay hidden until ShowAllIcon. Also shows the bomb count.
/// </summary>
public class WeaponSelector : MonoBehaviour {
	public exSprite Icon0;
	public exSprite Icon1;
	public exSprite Icon2;
	public GameObject Cursor;
	public exSpriteFont BulletCount;
	public exSpriteFont BombCount;

	public int CurrentWeapon;

	public void Init() {
		// Same unlock rule as Menu_GameFace: one more weapon for each of rocket and laser.
		int unlocked = ( EL_Singleton<PlayerSave>.GetInstance().IsWeaponUnlockRocket() ? 1 : 0 ) + ( EL_Singleton<PlayerSave>.GetInstance().IsWeaponUnlockLaser() ? 1 : 0 );
		for( int id = 0; id < 3; id++ ) {
			GetIcon( id ).enabled = id <= unlocked;
		}
		SwitchWeapon( 0 );
	}

	public void SwitchWeapon( int id ) {
		PlayerController player = EL_Singleton<PlayerController>.GetInstance();
		player.Player.SetWeapon( id );
		CurrentWeapon = id;

		Vector3 pos = GetIcon( id ).transform.position;
		pos.z = Cursor.transform.position.z;
		Cursor.transform.position = pos;

		SetBulletCount( player.GetAmmonCount( id ) );
	}

	public void ShowAllIcon() {
		for( int id = 0; id < 3; id++ ) {
			GetIcon( id ).enabled = true;
		}
	}

	public void SetBulletCount( int count ) {
		BulletCount.text = count.ToString();
	}

	public void UpdateBombCount() {
		BombCount.text = ItemController.GetInstance().GetItemCount( "Bomb" ).ToString();
	}

	private exSprite GetIcon( int id ) {
		return id == 0 ? Icon0 : ( id == 1 ? Icon1 : Icon2 );
	}
}
