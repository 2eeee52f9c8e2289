/*
 * Global build and device settings, held as mutable static fields that are read throughout the
 * game. release switches many Native calls over to their Java paths, and init forces analytics and
 * production URLs on when release is set.
 */
using UnityEngine;

/// <summary>
/// Application configuration property.
/// ゲーム挙動のプロパティを定義する。
/// </summary>
public static class Property
{
	/// <summary>
	/// チュートリアルOn/Off
	/// </summary>
	public static bool Tutorial = false;
	/// <summary>
	/// Releaseビルドならtrue,開発ならfalse
	/// </summary>
	public static bool release = true;
	/// <summary>
	/// 解析モードがOnならtrue, Offならfalse
	/// </summary>
	public static bool analytics = true;
	/// <summary>
	/// 本、ステージ、ゲーム本体の接続先。どれを取ってくるか制御する
	/// </summary>
	public static bool isProductionURL = true;

	#region Device property
	/// <summary>
	/// 0, Unity, 1, iOS. 2, and Android Bundle version index.
	/// </summary>
	public static int BundleIndex = 1;
	/// <summary>
	/// 0, en, 1, jp, 2, kr. application launch language version
	/// </summary>
	public static int LanguageIndex = 1;

	public static bool enableFriend = true;
	public static bool enableRanking = true;
	public static bool enableKtB = false;

	/// <summary>
	/// ショップボタンに赤いチェックのついた＋を表示
	/// </summary>
	public static bool enableShopAd = true;
	#endregion
	
	#region logging
	public static bool logging = false;
	public static string logfile = "hero.log";
	#endregion
	
	#region string
	/// <summary>
	/// Application bundle identifier.
	/// </summary>
	public static string BundleIdentifier = "jp.brarovik.enherofps";

	/// <summary>
	/// This order is separate from LanguageIndex, which DynamicTextureLoader uses to pick among its
	/// four texture paths.
	/// </summary>
	public static SystemLanguage[] supportLanguages = {
		SystemLanguage.Japanese,
		SystemLanguage.English,
		SystemLanguage.Korean,
		SystemLanguage.Chinese
	};
	#endregion

	/// <summary>
	/// Only turns analytics and isProductionURL on; a non-release build keeps whatever values are
	/// set.
	/// </summary>
	public static void init() {
		if (release) {
			analytics = true;
			isProductionURL = true;
		}
	}
	
	/// <summary>
	/// iPadのIphone4と同じ解像度を判別する
	/// </summary>
	/// <returns><c>true</c>, if iPad retina was ised, <c>false</c> otherwise.</returns>
	public static bool isIPadRetina ()
	{
		// Requires the iPhone player and a screen height of exactly 2048 pixels; other platforms
		// always give false.
		if (Application.platform == RuntimePlatform.IPhonePlayer && Screen.height == 2048) {
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// iPadの判別
	/// </summary>
	/// <returns><c>true</c>, if iP ad was ised, <c>false</c> otherwise.</returns>
	public static bool isIPad ()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// Heights of 2048 or 1024 count as iPad; isIPadRetina matches only the 2048 case.
			if (Screen.height == 2048 || Screen.height == 1024 ) {
					return true;
				} else {
				return false;
			}
		}
		
		return false;
	}
}
