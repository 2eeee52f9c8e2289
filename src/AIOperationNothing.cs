/*
 * Serves as the idle fallback step. Each Update calls DoNothing. Operate waits a random delay
 * between MinDelay and MaxDelay and then asks the controller for the next step. Break, Resume and
 * Stop are all empty, so only the delay can end this step.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AIOperationNothing : AIOperationBase
{
	//等待总时间
	private float Delay;
	
	public float MinDelay;
	
	public float MaxDelay;
	
	public override AIStatus Type
	{
		get
		{
			return AIStatus.Nothing;
		}
	}

	public override void Update()
	{
		Controller.DoNothing();
	}
	
	public override void Operate()
	{
		base.Operate();
		this.Delay = UnityEngine.Random.Range(MinDelay, MaxDelay);
		//设置成可以重复进入,否则进入了PingPong和Loop模式
		this.IsCompleted = true;
		Controller.StartCoroutine(Next());
	}

	public override void Break()
	{
	}
	
	public override void Resume()
	{
	}
	
	public override void Stop()
	{
	}

	IEnumerator Next()
	{
		//等待这么久
		yield return new WaitForSeconds(Delay);
		Over();
	}

	protected override void Over()
	{
		OperationController.Next();
	}
}
