/// <summary>
/// ダメージを与えた武器の種類（0～2 は武器番号の順）
/// </summary>
public enum Weapons
{
	GUN_KILL,			// 初期武器
	LUNCHER_KILL,		// ロケットランチャー
	LAZER_KILL,			// レーザーライフル
	EXPLOSION_KILL		// 爆発（メテオ）
}
