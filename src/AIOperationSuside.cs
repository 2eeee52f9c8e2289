/*
 * Sends the enemy on a kamikaze run at the player. Operate turns the enemy to face the player and
 * builds a world-space path from the configured points. It then moves the enemy along that path
 * with iTween over Time seconds at a linear pace. When the move is done, iTween sends a
 * "DoSusideMoveNext" message. While moving, Update keeps the animation state at idle.
 */
using UnityEngine;

[System.Serializable]
public class AIOperationSuside : AIOperationBase
{
	private EnemyController Enemy;
	
	public Vector3[] Path;

	public float Time;
	public override AIStatus Type
	{
		get
		{
			return AIStatus.Suside;
		}
	}
	public override void Operate()
	{
		base.Operate();
		Enemy = Controller.GetComponent<EnemyController>();
		// Copying keeps the configured Path unchanged, so each run converts the original offsets
		// again; Path needs at least one point.
		Vector3[] path = new Vector3[Path.Length];
		System.Array.Copy(Path, path, Path.Length);
		path[0] = Controller.transform.position;
		Enemy.transform.LookAt(PlayerController.GetInstance().transform.position);
		for(int i = 1; i < path.Length; i++){
			// Middle points are offsets rotated by the enemy's facing after LookAt, so they bend
			// toward the player.
			path[i] = Controller.transform.position + Enemy.transform.TransformDirection(path[i]);
			Debug.Log(path[i]);
		}
		// The last point always lands on the player's BombPoint, so a three-point Path becomes
		// start, one offset point, BombPoint.
		path[Path.Length - 1] = PlayerController.GetInstance().BombPoint.position;
		
		iTween.MoveTo(Enemy.gameObject, iTween.Hash("path", path, "time", this.Time, "easetype", iTween.EaseType.linear, "oncomplete", "DoSusideMoveNext"));
	}

	public override void Update()
	{
		Controller.characterAnimationState = AIController.AnimateState.idle;
	}
}
