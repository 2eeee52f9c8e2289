using UnityEngine;

/// <summary>
/// A pause popup row sliding between DefaultPos (out of view) and OpenPos; the slide ignores the
/// time scale so it moves while the game is paused.
/// </summary>
public class CommonElement : MonoBehaviour {
	public exSpriteFont Title;
	public Vector3 DefaultPos;
	public Vector3 OpenPos;

	public void Open() {
		Slide( DefaultPos, OpenPos );
	}

	public void Close() {
		Slide( OpenPos, DefaultPos );
	}

	private void Slide( Vector3 from, Vector3 to ) {
		transform.localPosition = from;
		iTween.MoveTo( gameObject, iTween.Hash( "position", to, "time", 0.6f, "ignoretimescale", true, "islocal", true, "easetype", iTween.EaseType.easeOutExpo ) );
	}
}
