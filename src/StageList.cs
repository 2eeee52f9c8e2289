/*
 * Exposes the stage list set on the singleton in the inspector through a static field. Start
 * copies that list and parses every spawner's pop flag once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ステージのリストを読み込んで返すクラス
/// </summary>
public class StageList : EL_Singleton<StageList> {
	public List<StageData> stageList;

	private static List<StageData> sStageList;

	protected override void Initialize() {	}

	void Start() {
		// Until Start runs, sStageList is null, and GetAllList returns null.
		sStageList = EL_Singleton<StageList>.GetInstance().stageList;
		parsePopFlag();
	}

	void parsePopFlag() {
		// Walks stage, then sequence, then spawner, so that every SpawnerData gets parsed exactly
		// once per Start.
		for( int stageCnt = 0; stageCnt < sStageList.Count; stageCnt++ ) {
			for( int sequenceCnt = 0; sequenceCnt < sStageList[ stageCnt ].SequenceList.Count; sequenceCnt++ ) {
				for( int spawnerCnt = 0; spawnerCnt < sStageList[ stageCnt ].SequenceList[ sequenceCnt ].SpawnerList.Count; spawnerCnt++ ) {
					sStageList[ stageCnt ].SequenceList[ sequenceCnt ].SpawnerList[ spawnerCnt ].parsePopFlag();
				}
			}
		}
	}

	public List<StageData> GetAllList() {
		return sStageList;
	}
}
