using UnityEngine;

/// <summary>
/// Combo count shown during play from the second consecutive kill until the combo times out.
/// </summary>
public class ComboCounter : MonoBehaviour {
	public exSpriteFont Value;

	public bool IsOpened { get; private set; }

	public void Reset() {
		Value.text = string.Empty;
		Hide();
	}

	public void Show() {
		IsOpened = true;
		gameObject.SetActive( true );
	}

	public void Hide() {
		IsOpened = false;
		gameObject.SetActive( false );
	}

	public void SetValue( int count ) {
		Value.text = count.ToString();
	}
}
