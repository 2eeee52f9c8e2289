/*
 * Holds one stage's header data. Each sequence's clear-condition string is parsed into a
 * ParsedEndFlag, in the same order as endFlag. Stages sort by stageNum through CompareTo.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//ステージのヘッダデータのクラス
[Serializable]
public class StagePropertyData : IComparable<StagePropertyData> {
	//ステージ番号
	public int stageNum;
	//ステージクリア条件 シーケンスごとに指定できる
	public List<string> endFlag;
	//主人公の移動先 シーケンスごとにワールド座標で指定する
	public List<string> movePath;

	List<ParsedEndFlag> parsedEndFlags;

	public StagePropertyData() {
		stageNum = 0;
		endFlag = new List<string>();
		movePath = new List<string>();
		parsedEndFlags = new List<ParsedEndFlag>();
	}

	public int CompareTo( StagePropertyData other ) {
		return stageNum.CompareTo( other.stageNum );
	}
	//ステージクリア条件のパース
	public void parseEndFlag() {
		for( int i = 0; i < endFlag.Count; i++ ) {
			// The index in parsedEndFlags matches the sequence index in endFlag. Calling this
			// again appends duplicates.
			parsedEndFlags.Add( parseEndFlagSequence( endFlag[ i ] ) );
		}
	}

	ParsedEndFlag parseEndFlagSequence( string endFlagSequence ) {
		ParsedEndFlag parsedEndFlag = new ParsedEndFlag();
		// Uses the same rule as the pop flags: two or more '&' parts give AND, otherwise '|' gives
		// OR. For example, "4|2" becomes OR with [2, 4].
		string[] endFlagStr = endFlagSequence.Split( '&' );
		if( endFlagStr.Length >= 2 ) {
			parsedEndFlag.condition = EndFlagCondition.AND;
		} else {
			endFlagStr = endFlagSequence.Split( '|' );
			parsedEndFlag.condition = EndFlagCondition.OR;
		}
		for( int i = 0; i < endFlagStr.Length; i++ ) {
			parsedEndFlag.endFlags.Add( Convert.ToInt32( endFlagStr[ i ] ) );
		}
		parsedEndFlag.endFlags.Sort();
		return parsedEndFlag;
	}
	public ParsedEndFlag GetParsedEndFlag( int sequence ) {
		// A sequence number at or above the count logs an error and returns null. A negative
		// number makes the List indexer throw.
		if( parsedEndFlags.Count > sequence ) {
			return parsedEndFlags[ sequence ];
		}
		Debug.LogError( "End Flag Out of Bounds! " + sequence );
		return null;
	}
}

/// <summary>
/// Holds one sequence's sorted end-flag IDs and how they combine.
/// </summary>
public class ParsedEndFlag {
	public List<int> endFlags;
	public EndFlagCondition condition;

	public ParsedEndFlag() {
		endFlags = new List<int>();
		condition = EndFlagCondition.AND;
	}
}
