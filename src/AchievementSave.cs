/*
 * Keeps achievement progress numbers and achievement states backed by PrefsAccessor. Initialize
 * loads the states array and one stored number per AchievementCondition name. SetNumber writes
 * through and saves, while SetStates writes the whole States array at once.
 */
using System.Collections.Generic;

/// <summary>
/// アチーブメント条件の条件別の値を保存し、取得する
/// </summary>
public class AchievementSave : EL_Singleton<AchievementSave> {
	public static Dictionary<AchievementCondition, int> Numbers;
	public static int[] States;


	protected override void Initialize() {
		States = PrefsAccessor.GetAchievementStates();
		Numbers = new Dictionary<AchievementCondition, int>();
		// The enum's names are used as storage keys, so renaming a condition would change the key
		// it is read from.
		foreach( string con in System.Enum.GetNames( typeof( AchievementCondition ) ) ) {
			Numbers.Add( ( AchievementCondition )System.Enum.Parse( typeof( AchievementCondition ), con ), PrefsAccessor.GetAchievementNumbers( con ) );
		}
	}

	public void SetStates() {
		PrefsAccessor.SetAchievementStates( States );
		PrefsAccessor.Save();
	}

	//リストの値を条件別に入れ込む
	public void SetNumber( AchievementCondition condition, int number ) {
		Numbers[ condition ] = number;
		PrefsAccessor.SetAchievementNumbers( condition.ToString(), number );
		PrefsAccessor.Save();
	}
	//条件別の値の取得
	public int GetNumber( AchievementCondition condition ) {
		// Reads the stored value rather than the Numbers cache.
		return PrefsAccessor.GetAchievementNumbers( condition.ToString() );
	}
}
