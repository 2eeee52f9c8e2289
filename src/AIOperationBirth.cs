/*
 * Plays an enemy's spawn. Operate moves the enemy and its head to layer 2, Unity's built-in Ignore
 * Raycast layer, and starts a coroutine. Meanwhile Update drives DoBirth at the enemy's
 * BirthSpeed. The coroutine waits EnemyBirth.BirthTime when that component exists and otherwise
 * goes on at once. It then restores both objects to layer 9 and hands control on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AIOperationBirth : AIOperationBase
{
	private EnemyController Enemy;
	public override AIStatus Type
	{
		get
		{
			return AIStatus.Birth;
		}
	}

	public override void Operate()
	{
		base.Operate();
		this.Enemy = Controller.GetComponent<EnemyController>();
		Enemy.gameObject.layer = 2;
		Enemy.Head.gameObject.layer = 2;
		Controller.StartCoroutine(Next());
	}


	public override void Update()
	{
		Controller.DoBirth(Enemy.BirthSpeed);
	}
	
	IEnumerator Next()
	{
		if (Enemy.GetComponent<EnemyBirth>() != null)
			yield return new WaitForSeconds(Enemy.GetComponent<EnemyBirth>().BirthTime);
		
		// The step leaves the table so a looping sequence does not replay the spawn.
		OperationController.RemoveOperation(this);
		Enemy.gameObject.layer = 9;
		Enemy.Head.gameObject.layer = 9;
		Over();
	}
}
