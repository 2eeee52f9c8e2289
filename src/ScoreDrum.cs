using UnityEngine;

/// <summary>
/// One result counter that rolls up from 0 to its value.
/// </summary>
public class ScoreDrum : MonoBehaviour {
	public exSpriteFont Value;

	public void Reset() {
		Value.text = "0";
	}

	public void Hide() {
		gameObject.SetActive( false );
	}

	public void ShowAnimation( int value ) {
		Reset();
		iTween.ValueTo( gameObject, iTween.Hash( "from", 0f, "to", (float)value, "time", 1f, "easetype", iTween.EaseType.linear, "onupdate", "OnDrumValueChanged" ) );
	}

	void OnDrumValueChanged( float val ) {
		Value.text = Mathf.RoundToInt( val ).ToString();
	}
}
