using System;
using UnityEngine;

/// <summary>
/// An option row: slides between DefaultPos (out of view) and OpenPos and shows its setting as
/// the On or the Off sprite.
/// </summary>
public class OptionElement : MonoBehaviour {
	public exSpriteFont Title;
	public exSprite On;
	public exSprite Off;
	public Vector3 DefaultPos;
	public Vector3 OpenPos;

	private Action slideCallback;

	public void Open( Action callback ) {
		Slide( DefaultPos, OpenPos, callback );
	}

	public void Close( Action callback ) {
		Slide( OpenPos, DefaultPos, callback );
	}

	public void SetState( bool isOn ) {
		On.enabled = isOn;
		Off.enabled = !isOn;
	}

	private void Slide( Vector3 from, Vector3 to, Action callback ) {
		slideCallback = callback;
		transform.localPosition = from;
		iTween.MoveTo( gameObject, iTween.Hash( "position", to, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutExpo, "oncomplete", "OnSlideCompleted" ) );
	}

	void OnSlideCompleted() {
		Action callback = slideCallback;
		slideCallback = null;
		if( callback != null ) {
			callback();
		}
	}
}
