/*
 * Caches the latest cleared and challenged stage IDs, loaded from PrefsAccessor in Initialize and
 * written through by the setters.
 */
using UnityEngine;

/// <summary>
/// プレイヤーのデータを保存し、取得する
/// </summary>
public class StageSave : EL_Singleton<StageSave> {
	/// <summary>
	/// A value of −1 is kept until Initialize loads the stored value.
	/// </summary>
	static int clearedStageID = -1;
	//挑戦済みにするかどうか
	static int challengedStageID = -1;

	protected override void Initialize() {
		clearedStageID = PrefsAccessor.GetLatestClearedStage();
		challengedStageID = PrefsAccessor.GetLatestChallengedStage();
	}

	public int GetClearedStageID() {
		return clearedStageID;
	}
	public void SetClearedStageID( int val ) {
		// The cleared ID only moves forward: with 5 stored, setting 3 keeps 5. Initialize then
		// reloads both IDs from storage.
		clearedStageID = Mathf.Max( clearedStageID, val );
		PrefsAccessor.SetLatestClearedStage( clearedStageID );
		Initialize();
	}
	public int GetChallengedStageID() {
		return challengedStageID;
	}
	public void SetChallengedStageID( int val ) {
		challengedStageID = val;
		PrefsAccessor.SetLatestChallengedStage( val );
	}
}
