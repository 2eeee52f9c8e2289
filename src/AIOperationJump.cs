/*
 * Moves the enemy along a series of iTween paths. Operate checks that each path has a matching
 * time, disables the AIController component and starts the first path. Each move runs in local
 * coordinates at a linear pace. When a move completes, iTween sends a "DoJumpNextPath" message to
 * the enemy object. After the last path the step stops, which calls Over; this class never
 * re-enables the controller.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AIOperationJump : AIOperationBase
{
	private EnemyController Enemy;

	public List<Vector3[]> Paths;

	public float[] Times;

	int current = -1;

	public AIOperationJump()
	{
		Paths = new List<Vector3[]>();
	}

	public override AIStatus Type
	{
		get
		{
			return AIStatus.Jump;
		}
	}

	public override void Operate()
	{
		base.Operate();
		Enemy = Controller.GetComponent<EnemyController>();
		current = -1;

		if (this.Paths.Count != this.Times.Length) throw new System.ArgumentException("You need check size of Paths and Times.");

		Controller.enabled = false;
		NextPath();
	}

	public void NextPath()
	{
		current ++;
		// With two paths, the calls start paths 0 and 1, and the third call finds current equal to
		// 2 and stops.
		if (Paths.Count > current)
		iTween.MoveTo(Enemy.gameObject, iTween.Hash("path", this.Paths[current], "time", this.Times[current], "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "DoJumpNextPath"));
		else
		Stop();
	}

	public override void Update()
	{
		Controller.rigidbody.velocity = Vector3.zero;
	}
}
