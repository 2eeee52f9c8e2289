/*
 * Looks up the AIController on this object or its children when the object wakes, and stores a
 * waypoint folder name and prefix that nothing here reads.
 */
using UnityEngine;

public class AIEnemyWaypointEditor : MonoBehaviour {

	private AIController aiController;

	public string wpFolderName = "Waypoints";
	public string wpPreFix = "Waypoint";

	// Use this for initialization
	void Start () {

	}

	void Awake() {
		aiController = gameObject.GetComponentInChildren<AIController>();
	}
}
