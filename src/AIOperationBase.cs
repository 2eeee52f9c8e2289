/*
 * Forms the base of one step in the AI's sequence, driven by AIOperationController. Operate starts
 * the step and by default marks it completed, so the controller's Next skips it later. Update runs
 * the step's per-tick behaviour. Over asks the controller to choose and start the next step, and
 * Stop calls Over by default.
 */
using UnityEngine;

[System.Serializable]
public abstract class AIOperationBase
{
	public AIOperationController OperationController { get;set; }

	public AIController Controller { get; set; }

	public bool IsCompleted { get;set; }

	/// <summary>
	/// 进行这个操作
	/// </summary>
	public virtual void Operate() 
	{
		IsCompleted = true;
	}
	
	/// <summary>
	/// 阻断
	/// </summary>
	public virtual void Break()
	{
	}
	
	/// <summary>
	/// 恢复
	/// </summary>
	public virtual void Resume()
	{
	}
	
	/// <summary>
	/// 终止
	/// </summary>
	public virtual void Stop()
	{
		Over();
	}

	public abstract void Update();

	protected virtual void Over()
	{
		OperationController.Next();
	}

	public abstract AIStatus Type
	{
		get;
	}
}
