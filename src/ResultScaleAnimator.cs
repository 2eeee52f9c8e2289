using UnityEngine;

/// <summary>
/// Pops a result item in: its sprite comes back on and it shrinks from 3x to its normal size.
/// </summary>
public class ResultScaleAnimator : MonoBehaviour {
	public void ShowAnimation() {
		exSprite sprite = GetComponent<exSprite>();
		if( sprite != null ) {
			sprite.enabled = true;
		}
		transform.localScale = new Vector3( 3f, 3f, 3f );
		iTween.ScaleTo( gameObject, iTween.Hash( "scale", new Vector3( 1f, 1f, 1f ), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutExpo ) );
	}
}
