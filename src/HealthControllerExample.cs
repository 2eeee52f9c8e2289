/*
 * Takes a flat 10 health for any collision whatever its tag, accepts ApplyDamage messages, and
 * shows the value on screen. Health can go below zero.
 */
using UnityEngine;

public class HealthControllerExample : MonoBehaviour {
	
	public float health = 100;

	
	protected void OnCollisionEnter(Collision collision)
	{
		string tag = collision.gameObject.tag;
		ApplyDamage(10);
	}
	
	public void ApplyDamage(float damage)
	{
		health -= damage;
	}
	
	private void OnGUI()
	{
		GUILayout.Label("Player Health: " + health);
	}
}
