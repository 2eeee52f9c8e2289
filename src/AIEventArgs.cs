/*
 * Holds an AI's name, pose, health, tag, object and controller together as one data bundle; every
 * field defaults to null or zero.
 */
using UnityEngine;

public class AIEventArgs {
	public string name = null;
	public Vector3 position = new Vector3(0, 0, 0);
	public Quaternion rotation = new Quaternion(0, 0, 0, 0);
	public float health = 0;
	public string tag = null;
	public GameObject gameObject = null;
	public AIController AI;
}
