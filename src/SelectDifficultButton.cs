using UnityEngine;

/// <summary>
/// A difficulty button; the Lock sprite covers it while the difficulty is locked.
/// </summary>
public class SelectDifficultButton : MonoBehaviour {
	public exSprite Lock;

	public void SetLock( bool isLock ) {
		Lock.enabled = isLock;
	}
}
