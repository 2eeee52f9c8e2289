using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The stage prefab (Stages/StageNNN) read by StageController and EnemyGenerator: the player's
/// start pose, the obstacles, the move paths between sequences and the enemies' spawn points.
/// </summary>
public class Stage : MonoBehaviour
{
	public Vector3 PlayPosition;
	public Quaternion PlayRetation = Quaternion.identity;
	public GameObject ObjectsPrefab;
	public List<iTweenPath> Paths = new List<iTweenPath>();
	public List<SpawnPoint> SpawnPoints = new List<SpawnPoint>();
}
