/*
 * Shows a muzzle flash that spins every frame and turns itself off Duration seconds after Show.
 */
using UnityEngine;
using System.Collections;

public class EnemyMuzzleFlash : MonoBehaviour {

	public float Duration;

	public void Show() {
		StartCoroutine( AutoHide() );
	}

	IEnumerator AutoHide() {
		yield return new WaitForSeconds( Duration );
		gameObject.SetActive( false );
	}

	void Update() {
		// The spin is 30 degrees per frame, so its speed depends on the frame rate.
		transform.Rotate( Vector3.forward * 30 );
	}
}
