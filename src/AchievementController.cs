/*
 * Tracks achievement progress with two stores: per-condition counters in AchievementSave, and
 * States, which holds one lock/active/completed code per master entry matched by index to
 * MasterDatas. UpdateState changes a counter, completes every active entry whose threshold is met,
 * unlocks the entries that follow, and saves states only if something changed. The query methods
 * read the same parallel arrays, so States must be at least as long as MasterDatas.Count.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementController : EL_Singleton<AchievementController>
{
	public AchievementList MasterDatas;
	public int[] States;
	
	// Use this for initialization
	protected override void Initialize()
	{
		// マスタと保存済みの状態（AchievementSave が読み込んだもの）を使う
		if (MasterDatas == null)
			MasterDatas = (AchievementList)AchievementList.GetInstance();
		States = AchievementSave.States;
		// 何も保存されていなければ（全てLock）各実績のデフォルト状態にする
		if (System.Array.TrueForAll(States, s => s == AchievementState.Lock))
			SetDefaultStates();
	}
	
	// 実績状態の更新（1つ加算）
	public void UpdateState( AchievementCondition condition )
	{
		UpdateState( condition, 1, true );
	}
	// 実績状態の更新
	public void UpdateState( AchievementCondition condition, int number  )
	{
		UpdateState( condition, number, true );
	}
	// 实績状態の更新
	public void UpdateState( AchievementCondition condition, int number, bool addtion )
	{
		AchievementSave save = EL_Singleton<AchievementSave>.GetInstance();
		// With addtion true the number is added to the stored counter, otherwise it replaces it;
		// e.g. stored 4 plus 1 gives 5.
		int value = addtion ? AchievementSave.Numbers[condition] + number : number;
		save.SetNumber(condition, value);
		
		// 達成した実績を完了にし、次の実績を解除する（解除した実績も達成済みなら続けて完了）
		bool changed = false;
		// Repeats until a pass completes nothing, so an entry unlocked here that has the same
		// condition and an already reached threshold completes in the same call; it ends because
		// each pass only moves Active to Completed.
		for (bool found = true; found; )
		{
			found = false;
			for (int i = 0; i < MasterDatas.Count; i++)
			{
				AchievementData data = MasterDatas[i];
				if (States[i] == AchievementState.Active && data.Condition == condition && value >= data.Number)
				{
					States[i] = AchievementState.Completed;
					Unlock(data.NextUnlockID);
					found = changed = true;
				}
			}
		}
		// The counter is always saved above, but states are written only when some entry changed.
		if (changed)
			save.SetStates();
	}
	
	/// <summary>
	/// ゲーム内容ロードデータの初期化
	/// </summary>
	public void ClearAll(){
		AchievementSave save = EL_Singleton<AchievementSave>.GetInstance();
		foreach (AchievementCondition condition in System.Enum.GetValues(typeof(AchievementCondition)))
			save.SetNumber(condition, 0);
		SetDefaultStates();
		save.SetStates();
	}
	
	public int[] CompletedAchievements(){
		List<int> ints = new List<int>();
		for (int i = 0; i < MasterDatas.Count; i++)
		{
			if (States[i] == AchievementState.Completed)
				ints.Add(MasterDatas[i].ID);
		}
		return ints.ToArray();
	}
	
	public float GetCompleteRate(){
		// A fraction from 0 to 1; e.g. 3 of 12 completed gives 0.25.
		return (float)CompletedAchievements().Length / MasterDatas.Count;
	}
	
	#region Private Method
	public List<AchievementProgress> GetAchievements( int state ){
		List<AchievementProgress> vals = new List<AchievementProgress>();
		for (int i = 0; i < MasterDatas.Count; i++)
		{
			// Number is the live counter for the entry's condition, shared by every entry on that
			// condition.
			if (States[i] == state)
				vals.Add(new AchievementProgress() { Infromation = MasterDatas[i], Number = AchievementSave.Numbers[MasterDatas[i].Condition] });
		}
		return vals;
	}
	
	void SetDefaultStates()
	{
		for (int i = 0; i < MasterDatas.Count; i++)
			States[i] = MasterDatas[i].Default;
	}
	
	// NextUnlockID（カンマ区切りのID）の実績を Lock から Active にする
	void Unlock( string nextUnlockID )
	{
		if (string.IsNullOrEmpty(nextUnlockID))
			return;
		foreach (string id in nextUnlockID.Split(','))
		{
			for (int i = 0; i < MasterDatas.Count; i++)
			{
				// IDs are compared as text after trimming, so "3, 7" matches IDs 3 and 7.
				if (MasterDatas[i].ID.ToString() == id.Trim() && States[i] == AchievementState.Lock)
					States[i] = AchievementState.Active;
			}
		}
	}
	#endregion
}
