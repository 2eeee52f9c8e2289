/*
 * Runs the game's top-level flow: it opens the title screen, starts a game through the door
 * transition, and passes GameStart on to the stage, enemy and player controllers. The enemy
 * generator and the player read the static Status it sets to decide whether to act. Time.timeScale
 * is set to 0 on pause and game over.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// GameManager
/// クライアントの処理管理クラス
/// シングルトン
/// </summary>

public class GameManager : EL_Singleton<GameManager>, IGameController
{
	public GameObject GameContents;		// ゲームオブジェクトの実態
	public StageController Stage;
	public PlayerController Player;
	public EnemyGenerator Enemy;
	public static GameStatus Status;
	public IGameController[] GameControllers;
	
	protected override void Initialize()
	{
		Application.targetFrameRate = 30;
		// Controllers get GameStart in this order: stage, then enemy generator, then player.
		GameControllers = new IGameController[] { Stage, Enemy, Player };
	}
	
	private void Start()
	{
		Status = GameStatus.Stop;
		SoundController.PlayBGM(SoundController.BGMClips.Start);
		GUIManager.Open<Menu_Title>();
	}
	
	public void GameStart()
	{
		Time.timeScale = 1f;
		StageController.sInstance.CurrentSequenceIndex = 0;
		
		GUIManager.Open<Menu_GameFace>();
		EL_Singleton<ScoreController>.GetInstance().StageScore.Initialize();
		foreach (var controller in GameControllers)
		{
			controller.GameStart();
		}
		
		GameContents.SetActive(true);
		Status = GameStatus.Playing;
	}

	public void GameStartCoroutine(Menu_StageConfirm contrl) {
		StartCoroutine (GameStarting (contrl));
	}

	/// <summary>
	/// The door closes before the stage is set up out of sight. Status then stays WaitPlaying
	/// through the 1 s wait and the door opening, so spawning and input stay off until Status
	/// becomes Playing.
	/// </summary>
	public IEnumerator GameStarting(Menu_StageConfirm contrl) {
		
		yield return new WaitForSeconds(0);
		yield return new WaitForSeconds(EL_Singleton<Door>.GetInstance().Close(delegate {}));
		yield return new WaitForSeconds(0.7f);
		
		SaveAccessor.Player.UseGuts();
		StageController.sInstance.GameStart(Menu_StageSelect.SelectedDifficultID, Menu_StageSelect.SelectedStageID);

		// Close Stage Confirm
		contrl.Close("None");
		GUIManager.Close<Menu_Common>();
		
		// string.Empty makes the parts join as text: difficulty 2 and stage index 0 give
		// "/stage/21".
		string aGaStage = Menu_StageSelect.SelectedDifficultID + string.Empty + (Menu_StageSelect.SelectedStageID + 1);
		Native.TrackPageView("/stage/" + aGaStage);

		SoundController.Adjust3DSoundSetting();
		
		Debug.Log("GameStarted");
		Time.timeScale = 1f;
		StageController.sInstance.CurrentSequenceIndex = 0;
		GUIManager.Open<Menu_GameFace>();
		EL_Singleton<ScoreController>.GetInstance().StageScore.Initialize();
		foreach (var controller in GameControllers)
		{
			controller.GameStart();
		}
		
		GameContents.SetActive(true);
		Status = GameStatus.WaitPlaying;

		yield return new WaitForSeconds(1f);
		
		yield return new WaitForSeconds(EL_Singleton<Door>.GetInstance().Open(delegate {}));
		
		EL_Singleton<LogoController>.GetInstance().PlayStartLogo(null);
		
		if (contrl.BoostUsed) {
			EL_Singleton<PlayerController>.GetInstance().UseItemPowerBoost();
		}
		
		Status = GameStatus.Playing;
	}
	
	public void GamePause()
	{
		Status = GameStatus.Pause;
		Time.timeScale = 0f;
	}
	
	public void GameResume()
	{
		Status = GameStatus.Playing;
		Time.timeScale = 1f;
	}
	
	public void GameOver()
	{
		GUIManager.GetMenu<Menu_GameOver>().Open("Default");
		Status = GameStatus.Stop;
		Time.timeScale = 0f;
	}
	
	/// <summary>
	/// Clearing the trash removes the enemies and birth effects that the enemy generator pushed
	/// there.
	/// </summary>
	public void GameClear()
	{
		TrashManager.ClearAll();
	}
	
	public void GameStop()
	{
		SoundController.PlayBGM(SoundController.BGMClips.Start);
		Status = GameStatus.Stop;
		TrashManager.ClearAll();
	}
}
