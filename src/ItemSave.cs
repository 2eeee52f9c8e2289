/*
 * Loads and saves item counts. Each ItemInfo of the ItemController is matched to a stored count by
 * its ItemName. Start loads the counts only when an ItemController instance exists.
 */
using UnityEngine;

//倉庫(itemの保存・取得など)
public class ItemSave : EL_Singleton<ItemSave> {
	void Start() {
		//ItemControllerの取得
		if( EL_Singleton<ItemController>.GetInstance() != null ) {
			//自分が持っているitem情報を読み込む
			LoadItemData();
		}
	}

	/// <summary>
	/// 自分が持っているitem情報を読み込む
	/// </summary>
	public void LoadItemData() {
		foreach( ItemInfo info in EL_Singleton<ItemController>.GetInstance().ItemInfos ) {
			// プレイヤーの持っている倉庫を取得し、リストに登録する
			info.Count = PrefsAccessor.GetItem( info.ItemName );
		}
	}

	public void Save() {
		foreach( ItemInfo info in EL_Singleton<ItemController>.GetInstance().ItemInfos ) {
			PrefsAccessor.SetItem( info.ItemName, info.Count );
		}
	}
}
