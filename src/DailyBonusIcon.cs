using UnityEngine;

/// <summary>
/// One day of the login bonus calendar; the stamp marks the day just claimed.
/// </summary>
public class DailyBonusIcon : MonoBehaviour {
	public exSprite Stamp;

	public void SetLock( bool isLock ) {
		Stamp.enabled = isLock;
	}
}
