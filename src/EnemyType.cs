/// <summary>
/// 敵の種類
/// </summary>
public enum EnemyType
{
	Normal,
	Bomb,
	Boss
}
