using UnityEngine;

/// <summary>
/// The head's own collider (a child of the enemy). A hit here is passed on to the enemy's
/// AIController; a hit that kills makes a head shot, scored ×1.5 by EnemyGenerator.
/// </summary>
public class Head : MonoBehaviour
{
	private AIController AI;

	void Start()
	{
		Transform t = transform.parent;
		while (AI == null && t != null)
		{
			AI = t.GetComponent<AIController>();
			t = t.parent;
		}
	}

	/// <summary>
	/// The message vp_BulletDual and BulletLaser send: object[]{ float damage, Weapons weapon }.
	/// </summary>
	void ApplyDamage(object[] param)
	{
		if (AI.health <= 0)
			return;
		// IsHeadShoted must be set while the killing hit runs, since the kill is scored inside it.
		AI.IsHeadShoted = true;
		AI.ApplyDamage((float)param[0], (Weapons)param[1]);
		if (AI.health > 0)
			AI.IsHeadShoted = false;
		else
			EL_Singleton<ScoreController>.GetInstance().StageScore.HeadShort++;
	}
}
