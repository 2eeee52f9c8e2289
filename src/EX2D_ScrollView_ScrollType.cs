/// <summary>
/// スクロールの種類（Paging: ページ単位で止まる）
/// </summary>
public enum EX2D_ScrollView_ScrollType
{
	Paging,
	Normal
}
