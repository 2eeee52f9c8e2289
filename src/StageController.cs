/*
 * Drives one stage run for the player. GameStart records difficulty and stage, picks the music,
 * may start the tutorial and calls LoadStage. LoadStage reads the stage prefab, places the player
 * and spawns the obstacles. When a sequence is cleared, the named path is looked up and PlayMove
 * walks the player's parent object along it with iTween. Callbacks switch the play state between
 * Walk and Shoot, and an optional turn runs at the end of the path. GameClear stops play, grants
 * unlocks and records progress once.
 */
using UnityEngine;

public class StageController : MonoBehaviour
	, IGameController
	{
	/// <summary>
	/// Stages per difficulty; it also spaces the cleared-stage IDs that GameClear saves.
	/// </summary>
	public	const	int	MAX_STAGES = 8;


//=============================================
//
//	Static Property
//
//=============================================
	public static	StageController	sInstance;


//=============================================
//
//	Inspector
//
//=============================================
	public	StageList                      StageDatas;
	/// <summary>
	/// Difficulty index as passed to GameStart; 0 and 1 select the rocket and laser unlocks in
	/// GameClear.
	/// </summary>
	public	int                            SenarioIndex;
	public	int                            CurrentStageIndex;
	/// <summary>
	/// Advanced by PlayMove when a move starts, not when the player arrives.
	/// </summary>
	public	int                            CurrentSequenceIndex;
    public  bool                           ShowAllSpawns;
    public  Stage                          CurrentStageInfo;
	public	Transform			           Player;
	public	Vector3						   LastRotation;
	public	float						   RotationSpeed = 10f;

	public StageData CurrentStage
		{
		get { return StageDatas.stageList[CurrentStageIndex]; }
		}

	public SequenceData CurrentStageStep
		{
		get { return StageDatas.stageList[CurrentStageIndex].SequenceList[CurrentSequenceIndex]; }
		}


//=============================================
//
//	MonoBehaviour Lifecycles
//
//=============================================
	void Awake()
		{
		// Set in Awake so that other objects can reach this controller from their Start.
		sInstance = this;
		//初期表示削除
		if (transform.childCount > 0) { Destroy(transform.GetChild(0).gameObject); }

		}

//=============================================
//
//	Public Methods
//
//=============================================

	public void GameStart(int difficulty, int stage)
		{
		SenarioIndex      = difficulty;
        CurrentStageIndex = stage;

        // Index 7 is the last of the MAX_STAGES stages, so it gets the final-stage music.
        if (sInstance.CurrentStageIndex == 7)
            {
            SoundController.PlayBGM(SoundController.BGMClips.LastBGM);
            }
        else
            {
            SoundController.PlayBGM(SoundController.BGMClips.Normal);
            }

        if (CurrentStageIndex == 0)
            {
            Debug.Log("StartTutorial");
            Tutorial.Startup();
            }

        // Runs after any tutorial startup, so the tutorial is already started when the stage
        // loads.
        LoadStage();
		}

	public void GameStart()
		{
		}

	public void LoadStage()
		{
		//ステージ情報読み込み
		GameObject stagePrefab = (GameObject)Resources.Load("Stages/Stage" + this.CurrentStageIndex.ToString("000"));
		// The Stage component is read from the loaded prefab asset without instantiating it; only
		// ObjectsPrefab is spawned below.
		this.CurrentStageInfo = stagePrefab.GetComponent<Stage>();

		//自機配置
		PlayerController.GetInstance().transform.parent.position = sInstance.CurrentStageInfo.PlayPosition;
		// The player is zeroed under its parent, so the parent's position and rotation alone set
		// where play begins.
		PlayerController.GetInstance().transform.localPosition   = Vector3.zero;
		PlayerController.GetInstance().transform.parent.rotation = sInstance.CurrentStageInfo.PlayRetation;
		PlayerController.GetInstance().transform.localRotation   = Quaternion.identity;
		PlayerController.GetInstance().rigidbody.velocity        = Vector3.zero;
		PlayerController.GetInstance().rigidbody.angularVelocity = Vector3.zero;

		//障害物配置
		GameObject stage = (GameObject)GameObject.Instantiate(this.CurrentStageInfo.ObjectsPrefab);
		// Filed under the Explosion container, so clearing that group or ClearAll destroys the
		// stage objects.
		TrashManager.Push(stage, TrashType.Explosion);
		}
	
	public void OnSequenceClear(string pathName)
		{
		iTweenPath path = null;

		// The first path whose name matches wins; with no match, no move starts and the sequence
		// index stays as it is.
		foreach (var p in this.CurrentStageInfo.Paths) { if (p.pathName == pathName) { path = p; break; } }

		if (path != null) { this.PlayMove(path); }
		}

	public void PlayMove(iTweenPath itween)
		{
		// Works on a copy of the path nodes, so the edits below leave the stored path unchanged.
		Vector3[] nodes = itween.nodes.ToArray();

		// The path starts where the player stands; then every node takes the player's current
		// height, so only x and z are followed.
		nodes[0] = PlayerController.GetInstance().transform.parent.position;
		for (int i = 0; i < nodes.Length; i++)
			{
			nodes[i] = new Vector3(nodes[i].x, PlayerController.GetInstance().transform.parent.position.y, nodes[i].z);
			}
		
		var ht = iTween.Hash(
			  "path", nodes
			, "time", itween.MoveTime
			, "easetype", iTween.EaseType.linear
			, "oncomplete", "MoveCompleted"
            , "delay", 1.5f
			, "oncompletetarget", this.gameObject
			, "onupdate", "OnMoveUpdate"
			, "onupdatetarget", this.gameObject
			, "onstart", "OnMoveStart"
			, "onstarttarget", this.gameObject
            , "orienttopath", true
			);
		
		// With a non-zero Euler, completion goes to OnMoveCompleted first, which turns the player
		// and then calls MoveCompleted itself.
		if (itween.Euler != Vector2.zero)
			{
			ht["oncomplete"]        = "OnMoveCompleted";
			ht["oncompletetarget"]  = this.gameObject;
			ht["oncompleteparams"]  =	new object[]	{
													itween.Euler,
													itween.RotationSpeed,
													};
			}
        iTween.MoveTo(PlayerController.GetInstance().transform.parent.gameObject, ht);

		this.CurrentSequenceIndex++;


		//Enemy Start
		EnemyGenerator.GetInstance().StepStart();
		}

	/// <summary>
	/// param must hold the Vector2 angles first and the float turn time second, as PlayMove builds
	/// it; any other types make the casts throw.
	/// </summary>
	public void OnMoveCompleted(object[] param)
		{
		PlayerController.GetInstance().State = PlayState.Shoot;
		Vector2 euler = (Vector2)param[0];
		float speed = (float)param[1];
		LastRotation                         = new Vector3(0, PlayerController.GetInstance().transform.parent.eulerAngles.y, 0);

		iTween.RotateTo(PlayerController.GetInstance().transform.parent.gameObject, iTween.Hash("rotation", new Vector3(euler.x, euler.y, 0), "time", speed, "oncomplete", "MoveCompleted", "oncompletetarget", this.gameObject));
		}

	public void MoveCompleted()
		{
		// Final step of every move: the camera resets, the heading is stored as a yaw-only
		// LastRotation and the state returns to Shoot.
		PlayerController.GetInstance().Player.Camera.Reset();
		LastRotation         = new Vector3(0, PlayerController.GetInstance().transform.parent.eulerAngles.y, 0);
		PlayerController.GetInstance().State = PlayState.Shoot;

		}

	public void OnMoveUpdate()
		{
		PlayerController.GetInstance().Player.Controller.MoveForward();
        }

	public void OnMoveStart()
		{
		PlayerController.GetInstance().State = PlayState.Walk;
		}

	public void GamePause()
		{
		}

	public void GameResume()
		{
		}

	public void GameClear()
		{
		Debug.Log("GameCleared");
		// The Stop status guard makes repeat calls do nothing, so sound, unlocks and the save
		// happen once.
		if (GameManager.Status != GameStatus.Stop)
            {
            GameManager.Status = GameStatus.Stop;

            SoundController.StopBGM();
            SoundController.PlaySE(SoundController.SEClips.Clear);

            // Clearing the last stage on difficulty 0 unlocks the rocket; the save flag keeps the
            // popup from showing it again.
            if (sInstance.CurrentStageIndex == 7 && sInstance.SenarioIndex == 0 && PlayerSave.GetInstance().IsWeaponUnlockRocket() == false)
                {
                GUIManager.GetMenu<Popup_Ending>().SetWeaponUnlock(Weapons.LUNCHER_KILL);
                PlayerSave.GetInstance().SetWeaponUnlockRocket();
                }
            if (sInstance.CurrentStageIndex == 7 && sInstance.SenarioIndex == 1 && PlayerSave.GetInstance().IsWeaponUnlockLaser() == false)
                {
                GUIManager.GetMenu<Popup_Ending>().SetWeaponUnlock(Weapons.LAZER_KILL);
                PlayerSave.GetInstance().SetWeaponUnlockLaser();
                }

            // The ID is stage plus difficulty times MAX_STAGES; for example stage 7 on difficulty
            // 1 gives 7 + 1 × 8 = 15.
            StageSave.GetInstance().SetClearedStageID((sInstance.CurrentStageIndex) + sInstance.SenarioIndex * StageController.MAX_STAGES);

            GUIManager.GetMenu<Menu_GameFace>().PrepareResult();
            }
        }

	public void GameOver()
		{
		}

	public void GameStop()
		{
		}
	}
