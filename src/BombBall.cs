/*
 * Spins its object about its local z axis at RotationSpeed degrees per second, independent of
 * frame rate.
 */
using UnityEngine;

public class BombBall : MonoBehaviour
{
	public float RotationSpeed = 5F;
	
	void Update() {
		transform.Rotate(Vector3.forward * Time.deltaTime * RotationSpeed);
	}
}
