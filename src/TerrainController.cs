/*
 * Gathers the colliders on the listed objects and their children, and turns them all on or off
 * together.
 */
using System.Collections.Generic;
using UnityEngine;

public class TerrainController : EL_Singleton<TerrainController>
	{
	public	List<ColliderParameters>            Groups;
	public	List<GameObject>					ControlableColliders;
	public	List<Collider>						Colliders;

	void Start()
		{
		// Rebuilt from scratch at Start, so any colliders set in the inspector are replaced.
		Colliders.Clear();
		foreach (GameObject go in ControlableColliders) { 
			Colliders.AddRange(go.GetComponents<Collider>()); 
			// Unity's GetComponentsInChildren includes the object itself, so its own colliders
			// appear twice.
			Colliders.AddRange(go.GetComponentsInChildren<Collider>()); 
		}
		}

	public void SetCollidersEnable(bool enable)
		{
		for (int i = 0; i < Colliders.Count; i++)
			{
			Colliders[i].enabled = enable;
			}
		}
	}

[System.Serializable]
public class ColliderParameters
	{
	public GameObject       Group;
	public ColliderType		Collider;
	}
