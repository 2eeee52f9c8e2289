/// <summary>
/// ゲーム進行の通知を受けるコントローラ
/// </summary>
public interface IGameController
{
	/// <summary>
	/// Each progress event comes as its own call with no arguments.
	/// </summary>
	void GameStart();
	void GameStop();
	void GamePause();
	void GameResume();
	void GameClear();
	void GameOver();
}
