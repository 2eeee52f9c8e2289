/// <summary>
/// 実績の解除条件。メンバー名がセーブのキーになるので名前を変えないこと
/// </summary>
public enum AchievementCondition
{
	DEFEAT,				// 敵の撃破数
	DEFEAT_SOLDIER,		// 兵士（Normal）の撃破数
	DEFEAT_CHIBI,		// チビ（Bomb）の撃破数
	DEFEAT_DEKABUTU,	// デカブツ（Boss）の撃破数
}
