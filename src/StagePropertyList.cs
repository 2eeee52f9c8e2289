/*
 * Wraps the inspector-set list of stage headers. Start parses every stage's end flags, and
 * GetStageByID finds a header by its stage number.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ステージヘッダのリストを読み込んで返すクラス
/// </summary>
public class StagePropertyList : EL_Singleton<StagePropertyList> {
	public List<StagePropertyData> stagePropertyList;

	protected override void Initialize() {	}
	
	void Start() {
		for( int i = 0; i < stagePropertyList.Count; i++ ) {
			stagePropertyList[ i ].parseEndFlag();
		}
	}

	public List<StagePropertyData> GetAllList() {
		return stagePropertyList;
	}
	//ステージ番号のヘッダデータを返す
	public StagePropertyData GetStageByID( int stage ) {
		// Linear search that returns the first header with a matching stageNum, or null when none
		// matches.
		foreach( var stageData in stagePropertyList ) {
			if( stage == stageData.stageNum ) {
				return stageData;
			}
		}
		return null;
	}
}
