using UnityEngine;
using System.Collections.Generic;

public class AchievementController : EL_Singleton<AchievementController>
{
	public AchievementList MasterDatas;
	public int[] States;
	
	// Use this for initialization
	protected override void Initialize()
	{
	}
	
	// 実績状態の更新
	public void UpdateState( AchievementCondition condition, int number  )
	{
	}
	// 实績状態の更新
	public void UpdateState( AchievementCondition condition, int number, bool addtion )
	{
	}
	
	/// <summary>
	/// ゲーム内容ロードデータの初期化
	/// </summary>
	public void ClearAll(){
	}
	
	public int[] CompletedAchievements(){
		List<int> ints = new List<int>();
		return ints.ToArray();
	}
	
	public float GetCompleteRate(){
		return 1;
	}
	
	#region Private Method
	public List<AchievementProgress> GetAchievements( int state ){
		List<AchievementProgress> vals = new List<AchievementProgress>();
		
		return vals;
	}
	#endregion
}
