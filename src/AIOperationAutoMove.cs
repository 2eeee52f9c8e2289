/*
 * Calls the controller's DoNothing on every Update; Operate only marks the step completed, and
 * this class never calls Over itself.
 */
using UnityEngine;

[System.Serializable]
public class AIOperationAutoMove : AIOperationBase
{
	public float Time;

	public override AIStatus Type
	{
		get
		{
			return AIStatus.AutoMove;
		}
	}

	public override void Operate()
	{
		base.Operate();

	}
	
	public override void Update()
	{
		Controller.DoNothing();
	}
}
