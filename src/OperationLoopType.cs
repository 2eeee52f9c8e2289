/// <summary>
/// AIの行動テーブルを全て終えた後の動き。Once は繰り返さず待機する
/// </summary>
public enum OperationLoopType
{
	Once,
	Loop,
	PingPong
}
