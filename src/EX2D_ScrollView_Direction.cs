/// <summary>
/// スクロールの向き
/// </summary>
public enum EX2D_ScrollView_Direction
{
	Horizontal,
	Vertical
}
