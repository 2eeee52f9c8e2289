/// <summary>
/// 出現フラグの判定方法（AND: 全て立っている / OR: どれか立っている）
/// </summary>
public enum PopFlagCondition
{
	AND,
	OR
}
