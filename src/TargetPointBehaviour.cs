/*
 * Marks an AI's target point. In play mode, Awake removes the point's collider. In the editor
 * outside play mode, it draws a small wire sphere at the point. The sphere is green when the
 * parent has an AIController, with a red ray down by that controller's targetPointHeight, and red
 * otherwise.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TargetPointBehaviour : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// deactivate collider
		if(Application.isPlaying && gameObject.collider != null)
			Destroy(gameObject.collider);

	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnDrawGizmos()
	{
		if (!Application.isPlaying)
		{
			// The object needs a parent, since transform.parent is used without a check.
			if (gameObject.transform.parent.GetComponent<AIController>() != null)
			{
				Gizmos.color = Color.green;
				AIController parent = gameObject.transform.parent.GetComponent<AIController>();
				Debug.DrawRay(transform.position, (-Vector3.up) * parent.targetPointHeight, Color.red);
			}
			else
			{
				Gizmos.color = Color.red;
			}
			Gizmos.DrawWireSphere(gameObject.transform.position, 0.1f);
		}
	}
}
