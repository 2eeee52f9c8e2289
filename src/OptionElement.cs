using UnityEngine;

/// <summary>
/// An option row: slides like an OtherElement and shows its setting as the On or the Off sprite.
/// </summary>
public class OptionElement : OtherElement {
	public exSprite On;
	public exSprite Off;

	public void SetState( bool isOn ) {
		On.enabled = isOn;
		Off.enabled = !isOn;
	}
}
