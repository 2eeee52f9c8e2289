/*
 * Bridges Unity to Android Java helper classes. Each call builds an AndroidJavaClass named from
 * Property.BundleIdentifier plus a helper class name and invokes a static method on it. Most calls
 * check Property.release first and return a fixed default outside release builds, so in those
 * builds they never touch Java. The only state kept on the Unity side is whether a boot time has
 * been received from Java.
 */
using UnityEngine;
using System;

public static class Native
{
	// 起動時間を受信したかどうかのフラグ
	private static bool isNativeTimeReceived = false;

#region IndicatorPlugin
	
	/// <summary>
	/// 処理中Indicator表示
	/// </summary>
	public static void ShowIndicator ()
	{
		if (!Property.release) { return;}
	}
	
	/// <summary>
	/// 処理中Indicator非表示
	/// </summary>
	public static void HideIndicator ()
	{
		if (!Property.release) { return;}
	}
	
#endregion

#region StoreKitPlugin
	
	public static void RequestPurchase ( int index )
	{
		// Unlike most calls here, this is not gated on release; ItemShop only calls it in release
		// builds, passing one of its ITEM_INDEX constants.
		AndroidJavaClass jClass = new AndroidJavaClass ( Property.BundleIdentifier + ".InAppBillingHelper" );
		jClass.CallStatic ( "requestMarket", index );
	}
	
#endregion

#region Analytics
	// 解析用外部IF
	public static void TrackPageView ( string page )
	{
		// With analytics off nothing is sent, which also silences the Track helpers below because
		// they all route through here.
		if ( !Property.analytics ) { return; }
		AndroidJavaClass jClass = new AndroidJavaClass ( Property.BundleIdentifier + ".AnalyticsHelper" );

		jClass.CallStatic ( "trackPageView", page );
	}
	
	// 解析用外部IF、チュートリアルトラッキング
	public static void TrackTutorial ( int tutorialState )
	{
		
		// Each tracker puts a two-letter path before its number; e.g. clearing stage 3 sends
		// "/SC/3".
		TrackPageView ("/TT/" + tutorialState);
	}
	
	// 解析用外部IF、ステージクリアトラッキング
	public static void TrackStageClear ( int stage )
	{
		TrackPageView ("/SC/" + stage);
	}
	
	// 解析用外部IF、ステージリタイアトラッキング
	public static void TrackStageRetire ( int retire )
	{
		TrackPageView ("/SR/" + retire);
	}

	// 解析用外部IF、魔法実行トラッキング
	public static void TrackAlchemyExecute ( int magicID )
	{
		TrackPageView ("/AE/" + magicID);
	}
	
#endregion
	
	// レビューページに飛ばす
	public static void goReview ()
	{
		// The review page opens at most once while prefs persist, because REVIEW_FLAG is set to 1
		// and saved right after the call and checked here first.
		if ( PlayerPrefs.GetInt ( "REVIEW_FLAG", 0 ) == 1) { return; }
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".AppHelper" );
		if( appHelper != null ){
			appHelper.CallStatic("goReview");
			PlayerPrefs.SetInt ( "REVIEW_FLAG", 1 );
			PlayerPrefs.Save ();
		}
	}

	// 開発者サイトに飛ばす
	public static void goDeveloperSite ()
	{
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".AppHelper" );
		
		if( appHelper != null ){
			appHelper.CallStatic("goDeveloperSite"); 
		}
	}

	// 画面ロックモードの取得
	public static bool getScreenLockMode ()
	{
		// Outside release builds screen lock is reported as on.
		if (!Property.release) {
			return true;
		}

		bool mode = true;
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".AppHelper" );
		if( appHelper != null ){
			string tmp = appHelper.CallStatic<string>("getScreenLockMode");
			// Java returns text, so only the exact string "true" gives true and any other value
			// gives false.
			mode = tmp.Equals("true");
		}

		return mode;
	}

	// 画面ロックモードのセット
	public static void setScreenLockMode ( bool flag )
	{
		if ( !Property.release ) {
			return;
		}
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".AppHelper" );
		
		if( appHelper != null ){
			// Sent as the string "true" or "false", matching how getScreenLockMode reads it back.
			appHelper.CallStatic("setScreenLockMode", (flag ? "true" : "false") );
		}
	}

	// サウンド再開状態の取得
	public static int getSoundResume ()
	{
		if (!Property.release) {
			return 0;
		}

		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".AppHelper" );
		if( appHelper != null ){
			// Java's int is returned as is; non-release builds get 0.
			int tmp = appHelper.CallStatic<int>("getSoundResume");

			return tmp;
		}

		return 0;
	}

	// Ad削除状態を返す
	public static bool IsAdsRemoved ()
	{
		// Non-release builds always report ads as removed; in release builds only a reply of 1
		// means removed.
		if (!Property.release) {
			return true;
		}

		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".AppHelper" );
		if (appHelper != null) {
			int tmp = appHelper.CallStatic<int>("isAdsRemoved");
			return tmp == 1;
        
		}

		return false;
	}

	// ショップメニュー有効化フラグのセット
	public static void SetShopMenuButton ( bool flag )
	{
		if (!Property.release) {
			return;
		}
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".AppHelper" );
		// Passes the bool itself, unlike setScreenLockMode, which sends text.
		appHelper.CallStatic("setShopMode", flag);
	}

	// プレゼント状態プリフェレンスを返す
	public static bool IsDailyPresentEnable ()
	{
		if (!Property.release) {
			return true;
		}
		
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".AppHelper" );
		// Only a reply of 1 means the daily present is enabled.
		int tmp = appHelper.CallStatic<int>("isDailyPresentEnable");
		return tmp == 1;
	}

	// より正しい時刻をクラスライブラリから受け取ったかどうかのフラグ
	public static bool IsNativeTimeReceived ()
	{
		return isNativeTimeReceived;
	}

	// Native(Java)から受信した起動時間を返す
	public static DateTime GetApplicationBootTime ()
	{
		// In non-release builds the flag is set even though only MinValue is returned, so callers
		// see the time as received.
		if (!Property.release) {
			// 時刻を受信したかどうかのフラグを立てる
			isNativeTimeReceived = true;
			return DateTime.MinValue;
		}

		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".AppHelper" );
		string tmp = appHelper.CallStatic<string>("getApplicationBootTime");
		// 初期化
		isNativeTimeReceived = false;
		if (tmp != null && !tmp.Equals (string.Empty)) {
			try {
				DateTime boot = DateTime.Parse (tmp);
				isNativeTimeReceived = true;
				return boot;
			} catch (Exception e) {
				if (!Property.release) {
					Debug.Log (e.Message);
				}
				return DateTime.MinValue;
			}
		} else {
			return DateTime.MinValue;
		}
	}

	public static void applicationQuit ()
	{
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".AppHelper" );
		appHelper.CallStatic ("quit");
	}

	public static void agecheck ()
	{
		if (!Property.release) { return; }
		if (Property.BundleIndex != 2) { return; }// 特定キャリア版でのみコールする

		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".AppHelper" );
		appHelper.CallStatic ("agecheck");
	}

	public static bool GetApplicationBootFlag ()
	{
		// アプリ制限を外すためtrueを返すようにする
		return true;
	}

	#region LanrorioExtentions

	public static string RequestInviteCreate ()
	{
		// The invite, ranking, message and loading calls below use the KumaApiHelper class instead
		// of AppHelper, and none of them checks release.
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".KumaApiHelper" );
		return appHelper.CallStatic<string>("RequestInviteCreate");
	}

	public static void ShowInviteInput ()
	{
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".KumaApiHelper" );
		appHelper.CallStatic("StartInviteInput");
	}

	public static void RequestInviteCheck ()
	{
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".KumaApiHelper" );
		appHelper.CallStatic("CheckInviteOwnerStatus");
	}

	public static void ShowRankingInputDialog ()
	{
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".KumaApiHelper" );
		appHelper.CallStatic ("ShowRankingInputDialog");
	}

	public static void ShowRankingDialog ()
	{
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".KumaApiHelper" );
		appHelper.CallStatic ("ShowRankingDialog");
	}

	public static void ShowMessage (string title, string message, string positiveButtonCaption)
	{
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".KumaApiHelper" );
		appHelper.CallStatic ("ShowMessage", title, message, positiveButtonCaption);
	}

	public static void ShowRankingErrorMessage (string errorType)
	{
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".KumaApiHelper" );
		appHelper.CallStatic ("ShowErrorMessage", errorType);
	}

	public static void getUserKey ()
	{
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".KumaApiHelper" );
		// Triggers getUniqueIdOnUnity without reading a result; GetUniqueUserKey below fetches the
		// key as a string.
		appHelper.CallStatic ("getUniqueIdOnUnity");
	}

	public static string GetUniqueUserKey ()
	{
		if (!Property.release) {
			return "YOUR_DEBUG_USER_KEY";
		}
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".KumaApiHelper" );
		string key = appHelper.CallStatic<string>("getUniqueIdString");
		Debug.Log ("Ranking: user key received");
		return key;
	}

	public static void loadingStart ()
	{
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".KumaApiHelper" );
		appHelper.CallStatic ("LoadingStart");
	}

	public static void loadingStop ()
	{
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".KumaApiHelper" );
		appHelper.CallStatic ("LoadingStop");
	}

	#endregion

	/// <summary>
	/// iPhone4とiPhone5(4s)の判別
	/// </summary>
	/// <returns><c>true</c>, if iphone 4or4s was ised, <c>false</c> otherwise.</returns>
	public static bool IsIPhone4or4s ()
	{
		// Always false, whatever the device.
		return false;
	}
	
	// インタースティシャル報酬の有効状態を返す
	public static bool GetInterstitialRewardEnable () {
		// Not gated on release, so this also reaches Java in other builds.
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".AppHelper" );
		if (appHelper != null) {
			int tmp = appHelper.CallStatic<int>("getInterstitialRewardEnable");
			return tmp == 1;
		}
		
		return false;
	}
	
	// インタースティシャル報酬の有効状態をセット
	public static void SetInterstitialRewardEnable ( bool flag ) {
		AndroidJavaClass appHelper = new AndroidJavaClass ( Property.BundleIdentifier + ".AppHelper" );
		if (appHelper != null) {
			// The flag crosses as 1 or 0, matching getInterstitialRewardEnable's check for 1.
			appHelper.CallStatic ("setInterstitialRewardEnable", flag ? 1 : 0 );
		}
	}
}
