/*
 * Fires a set number of barrages at a target. Each Update adds the fixed timestep and re-finds the
 * target. Every time more than three seconds have built up, it fires another DoBarrage with Bullet
 * shots, until Count barrages have gone. Each barrage reports back through Shooted, and the step
 * ends once the last one has reported.
 */
using UnityEngine;

[System.Serializable]
public class AIOperationBarrage : AIOperationBase
{
	public float Reload;
	public int MinCount;
	public int MaxCount;
	private int Count;
	public int Bullet;
	private int currentCount;
	private float time;
	public override AIStatus Type
	{
		get
		{
			return AIStatus.Barrage;
		}
	}
	
	public override void Operate()
	{
		// The integer Random.Range leaves out the max, so MinCount 2 and MaxCount 5 give 2 to 4
		// barrages; a Count of 0 fires nothing and never reaches Over here.
		Count = Random.Range (this.MinCount, this.MaxCount);
		base.Operate();
		currentCount = 0;
		time = 0;
	}
	
	public override void Update()
	{
		time += Time.fixedDeltaTime;
		Controller.DoFindTarget();
		if (time > 3)
		{
			time = 0;
			if (currentCount < Count)
			{
				currentCount ++;
				Controller.DoBarrage(Shooted, Bullet);
			}
		}
	}
	
	void Shooted()
	{
		if (currentCount >= Count)
		{
			Over();
		}
	}
}
