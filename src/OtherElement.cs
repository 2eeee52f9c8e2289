using System;
using UnityEngine;

/// <summary>
/// A menu row that slides between DefaultPos (out of view) and OpenPos, calling back when the
/// slide ends.
/// </summary>
public class OtherElement : MonoBehaviour {
	public exSpriteFont Title;
	public Vector3 DefaultPos;
	public Vector3 OpenPos;

	private Action slideCallback;

	public void Open( Action callback = null ) {
		Slide( DefaultPos, OpenPos, callback );
	}

	public void Close( Action callback = null ) {
		Slide( OpenPos, DefaultPos, callback );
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
