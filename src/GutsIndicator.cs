using UnityEngine;

/// <summary>
/// Header counter of the player's lives (the "Life" item count).
/// </summary>
public class GutsIndicator : MonoBehaviour {
	public exSpriteFont Value;

	public void Show() {
		gameObject.SetActive( true );
	}

	public void SetValue( int lives ) {
		Value.text = lives.ToString();
	}
}
