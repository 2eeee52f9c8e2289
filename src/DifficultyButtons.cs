using UnityEngine;

/// <summary>
/// The row of five difficulty buttons; it slides between DefaultPos (out of view) and OpenPos
/// with the stage select screen.
/// </summary>
public class DifficultyButtons : MonoBehaviour {
	public GameObject[] Buttons = new GameObject[ 5 ];
	public Vector3 DefaultPos;
	public Vector3 OpenPos;

	public void SlideIn() {
		Slide( DefaultPos, OpenPos );
	}

	public void SlideOut() {
		Slide( OpenPos, DefaultPos );
	}

	private void Slide( Vector3 from, Vector3 to ) {
		transform.localPosition = from;
		iTween.MoveTo( gameObject, iTween.Hash( "position", to, "time", 0.65f, "islocal", true, "easetype", iTween.EaseType.easeOutExpo ) );
	}
}
