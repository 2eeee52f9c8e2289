using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// アイテム（"Life" スタミナ、"Bomb"、"PowerBoost"）の所持数を管理する。
/// 読み込みは ItemSave、保存は PrefsAccessor で行う
/// </summary>
public class ItemController : EL_Singleton<ItemController> {
	public List<ItemInfo> ItemInfos = new List<ItemInfo>() {
		new ItemInfo() { ItemName = "Life" },
		new ItemInfo() { ItemName = "Bomb" },
		new ItemInfo() { ItemName = "PowerBoost" }
	};

	/// <summary>
	/// 所持数の取得
	/// </summary>
	public int GetItemCount( string itemName ) {
		return GetItemCount( itemName, false );
	}

	/// <summary>
	/// 所持数の取得。load が true ならセーブデータから読み直す
	/// </summary>
	public int GetItemCount( string itemName, bool load ) {
		ItemInfo info = GetInfo( itemName );
		if( load ) {
			info.Count = PrefsAccessor.GetItem( itemName );
		}
		return info.Count;
	}

	/// <summary>
	/// 所持数を増やす（ファイルへの書き出しは次の保存時）
	/// </summary>
	public void AddItem( string itemName, int count ) {
		AddItem( itemName, count, false );
	}

	/// <summary>
	/// 所持数を増やす。save が true ならすぐファイルに書き出す
	/// </summary>
	public void AddItem( string itemName, int count, bool save ) {
		SetItem( itemName, GetInfo( itemName ).Count + count, save );
	}

	/// <summary>
	/// 1個使う（0未満にはしない）
	/// </summary>
	public void RemoveItem( string itemName ) {
		SetItem( itemName, Mathf.Max( GetInfo( itemName ).Count - 1, 0 ), false );
	}

	/// <summary>
	/// 所持数を設定する。save が true ならすぐファイルに書き出す
	/// </summary>
	public void SetItem( string itemName, int count, bool save ) {
		GetInfo( itemName ).Count = count;
		PrefsAccessor.SetItem( itemName, count );
		if( save ) {
			PrefsAccessor.Save();
		}
	}

	ItemInfo GetInfo( string itemName ) {
		return ItemInfos.Find( info => info.ItemName == itemName );
	}
}
