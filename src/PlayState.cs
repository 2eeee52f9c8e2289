/// <summary>
/// プレイヤーの状態
/// </summary>
public enum PlayState
{
	Shoot,
	Walk
}
