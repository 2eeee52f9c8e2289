/*
 * Keeps a named list of path nodes and registers itself in a static table keyed by name while
 * enabled. Names are lowercased both on registration and in GetPath, so lookups ignore case. Gizmo
 * drawing borrows a helper transform, places it at the last node to aim direction rays, then puts
 * it back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class iTweenPath : MonoBehaviour{
	
	/*///////////////////////////////////////////////////
	Variables
	///////////////////////////////////////////////////*/
	
	//Public Variables
	public string pathName = string.Empty;
	public float MoveTime;
	public Color pathColor = Color.cyan;
	public List<Vector3> nodes = new List<Vector3>{Vector3.zero, Vector3.zero};
	public int nodeCount;	
	public bool initialized;
	public string initialName = "";
	public Vector2 Euler;
	public float RotationSpeed;
	private Transform tempTransform;
    public Color GizmoColor=Color.red;
	
	/*///////////////////////////////////////////////////
	Static Variables
	///////////////////////////////////////////////////*/
	
	//Public Variables
	public static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
	
	/*///////////////////////////////////////////////////
	OnEnable
	///////////////////////////////////////////////////*/
	
	void OnEnable(){
		// Dictionary.Add throws if another enabled path already uses the same lowercased name.
		paths.Add(pathName.ToLower(), this);
	}	
	
	void OnDisable(){
		paths.Remove(pathName.ToLower());
	}
	
	/*///////////////////////////////////////////////////
	OnDrawGizmos
	///////////////////////////////////////////////////*/
	
	void OnDrawGizmos(){
		if (!enabled)
			return;
			if(nodes.Count>0){
                iTween.DrawPath(nodes.ToArray(),pathColor);
            }
			if(tempTransform==null){
			// Found once and cached, this transform serves only as scratch space for the direction
			// rays below.
			tempTransform=transform.parent.parent.parent.Find("ItweenPathRotation");
			}
            Gizmos.color = GizmoColor;
            Gizmos.DrawSphere(transform.position,1);
            // Needs a non-empty nodes list; the final node gets the smaller sphere.
            Gizmos.DrawSphere(nodes[nodes.Count-1],0.5f);
			Gizmos.color=Color.magenta;
			// From the last node, draws a 5-unit ray along heading Euler.y and two 20-unit rays 45
			// degrees either side; a y of zero skips all three.
			if(Euler.y!=0){
				Vector3 temp=tempTransform.position;
				tempTransform.position=nodes[nodes.Count-1];
				tempTransform.rotation=Quaternion.Euler(Vector3.up*Euler.y);
				Vector3 dir=tempTransform.TransformDirection(Vector3.forward*5);
				Gizmos.DrawRay(tempTransform.position,dir);
				tempTransform.rotation=Quaternion.Euler(Vector3.up*(Euler.y+45));
				dir=tempTransform.TransformDirection(Vector3.forward*20);
				Gizmos.DrawRay(tempTransform.position,dir);
				tempTransform.rotation=Quaternion.Euler(Vector3.up*(Euler.y-45));
				dir=tempTransform.TransformDirection(Vector3.forward*20);
				Gizmos.DrawRay(tempTransform.position,dir);
				// Position comes back from the saved value, but rotation is reset to identity
				// rather than its prior value.
				tempTransform.position=temp;
				tempTransform.rotation=Quaternion.identity;
				Gizmos.color = GizmoColor;
			}
	}
	
	/*///////////////////////////////////////////////////
	GetPath
	///////////////////////////////////////////////////*/
	
	public static Vector3[] GetPath(string requestedName){
		// Lowercased to match OnEnable's keys; returns an array of the nodes, or null when no path
		// has that name.
		requestedName = requestedName.ToLower();
        if (paths.ContainsKey(requestedName)) 
            return paths[requestedName].nodes.ToArray();
        Debug.Log("No path with that name exists! Are you sure you wrote it correctly?");
		return null;
	}
}
