/*
 * Runs an aim step. Operate picks a random wait and starts a coroutine. The coroutine turns the
 * enemy toward the player and plays the aim animation for one second. It then plays that clip's
 * "Wait" variant, waits, drops this step from the controller's table and hands control on. While
 * the step is active, Update holds the rigidbody still.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AIOperationAim : AIOperationBase
{
	//等待总时间
	private float Delay;
	
	public float MinDelay;
	
	public float MaxDelay;
	
	public override AIStatus Type
	{
		get
		{
			return AIStatus.Aim;
		}
	}

	public override void Update()
	{
		Controller.rigidbody.velocity = Vector3.zero;
	}

	public override void Operate()
	{
		base.Operate();
		this.Delay = UnityEngine.Random.Range(MinDelay, MaxDelay);
		this.IsCompleted = true;
		Controller.StartCoroutine(Next());
	}

	public override void Break()
	{
	}
	
	public override void Resume()
	{
	}
	
	/// <summary>
	/// Stop is empty, so stopping an aim does not call Over and does not advance the controller.
	/// </summary>
	public override void Stop()
	{
	}

	IEnumerator Next()
	{
		Controller.ModelAnimation.Stop();
		Controller.transform.LookAt(PlayerController.GetInstance().transform);
		Controller.ModelAnimation.Play(Controller.aimAnimation);
		Debug.Log(Controller.aimAnimation);
		yield return new WaitForSeconds(1);
		Controller.ModelAnimation.Play(Controller.aimAnimation + "Wait");

		//等待这么久
		yield return new WaitForSeconds(Delay);
		// Removing the step means Loop and PingPong resets will not run it again.
		OperationController.RemoveOperation(this);
		Over();
	}
}
