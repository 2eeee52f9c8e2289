using System;

/// <summary>
/// アイテムの所持数
/// </summary>
[Serializable]
public class ItemInfo
{
	public string ItemName;
	public int Count;
}
