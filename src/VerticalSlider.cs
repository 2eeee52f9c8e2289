using UnityEngine;

/// <summary>
/// Scroll bar knob: a position of 0 puts it at TopY, 1 at BottomY.
/// </summary>
public class VerticalSlider : MonoBehaviour {
	public GameObject Knob;
	public float TopY;
	public float BottomY;

	public void SetSliderPosition( float position ) {
		Vector3 pos = Knob.transform.localPosition;
		pos.y = Mathf.Lerp( TopY, BottomY, Mathf.Clamp( position, 0f, 1f ) );
		Knob.transform.localPosition = pos;
	}
}
