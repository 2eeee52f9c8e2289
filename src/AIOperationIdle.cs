/*
 * Calls DoIdle, holds the rigidbody still every Update, and after a random delay between MinDelay
 * and MaxDelay hands control on. It stays in the table, so looping replays it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AIOperationIdle : AIOperationBase
{
	//等待总时间
	private float Delay;

	public float MinDelay;

	public float MaxDelay;

	public override AIStatus Type
	{
		get
		{
			return AIStatus.Idle;
		}
	}

	public override void Operate()
	{
		base.Operate();
		this.Delay = UnityEngine.Random.Range(MinDelay, MaxDelay);
		Controller.DoIdle();
		Controller.StartCoroutine(Next());
	}

	public override void Update()
	{
		Controller.rigidbody.velocity = Vector3.zero;
	}

	IEnumerator Next()
	{
		//等待这么久
		yield return new WaitForSeconds(Delay);
		Over();
	}
}
