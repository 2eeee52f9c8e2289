/*
 * Caches player data in static fields that Initialize loads once from PrefsAccessor. Each setter
 * updates the cache and writes the value through, but only some of them call Save. Three
 * unlock-style flags are stored directly in PlayerPrefs as 1, and read as false when absent. Guts
 * come from two pools, a time-based one and a purchased one.
 */
using UnityEngine;

/// <summary>
/// プレイヤーのデータを保存し、取得する
/// </summary>
public class PlayerSave : EL_Singleton<PlayerSave> {
	//プレイヤーランクの取得
	static int rank;
	static bool[] achieveUnlock = new bool[ Consts.MAX_ACHIEVE ];
	static int guts;
	static int purchasedGuts;
	static int purchasedBomb;
	static int purchasedAtk;
	static string userName;
	static int rankingScore;

	protected override void Initialize() {
		// プレイヤーランク
		rank		= PrefsAccessor.GetPlayerRank();
		guts		= PrefsAccessor.GetPlayerGuts();
		purchasedGuts	= PrefsAccessor.GetPurchasedGuts();
		purchasedBomb	= PrefsAccessor.GetPurchasedBomb();
		purchasedAtk	= PrefsAccessor.GetPurchasedAtk();
		for( int achieveNo = 0; achieveNo < Consts.MAX_ACHIEVE; achieveNo++ ) {
			achieveUnlock[ achieveNo ] = PrefsAccessor.GetAchieveUnlock( achieveNo );
		}
		userName			= PrefsAccessor.GetUserName();	// ユーザー名
		rankingScore		= PrefsAccessor.GetRankingScore();
	}

	public int GetRank() {
		return rank;
	}
	public void SetRank( int val ) {
		// Rank is clamped to 0..MAX_RANK before it is stored, so a value of −3 is saved as 0.
		rank = Mathf.Clamp( val, 0, Consts.MAX_RANK );
		PrefsAccessor.SetPlayerRank( rank );
		PrefsAccessor.Save();
	}

	public void SetGoReview() {
		PlayerPrefs.SetInt( "GoReview" , 1 );
		PlayerPrefs.Save();
	}

	public bool IsGoReview() {
		return PlayerPrefs.GetInt( "GoReview" , 0 ) == 1;
	}

	public void SetWeaponUnlockRocket() {
		PlayerPrefs.SetInt( "WeaponUnlockRocket" , 1 );
		PlayerPrefs.Save();
	}
	public bool IsWeaponUnlockRocket() {
		return PlayerPrefs.GetInt( "WeaponUnlockRocket" , 0 ) == 1;
	}
	public void SetWeaponUnlockLaser() {
		PlayerPrefs.SetInt( "WeaponUnlockLaser" , 1 );
		PlayerPrefs.Save();
	}

	public bool IsWeaponUnlockLaser() {
		return PlayerPrefs.GetInt( "WeaponUnlockLaser" , 0 ) == 1;
	}

	public void UseGuts() {
		// Time-based guts are spent first. For example, with guts 0 and purchased 3, the purchased
		// pool drops to 2; with both at 0, nothing changes.
		if( guts > 0 ) {
			guts--;
		} else {
			if( purchasedGuts > 0 ) {
				purchasedGuts--;
			}
		}
		PrefsAccessor.SetPlayerGuts( guts );
		PrefsAccessor.SetPurchasedGuts( purchasedGuts );
	}

	public int GetGuts() {
		// The playable total adds both pools together.
		return guts + purchasedGuts;
	}

	public int GetTimeGuts() {
		return guts;
	}
	public void SetTimeGuts( int val ) {
		// The value is clamped to 0..MAX_STAM. It is then passed to ItemController as the "Life"
		// item instead of being written to PrefsAccessor.
		guts = Mathf.Clamp( val, 0, Consts.MAX_STAM );
		EL_Singleton<ItemController>.GetInstance().SetItem( "Life", guts, true );
	}

	public int GetPurchasedGuts() {
		return purchasedGuts;
	}

	public void SetPurchasedGuts( int val ) {
		purchasedGuts = val;
		PrefsAccessor.SetPurchasedGuts( val );
		PrefsAccessor.Save();
	}

	public int GetPurchasedBomb() {
		return purchasedBomb;
	}

	public void SetPurchasedBomb( int val ) {
		purchasedBomb = val;
		PrefsAccessor.SetPurchasedBomb( val );
		PrefsAccessor.Save();
	}

	public int GetPurchasedAtk() {
		return purchasedAtk;
	}

	public void SetPurchasedAtk( int val ) {
		purchasedAtk = val;
		PrefsAccessor.SetPurchasedAtk( val );
		PrefsAccessor.Save();
	}

	public bool GetAchieveUnlocked( int id ) {
		// An out-of-range id reads as locked.
		if( id < 0 || id >= achieveUnlock.Length ) {
			return false;
		}
		return achieveUnlock[ id ];
	}
	public void SetAchieveUnlocked( int id, bool val ) {
		// An out-of-range id is ignored.
		if( id < 0 || id >= achieveUnlock.Length ) {
			return;
		}
		achieveUnlock[ id ] = val;
		PrefsAccessor.SetAchieveUnlock( id, val );
	}

	public string GetUserName() {
		return userName;
	}
	public void SetUserName( string name ) {
		userName = name;
		PrefsAccessor.SetUserName( name );
	}

	public int GetRankingScore() {
		return rankingScore;
	}
	public void SetRankingScore( int val ) {
		rankingScore = val;
		PrefsAccessor.SetRankingScore( val );
	}
}
