/// <summary>
/// 実績のレアリティ
/// </summary>
public enum RarityType
{
	Normal,
	Rare,
	SuperRare
}
