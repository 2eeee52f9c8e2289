/*
 * Keeps per-stage best results for 40 stages, plus a running total. Initialize reads each stage's
 * saved record into stageScores and adds its numeric fields into TotalScore. SetTotalScore writes
 * the merged results and reloads everything through Initialize. GetScore reads storage directly
 * and returns a new object on each call.
 */
using UnityEngine;

/// <summary>
/// 総合スコア を保存し、取得する
/// </summary>
public class TotalScoreSave : EL_Singleton<TotalScoreSave> {

	public static ScoreData TotalScore; 
	/// <summary>
	/// Stage indexes must be in 0..39. Any other index throws in SetTotalScore.
	/// </summary>
	static ScoreData[] stageScores = new ScoreData[ 40 ];

	protected override void Initialize() {
		TotalScore = new ScoreData();
		for( int i = 0; i < stageScores.Length; i++ ) {
			ScoreData saveData = new ScoreData();
			// Each chained line stores the saved stage value and adds that same value to the
			// total.
			TotalScore.Kill += saveData.Kill = PrefsAccessor.GetTotalScoreKill( i );
			TotalScore.Combo += saveData.Combo = PrefsAccessor.GetTotalScoreComob( i );
			TotalScore.Hit += saveData.Hit = PrefsAccessor.GetTotalScoreHit( i );
			TotalScore.HeadShort += saveData.HeadShort = PrefsAccessor.GetTotalScoreHeadShort( i );
			TotalScore.Shell += saveData.Shell = PrefsAccessor.GetTotalScoreShell( i );
			TotalScore.Score += saveData.Score = PrefsAccessor.GetTotalScore( i );
			TotalScore.Health += saveData.Health = PrefsAccessor.GetTotalHealth( i );
			TotalScore.MaxHealth += saveData.MaxHealth = PrefsAccessor.GetTotalMaxHealth( i );
			// Continued is kept per stage but is not combined into TotalScore.
			saveData.Continued = PrefsAccessor.GetTotalContinued( i );
			stageScores[ i ] = saveData;
		}
		// Replaces the summed per-stage Score with the separately stored world total.
		TotalScore.Score = PrefsAccessor.GetWorldTotalScore();
	}
	/// <summary>
	/// The world total and the ranking score accumulate every run's score, while each stage field keeps its best: with
	/// 120 kills saved, a run of 90 keeps 120. Initialize rebuilds the caches afterward.
	/// </summary>
	public void SetTotalScore( int index, ScoreData totalScore ) {
		PrefsAccessor.SetWorldTotalScore( PrefsAccessor.GetWorldTotalScore() + totalScore.Score );
		SaveAccessor.Player.SetRankingScore( SaveAccessor.Player.GetRankingScore() + totalScore.Score );
		PrefsAccessor.SetTotalScoreKill( index, Mathf.Max( stageScores[ index ].Kill, totalScore.Kill ) );
		PrefsAccessor.SetTotalScoreComob( index, Mathf.Max( stageScores[ index ].Combo, totalScore.Combo ) );
		PrefsAccessor.SetTotalScoreHit( index, Mathf.Max( stageScores[ index ].Hit, totalScore.Hit ) );
		PrefsAccessor.SetTotalScoreHeadShort( index, Mathf.Max( stageScores[ index ].HeadShort, totalScore.HeadShort ) );
		PrefsAccessor.SetTotalScoreShell( index, Mathf.Max( stageScores[ index ].Shell, totalScore.Shell ) );
		PrefsAccessor.SetTotalScore( index, Mathf.Max( stageScores[ index ].Score, totalScore.Score ) );
		PrefsAccessor.SetTotalHealth( index, Mathf.Max( stageScores[ index ].Health, totalScore.Health ) );
		PrefsAccessor.SetTotalMaxHealth( index, Mathf.Max( stageScores[ index ].MaxHealth, totalScore.MaxHealth ) );
		// The stored Continued is true only when both the saved value and the new run are true.
		PrefsAccessor.SetTotalContinued( index, stageScores[ index ].Continued && totalScore.Continued );
		Debug.Log( "stage" + index + " " + stageScores[ index ].Continued + " total " + totalScore.Continued + " result " + ( stageScores[ index ].Continued || totalScore.Continued ) );
		PrefsAccessor.Save();
		Initialize();
	}

	public ScoreData GetScore( int i ) {
		return new ScoreData {
			Kill		= PrefsAccessor.GetTotalScoreKill( i ),
			Combo		= PrefsAccessor.GetTotalScoreComob( i ),
			Hit			= PrefsAccessor.GetTotalScoreHit( i ),
			HeadShort	= PrefsAccessor.GetTotalScoreHeadShort( i ),
			Shell		= PrefsAccessor.GetTotalScoreShell( i ),
			Score		= PrefsAccessor.GetTotalScore( i ),
			Health		= PrefsAccessor.GetTotalHealth( i ),
			MaxHealth	= PrefsAccessor.GetTotalMaxHealth( i ),
			Continued	= PrefsAccessor.GetTotalContinued( i ),
		};
	}
}
