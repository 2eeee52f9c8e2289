/// <summary>
/// ゲームの進行状態
/// </summary>
public enum GameStatus
{
	Stop,
	WaitPlaying,
	Playing,
	Pause,
	Tutorial
}
