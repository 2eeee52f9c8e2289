/*
 * Makes a weighted random choice: it rolls below the total weight and returns the first index
 * whose running sum passes the roll.
 */
using System;
using UnityEngine;

/// <summary>
/// ランダムユーティリティ
/// </summary>
public static class RandomUtil {
	/// <summary>
	/// ランダムサイコロ
	/// </summary>
	/// <param name="data">サイコロの面</param>
	/// <returns>出た目(0オリジン)</returns>
	public static int Dice(int[] data) {
		int sum = 0;
		
		// 合計を算出
		for(int i = 0 ; i < data.Length ; ++i) {
			sum += data[i];
		}
		
		// サイコロを振る
		int dice = UnityEngine.Random.Range(0, sum);
		
		// 結果を算出
		sum = 0;
		int result = -1;
		for(int i = 0 ; i < data.Length ; ++i) {
			sum += data[i];
			// Weights {1, 3, 2} give a roll of 0 to 5: 0 picks 0, 1 to 3 pick 1, and 4 or 5 pick
			// 2.
			if( sum > dice ) {
				result = i;
				break;
			}
		}
		
		// 結果を返却
		return result;
	}
}
