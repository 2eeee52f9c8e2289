using UnityEngine;

/// <summary>
/// The aiming reticle; hidden while reloading and brought back in the last mode shown.
/// </summary>
public class ReticleChanger : MonoBehaviour {
	public enum Mode {
		Single,
	}

	public exSprite Reticle;
	public Mode CurrentMode = Mode.Single;

	public void Show( Mode mode ) {
		CurrentMode = mode;
		Reticle.enabled = true;
	}

	public void Hide() {
		Reticle.enabled = false;
	}

	public void Restore() {
		Show( CurrentMode );
	}
}
