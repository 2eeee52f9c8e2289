/// <summary>
/// 実績の状態
/// </summary>
public class AchievementState
{
	/// <summary>
	/// Plain int codes, so States arrays hold and compare them directly.
	/// </summary>
	public const int Lock = 0;
	public const int Active = 1;
	public const int Completed = 2;	
}

public class AchievementProgress
{
	// 情報
	public AchievementData Infromation;
	public int Number;
}
