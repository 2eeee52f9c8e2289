using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The enemy's brain: EnemyGenerator fills its operation queue, EnemyController hands it the
/// stats and calls Init, and every physics tick runs the current operation, which calls back
/// into the Do* actions below. It also takes the player's hits and shoots back.
/// </summary>
public class AIController : MonoBehaviour
{
	public enum AnimateState
	{
		idle,
		walk,
		shoot,
		die,
	}

	public float movingSpeed = 2;
	public float minimalDistance = 1;
	public float attakingDistance = 20;
	public float health = 100;
	public int minDamage;
	public int maxDamage;
	public EnemyController EnemyController;

	public Transform target;				//!< プレイヤー
	public float targetPointHeight;
	public float shootingPause = 1;			//!< 射撃の間隔(秒)

	public int currentWaypoint;
	public bool waypointModus;
	public AnimateState characterAnimationState;
	public string aimAnimation = "Fight";
	public Animation ModelAnimation;

	public AIOperationController OperationController;
	public List<GameObject> Bullets = new List<GameObject>();
	public bool IsHeadShoted;

	private const float BarragePause = 0.1f;	//!< バラ撒き射撃の弾の間隔(秒)
	private List<Vector3> waypoints = new List<Vector3>();
	private EnemyMuzzleFlash muzzleFlash;
	private int jumpedPaths;
	private bool isDead;

	public void CreateAITable()
	{
		OperationController = new AIOperationController(this);
	}

	/// <summary>
	/// Called by EnemyController.Start once the stats are set; the queue starts with the birth.
	/// </summary>
	public void Init()
	{
		muzzleFlash = GetComponentInChildren<EnemyMuzzleFlash>();
		OperationController.Next();
	}

	void FixedUpdate()
	{
		if (!isDead && OperationController != null && OperationController.CurrentOperation != null)
			OperationController.CurrentOperation.Update();
	}

	public void CreateWaypoint(Vector3 position, string name)
	{
		waypoints.Add(position);
	}

	public void ClearWaypoints()
	{
		waypoints.Clear();
		currentWaypoint = 0;
		rigidbody.velocity = Vector3.zero;
	}

	public void DoNothing()
	{
		characterAnimationState = AnimateState.idle;
		rigidbody.velocity = Vector3.zero;
	}

	public void DoIdle()
	{
		DoNothing();
	}

	/// <summary>
	/// Walks toward the current waypoint at movingSpeed, turning to it; a waypoint closer than
	/// minimalDistance passes on to the next one, the last one is kept.
	/// </summary>
	public void DoMove()
	{
		if (waypoints.Count == 0)
			return;
		Vector3 to = waypoints[currentWaypoint] - transform.position;
		if (to.magnitude < minimalDistance && currentWaypoint < waypoints.Count - 1)
			currentWaypoint++;
		characterAnimationState = AnimateState.walk;
		transform.LookAt(new Vector3(waypoints[currentWaypoint].x, transform.position.y, waypoints[currentWaypoint].z));
		rigidbody.velocity = to.normalized * movingSpeed;
	}

	/// <summary>
	/// Stands still facing the player.
	/// </summary>
	public void DoFindTarget()
	{
		rigidbody.velocity = Vector3.zero;
		transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
	}

	/// <summary>
	/// Steps forward out of the spawn point by speed each tick (EnemyController.BirthSpeed).
	/// </summary>
	public void DoBirth(float speed)
	{
		rigidbody.velocity = Vector3.zero;
		transform.position += transform.forward * speed;
	}

	public void DoShoot(Action callback)
	{
		Shot();
		callback();
	}

	public void DoBarrage(Action callback, int bullet)
	{
		StartCoroutine(Barrage(callback, bullet));
	}

	IEnumerator Barrage(Action callback, int bullet)
	{
		for (int i = 0; i < bullet; i++)
		{
			if (i > 0)
				yield return new WaitForSeconds(BarragePause);
			Shot();
		}
		callback();
	}

	/// <summary>
	/// One hit-scan shot at the player for minDamage to maxDamage.
	/// </summary>
	void Shot()
	{
		characterAnimationState = AnimateState.shoot;
		if (muzzleFlash != null)
		{
			muzzleFlash.gameObject.SetActive(true);
			muzzleFlash.Show();
		}
		PlayerController.GetInstance().ApplyDamage(UnityEngine.Random.Range(minDamage, maxDamage + 1));
	}

	/// <summary>
	/// iTween oncomplete of each AIOperationJump path; after the last one the AI runs again.
	/// </summary>
	void DoJumpNextPath()
	{
		if (isDead)
			return;
		AIOperationJump jump = (AIOperationJump)OperationController.CurrentOperation;
		if (++jumpedPaths >= jump.Paths.Count)
		{
			// Enabled before NextPath, which starts the next operation (a following jump disables it again).
			jumpedPaths = 0;
			enabled = true;
		}
		jump.NextPath();
	}

	/// <summary>
	/// iTween oncomplete of AIOperationSuside: the charge reached the player and blows up.
	/// </summary>
	void DoSusideMoveNext()
	{
		if (isDead)
			return;
		PlayerController.GetInstance().ApplyDamage(UnityEngine.Random.Range(minDamage, maxDamage + 1));
		SoundController.PlaySE(SoundController.SEClips.ChibiBomb);
		Die(false);
	}

	/// <summary>
	/// The message vp_BulletDual and BulletLaser send: object[]{ float damage, Weapons weapon }.
	/// </summary>
	void ApplyDamage(object[] param)
	{
		ApplyDamage((float)param[0], (Weapons)param[1]);
	}

	public void ApplyDamage(float damage, Weapons weapon)
	{
		if (isDead)
			return;
		health -= PlayerController.GetInstance().PowerBoost ? damage * 2 : damage;
		EL_Singleton<ScoreController>.GetInstance().StageScore.Hit++;
		SoundController.PlaySE(SoundController.SEClips.hit_enemy);
		if (health <= 0)
			Die(true);
	}

	public void BombToDie()
	{
		Die(true);
	}

	/// <summary>
	/// Dies once: the kill is scored by EnemyGenerator.OnEnemyDestroy (through
	/// EnemyController.OnDestroying), which also removes it from EnemyGenerator.Enemies at once.
	/// </summary>
	void Die(bool killed)
	{
		if (isDead)
			return;
		isDead = true;
		health = 0;
		characterAnimationState = AnimateState.die;
		StopAllCoroutines();
		if (killed)
		{
			EL_Singleton<EnemyGenerator>.GetInstance().OnCombo();
			SoundController.PlaySE(SoundController.SEClips.DestroyEnemy);
		}
		EnemyController.OnDestroying();
		Destroy(gameObject);
	}
}
