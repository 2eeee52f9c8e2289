/// <summary>
/// 終了フラグの判定方法（AND: 全て立っている / OR: どれか立っている）
/// </summary>
public enum EndFlagCondition
{
	AND,
	OR
}
