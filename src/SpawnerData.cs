/*
 * Holds one spawn point's settings as authored data, plus the pop-flag string parsed into sorted
 * flag IDs and an AND/OR condition.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 出現地点のデータクラス
/// </summary>
[Serializable]
public class SpawnerData {
	//スポナー名
	public string spawnerName;
	//敵の名前
	public string enemyName;
	//AI名
	public string AIName;
	//AIのループの種類
	public OperationLoopType AILoopType;
	//出現フラグ
	public string popFlag;
	//セットするフラグID
	public int setFlagID;
	//沸き出すまでの時間
	public float delay;
	//沸き時出現キャンセル
	public bool IgnorBirth;
	List<int> popFlagIDs;
	PopFlagCondition popFlagCondition;

	public SpawnerData() {
		spawnerName = string.Empty;
		enemyName = string.Empty;
		AIName = string.Empty;
		popFlag = string.Empty;
		// A value of −1 stands for "no flag to set".
		setFlagID = -1;
		delay = 0;
		popFlagIDs = new List<int>();
		// The AND condition remains in place when popFlag is empty.
		popFlagCondition = PopFlagCondition.AND;
	}

	//出現フラグのパース
	public void parsePopFlag() {
		if( popFlag == string.Empty ) {
			return;
		}
		// A string is read as AND only when '&' splits it into at least two parts. Otherwise it is
		// split on '|' as OR, so a single "5" becomes OR with [5], and "3&1" becomes AND with [1,
		// 3].
		string[] popFlagStr = popFlag.Split( '&' );
		if( popFlagStr.Length >= 2 ) {
			popFlagCondition = PopFlagCondition.AND;
		} else {
			popFlagStr = popFlag.Split( '|' );
			popFlagCondition = PopFlagCondition.OR;
		}
		for( int i = 0; i < popFlagStr.Length; i++ ) {
			// Convert.ToInt32 throws on any part that is not an integer, such as "2|3" left over
			// from "1&2|3".
			popFlagIDs.Add( Convert.ToInt32( popFlagStr[ i ] ) );
		}
		// Each call appends to popFlagIDs, so parsing twice duplicates the IDs.
		popFlagIDs.Sort();
	}
	public List<int> GetPopFlagIDs() {
		return popFlagIDs;
	}
	public PopFlagCondition GetPopFlagCondition() {
		return popFlagCondition;
	}
}
