using UnityEngine;
/// <summary>
/// Hides its renderer, which must exist, and drops any collider on wake.
/// </summary>
public class WaypointBehaviour: MonoBehaviour {

	public WaypointBehaviour() : base () {}
	// Use this for initialization
	void Awake () {
		// deactivate renderer vor GameMode
		renderer.enabled = false;
		if(gameObject.collider != null)
			Destroy(gameObject.collider);
	}
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
