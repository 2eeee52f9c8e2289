/// <summary>
/// TrashManager が管理する後片付け対象の種類
/// </summary>
public enum TrashType
{
	Shell,
	Score,
	Debris,
	Spark,
	Dust,
	Impact,
	Projectile,
	Enemy,
	Explosion
}
