/*
 * Wraps the inspector-set list of per-sequence tween paths and returns it unchanged. Each
 * SequenceTweenPathList holds the paths for one sequence.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// ステージと自機のITweenの動きのパスを保存しておくクラス
/// </summary>
public class TweenPathList : EL_Singleton<TweenPathList> {
	
	public List<SequenceTweenPathList> stagePathList;

	protected override void Initialize() {	}

	void Start() {	}

	public List<SequenceTweenPathList> GetAllList() {
		return stagePathList;
	}
}
//シーケンスのITweenのパスクラス
[Serializable]
public class SequenceTweenPathList {
	public List<TweenPathData> sequencePathList;
	public SequenceTweenPathList() {}
}
