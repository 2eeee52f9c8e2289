/// <summary>
/// ダイアログで押されたボタン（NONE ならコールバックしない）
/// </summary>
public enum EX2D_DialogButtonType
{
	NONE,
	OK,
	YES,
	NO
}
