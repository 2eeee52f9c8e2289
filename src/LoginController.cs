/*
 * Grants the bonus at most once per local calendar day: today's "yyyy-MM-dd" string is compared
 * with the stored last login date, today is recorded and saved, and only then is the callback
 * invoked.
 */
using UnityEngine;
using System;

/// <summary>
/// ログインボーナスの判定。その日最初のログインならボーナスを通知し、ログイン日を記録する
/// </summary>
public class LoginController : MonoBehaviour
{
	/// <summary>
	/// 本日のボーナスが受け取れる時だけ onBonus を呼ぶ
	/// </summary>
	public void init(Action onBonus)
	{
		// 本日のプレゼントチェック
		PrefsAccessor.LoadDailyPresentStatus();

		string today = DateTime.Now.ToString("yyyy-MM-dd");
		// 最終ログイン日が今日ならボーナスは受け取り済み
		if (!PrefsAccessor.IsDailyPresentEnable() || today.Equals(PrefsAccessor.GetLoastLoginDate()))
		{
			return;
		}

		// Saving comes before the callback, so a callback that throws still leaves the day marked
		// as used.
		PrefsAccessor.SetLastLoginDate(today);
		PrefsAccessor.Save();
		if (onBonus != null)
		{
			onBonus();
		}
	}
}
