/*
 * Holds references to the game's master data lists as fields on the singleton component and, when
 * Start runs, copies each into a matching static field. Other code can then read the data through
 * names such as Stage or Weapon without fetching the singleton. The static fields stay null until
 * this Start has run.
 */
using UnityEngine;

public class MasterAccessor : EL_Singleton<MasterAccessor>
	{
	public	StageList		stageList;
	public	StagePropertyList	stagePropertyList;
	public	EnemyAIList		enemyAIList;
	public	AchievementList		achieveList;
	public	LevelList		levelList;
	public	TweenPathList		tweenPathList;
	public	WeaponList		weaponList;
	public	PlayerData		playerData;
	public	EnemyList		enemyList;

	public	static	StageList	Stage;
	public	static	StagePropertyList	StageProperty;
	public	static	EnemyAIList	EnemyAI;
	public	static	AchievementList	Achieve;
	public	static	LevelList	Level;
	public	static	TweenPathList	TweenPath;
	public	static	WeaponList	Weapon;
	public	static	PlayerData	Player;
	public	static	EnemyList	Enemy;

	/// <summary>
	/// Empty: the base singleton's setup hook needs no extra work here.
	/// </summary>
	protected override void Initialize ()
		{
		}

	/// <summary>
	/// Each static is assigned from the singleton instance, not from this, so whichever instance
	/// runs Start publishes the registered instance's lists.
	/// </summary>
	void Start()
		{
        Stage = EL_Singleton<MasterAccessor>.GetInstance().stageList;
		StageProperty = EL_Singleton<MasterAccessor>.GetInstance().stagePropertyList;
		EnemyAI = EL_Singleton<MasterAccessor>.GetInstance().enemyAIList;
		Achieve = EL_Singleton<MasterAccessor>.GetInstance().achieveList;
		Level = EL_Singleton<MasterAccessor>.GetInstance().levelList;
		TweenPath = EL_Singleton<MasterAccessor>.GetInstance().tweenPathList;
		Weapon = EL_Singleton<MasterAccessor>.GetInstance().weaponList;
		Player = EL_Singleton<MasterAccessor>.GetInstance().playerData;
		Enemy = EL_Singleton<MasterAccessor>.GetInstance().enemyList;
		}

	}
