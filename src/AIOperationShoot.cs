/*
 * Shoots a random number of times, each gap set by the controller's shootingPause. Each Update
 * adds the fixed timestep and re-finds the target, then fires another DoShoot once the pause has
 * passed. When the last shot reports back through Shooted, the step ends.
 */
using UnityEngine;

[System.Serializable]
public class AIOperationShoot : AIOperationBase
{
	public float Reload;
	public int MinCount;
	public int MaxCount;
	private int Count;
	private int currentCount;
	private float time;
	public override AIStatus Type
	{
		get
		{
			return AIStatus.Shoot;
		}
	}

	public override void Operate()
	{
		base.Operate();
		// The max is left out, so MinCount 1 and MaxCount 4 give 1 to 3 shots.
		Count = Random.Range (this.MinCount, this.MaxCount);
		currentCount = 0;
		time = 0;
	}
	
	public override void Update()
	{
		time += Time.fixedDeltaTime;
		Controller.DoFindTarget();
		if (time > Controller.shootingPause)
		{
			time = 0;
			if (currentCount < Count)
			{
				currentCount++;
				Controller.DoShoot(Shooted);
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
