/*
 * Marks a bonus as locked by showing or hiding a lock sprite and its border, and can play a short
 * emphasis animation on them.
 */
using UnityEngine;

public class BonusIcon : MonoBehaviour {
	public exSprite LockIcon;
	public exSpriteBorder LockIconBorder;

	public void SetLock( bool islock ) {
		LockIcon.enabled = islock;
		LockIconBorder.enabled = islock;
	}

	public void AnimationLockIcon() {
		//ロックアイコン強調アニメーション
		LockIcon.gameObject.transform.localScale = new Vector3( 3f, 3f, 3f );
		// The lock icon starts at three times its size and eases back to normal size in 0.6
		// seconds.
		iTween.ScaleTo( LockIcon.gameObject, iTween.Hash( "scale", new Vector3( 1f, 1f, 1f ), "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.easeInOutExpo ) );
		//色を徐々にもとに戻していくアニメーション
		iTween.ValueTo( gameObject, iTween.Hash( "from", 0, "to", 1, "time", 0.6f, "easetype", iTween.EaseType.linear, "onupdate", "OnAlphaValueChanged" ) );

	}
	/// <summary>
	/// iTween calls this on each update of the 0 to 1 value tween, so the border fades in over 0.6
	/// seconds while keeping its colour.
	/// </summary>
	void OnAlphaValueChanged( float val ) {
    LockIconBorder.color = new Color( LockIconBorder.color.r, LockIconBorder.color.g, LockIconBorder.color.b, val );
	}
}
