/*
 * Routes in-game shop purchases. requestPurchase maps a short product ID to its store index and
 * starts a native purchase in release builds; other builds grant the item at once. The store
 * reports completion through buyItem, which strips the bundle-identifier prefix and grants by the
 * same short ID, so both paths end in addItem. addItem applies the reward and then refreshes
 * whichever shop and common menus are currently enabled.
 */
using UnityEngine;

/// <summary>
/// ゲーム内ショップ
/// </summary>
public class ItemShop : MonoBehaviour
{
	#region Constant

	/// <summary>
	/// Short IDs are product IDs without the bundle identifier and dot prefix; buyItem relies on
	/// that form to reach addItem.
	/// </summary>
	public const string ITEM_ID_ADSREMOVER = "removeads";

	public const string ITEM_ID_GUTS1 = "guts1";
	public const string ITEM_ID_GUTS2 = "guts2";
	public const string ITEM_ID_GUTS3 = "guts3";
	public const string ITEM_ID_GUTS4 = "guts4";

	public const string ITEM_ID_BOMB1 = "bomb1";
	public const string ITEM_ID_BOMB2 = "bomb2";
	public const string ITEM_ID_BOMB3 = "bomb3";
	public const string ITEM_ID_BOMB4 = "bomb4";

	public const string ITEM_ID_ATK1 = "booster1";
	public const string ITEM_ID_ATK2 = "booster2";
	public const string ITEM_ID_ATK3 = "booster3";
	public const string ITEM_ID_ATK4 = "booster4";

	/// <summary>
	/// Store-side indices passed to Native.RequestPurchase; each must stay paired with the short ID
	/// of the same name.
	/// </summary>
	public const int ITEM_INDEX_ADSREMOVER = 0;

	public const int ITEM_INDEX_GUTS1 = 1;
	public const int ITEM_INDEX_GUTS2 = 2;
	public const int ITEM_INDEX_GUTS3 = 3;
	public const int ITEM_INDEX_GUTS4 = 4;

	public const int ITEM_INDEX_BOMB1 = 5;
	public const int ITEM_INDEX_BOMB2 = 6;
	public const int ITEM_INDEX_BOMB3 = 7;
	public const int ITEM_INDEX_BOMB4 = 8;

	public const int ITEM_INDEX_ATK1 = 9;
	public const int ITEM_INDEX_ATK2 = 10;
	public const int ITEM_INDEX_ATK3 = 11;
	public const int ITEM_INDEX_ATK4 = 12;
	
	#endregion
	
	/// <summary>
	/// フレームワーク呼び出し窓口(ShopButton-->_OnClick)
	/// </summary>
	/// <param name="shortId"></param>
	public static void requestPurchase ( string shortId )
	{
		// An unknown short ID matches no case and does nothing.
		switch ( shortId ) {
		case ITEM_ID_ADSREMOVER:
			// Only release builds go through the store; otherwise addItem grants the item without
			// any store call.
			if (Property.release) {
				Native.RequestPurchase (ITEM_INDEX_ADSREMOVER);
			} else {
				addItem (ITEM_ID_ADSREMOVER);
			}
			break;
		
		case ITEM_ID_GUTS1:
			if (Property.release) {
				Native.RequestPurchase (ITEM_INDEX_GUTS1);
			} else {
				addItem (ITEM_ID_GUTS1);
			}
			break;
		case ITEM_ID_GUTS2:
			if (Property.release) {
				Native.RequestPurchase (ITEM_INDEX_GUTS2);
			} else {
				addItem (ITEM_ID_GUTS2);
			}
			break;
		
		case ITEM_ID_GUTS3:
			if (Property.release) {
				Native.RequestPurchase (ITEM_INDEX_GUTS3);
			} else {
				addItem (ITEM_ID_GUTS3);
			}
			break;
		case ITEM_ID_GUTS4:
			if (Property.release) {
				Native.RequestPurchase (ITEM_INDEX_GUTS4);
			} else {
				addItem (ITEM_ID_GUTS4);
			}
			break;

		case ITEM_ID_BOMB1:
			if (Property.release) {
				Native.RequestPurchase (ITEM_INDEX_BOMB1);
			} else {
				addItem (ITEM_ID_BOMB1);
			}
			break;
		case ITEM_ID_BOMB2:
			if (Property.release) {
				Native.RequestPurchase (ITEM_INDEX_BOMB2);
			} else {
				addItem (ITEM_ID_BOMB2);
			}
			break;
		case ITEM_ID_BOMB3:
			if (Property.release) {
				Native.RequestPurchase (ITEM_INDEX_BOMB3);
			} else {
				addItem (ITEM_ID_BOMB3);
			}
			break;
		case ITEM_ID_BOMB4:
			if (Property.release) {
				Native.RequestPurchase (ITEM_INDEX_BOMB4);
			} else {
				addItem (ITEM_ID_BOMB4);
			}
			break;

		case ITEM_ID_ATK1:
			if (Property.release) {
				Native.RequestPurchase (ITEM_INDEX_ATK1);
			} else {
				addItem (ITEM_ID_ATK1);
			}
			break;
		case ITEM_ID_ATK2:
			if (Property.release) {
				Native.RequestPurchase (ITEM_INDEX_ATK2);
			} else {
				addItem (ITEM_ID_ATK2);
			}
			break;
		case ITEM_ID_ATK3:
			if (Property.release) {
				Native.RequestPurchase (ITEM_INDEX_ATK3);
			} else {
				addItem (ITEM_ID_ATK3);
			}
			break;
		case ITEM_ID_ATK4:
			if (Property.release) {
				Native.RequestPurchase (ITEM_INDEX_ATK4);
			} else {
				addItem (ITEM_ID_ATK4);
			}
			break;
		}
	}

	/// <summary>
	/// フレームワーク購入完了イベント
	/// </summary>
	/// <param name="productId"></param>
	public void buyItem ( string productId )
	{
		// e.g. a product ID made of the bundle identifier, a dot and "bomb2" becomes "bomb2"; an
		// ID without that prefix passes through unchanged.
		string shortId = productId.Replace( Property.BundleIdentifier + ".", string.Empty );
		addItem (shortId);
	}

	/// <summary>
	/// 配信用
	/// </summary>
	/// <param name="shortId"></param>
	private static void addItem ( string shortId )
	{
		// Each pack adds a fixed count of Life, Bomb or PowerBoost items; e.g. guts2 adds 13 Life.
		switch (shortId) {
		// Always saves the ads-removed flag, but adjusts the common menu's ads only while that
		// menu's controller is enabled.
		case ITEM_ID_ADSREMOVER:
			// 広告削除状態の保存
			PrefsAccessor.SetAdsRemoved(true);
			// 共通メニューの広告表示を調整
			if (GUIManager.GetMenu<Menu_Common>().ControllerEnabled) {
				GUIManager.GetMenu<Menu_Common>().AdjustByAdsRemoved ();
			}
			break;

		case ITEM_ID_GUTS1:
			// Life is the same item key that IntervalHealer reads to decide whether to heal.
			ItemController.GetInstance ().AddItem ("Life", 4);
			break;
		case ITEM_ID_GUTS2:
			ItemController.GetInstance ().AddItem ("Life", 13);
			break;
		case ITEM_ID_GUTS3:
			ItemController.GetInstance ().AddItem ("Life", 26);
			break;
		case ITEM_ID_GUTS4:
			ItemController.GetInstance ().AddItem ("Life", 66);
			break;
		
		case ITEM_ID_BOMB1:
			ItemController.GetInstance ().AddItem ("Bomb", 8);
			break;
		case ITEM_ID_BOMB2:
			ItemController.GetInstance ().AddItem ("Bomb", 26);
			break;
		case ITEM_ID_BOMB3:
			ItemController.GetInstance ().AddItem ("Bomb", 52);
			break;
		case ITEM_ID_BOMB4:
			ItemController.GetInstance ().AddItem ("Bomb", 132);
			break;

		case ITEM_ID_ATK1:
			ItemController.GetInstance ().AddItem ("PowerBoost", 4);
			break;
		case ITEM_ID_ATK2:
			ItemController.GetInstance ().AddItem ("PowerBoost", 13);
			break;
		case ITEM_ID_ATK3:
			ItemController.GetInstance ().AddItem ("PowerBoost", 26);
			break;
		case ITEM_ID_ATK4:
			ItemController.GetInstance ().AddItem ("PowerBoost", 66);
			break;
		}

		// ショップメニューのみ表示されているか判断
		if (GUIManager.GetMenu<Menu_Shop>().ControllerEnabled) {
			// Reached for every short ID, including unmatched ones, so enabled menus redisplay
			// current counts.
			GUIManager.GetMenu<Menu_Shop>().UpdateStatus ();
		}

		if (GUIManager.GetMenu<Menu_Common>().ControllerEnabled) {
			GUIManager.GetMenu<Menu_Common>().UpdateStatus ();
		}
	}
	
	/// <summary>
	/// インセンティブ付与(インセンティブの種類が多くなったらキー準備)
	/// </summary>
	public void addIncentive ( string incentiveType )
	{
		switch ( incentiveType ) {
		case "AuSmartPass":
			break;
		}
	}
}
