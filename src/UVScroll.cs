/*
 * Scrolls the main texture vertically at scrollSpeed full cycles per second.
 */
using UnityEngine;

public class UVScroll : MonoBehaviour {
	public float scrollSpeed = 1.0f;
	
	void Update () {
		float offset = Time.time * scrollSpeed - Mathf.Floor(Time.time * scrollSpeed);
		renderer.material.mainTextureOffset = new Vector2 (0f, offset);
	}
}
