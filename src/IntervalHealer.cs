/*
 * Refills the life stock over real time, keeping the last heal time both in lastUpdatedDate and in
 * prefs as an "o" round-trip string. While life is below MAX_STAM, each Update counts the whole
 * heal intervals that have passed, writes the capped total and moves the stored time forward by
 * exactly those intervals, so leftover time carries over. Counting stops while life is full, and
 * the first frame below full restarts the clock from now.
 */
using UnityEngine;
using System;

public class IntervalHealer : EL_Singleton<IntervalHealer>
{
	/// <summary>
	/// In milliseconds; Consts.HEAL_INTERVAL of 900000 gives one heal per 15 minutes.
	/// </summary>
	private static double healSpanMillSec = Consts.HEAL_INTERVAL;

	// スタミナ回復を行ったかどうかのフラグ
	private static bool isCountUpdated = false;
	private static bool isUpdateEnable = true;

	private static DateTime lastUpdatedDate;

	/// <summary>
	/// 最終更新時刻を返す
	/// </summary>
	/// <returns>最終更新時刻</returns>
	public static string GetIntervalHealDate ()
	{
		return PrefsAccessor.GetIntervalHealDate ();
	}

	/// <summary>
	/// 最終更新時刻を保存する
	/// </summary>
	/// <param name="date">保存時刻</param>
	public static void SetIntervalHealDate ( string date )
	{
		PrefsAccessor.SetIntervalHealDate( date );
	}	

	/// <summary>
	/// オーバーライドしてね。
	/// </summary>
	protected override void Initialize()
	{
		isUpdateEnable = true;
		string date = GetIntervalHealDate ();
		if (date != null && date != string.Empty) {
			lastUpdatedDate = DateTime.Parse (date);
		} else {
			lastUpdatedDate = DateTime.Now;
			SetIntervalHealDate (lastUpdatedDate.ToString("o"));
			PlayerPrefs.Save ();
		}
	}

	// Use this for initialization
	void Start ()
	{
	}

	void Update ()
	{
		// ライフアイテム取得
		int lifeCount = ItemController.GetInstance().GetItemCount( "Life", true );
		int maxStam = Consts.MAX_STAM;

		// 回復対象でなければ終了
		if( lifeCount >= maxStam ) {
			isUpdateEnable = false;
			return;
		}

		// 満タンから減った時はそこから数える
		if( !isUpdateEnable ) RebaseRecordTime();
		isUpdateEnable = true;

		// 現在時刻
		DateTime currentDate = DateTime.Now;

		// 判定対象時刻
		TimeSpan timeSpan = currentDate - lastUpdatedDate;

		// 満たした回数分
		int healCount = (int)( timeSpan.TotalMilliseconds / healSpanMillSec );

		// 回復数があれば処理を行う
		if( healCount > 0 ) {
			// healCount comes from truncating division; e.g. 20 minutes elapsed over a 15 minute
			// span gives 1.
			int countStock = lifeCount + healCount;

			if( lifeCount < maxStam ) {
				// e.g. life 3 plus 4 heals is capped to 5.
				if( countStock > maxStam ) {
					SaveAccessor.Player.SetTimeGuts( maxStam );
				} else {
                    SaveAccessor.Player.SetTimeGuts( countStock );
				}

				// Advancing by whole spans instead of jumping to now keeps the 5 leftover minutes
				// from the example toward the next heal.
				lastUpdatedDate = lastUpdatedDate.AddMilliseconds( healCount * healSpanMillSec );
				SetIntervalHealDate ( lastUpdatedDate.ToString("o") );
				// ぴくるフラグセット
				SetCountUpdated( true );
			}
		}
	}

	/// <summary>
	/// 次の回復までの時間を返す
	/// </summary>
	/// <returns>次の回復までの時間</returns>
	public static string GetTimeRemaining ()
	{
		if( !isUpdateEnable ) {
			return "--:--";
		}

		TimeSpan timeSpan = DateTime.Now - lastUpdatedDate;
		// Seconds left in the current span; e.g. 600000 ms elapsed gives 300, shown as 05:00. Once
		// the span is past this goes negative and shows --:-- until Update applies the heal.
		int timeRemaining = (int)((healSpanMillSec - timeSpan.TotalMilliseconds) / 1000);
		if( timeRemaining < 0 ) {
			return "--:--";
		}

		int minute = timeRemaining / 60;
		int second = timeRemaining % 60;

		return string.Format( "{0:D2}", minute ) + ":" + string.Format( "{0:D2}", second );
	}

	/// <summary>
	/// 回復判定が走ったかどうかのフラグを返す
	/// </summary>
	/// <returns>スタミナ回復を行ったならばtrue</returns>
	public static bool IsCountUpdated ()
	{
		return isCountUpdated;
	}

	/// <summary>
	/// 回復判定のフラグ操作
	/// </summary>
	/// <param name="flag">フラグ状態</param>
	public static void SetCountUpdated ( bool flag )
	{
		isCountUpdated = flag;
	}

	/// <summary>
	/// 回復判定を行っているかどうかを返す
	/// </summary>
	/// <returns><c>true</c> if this instance is enable; otherwise, <c>false</c>.</returns>
	public static bool IsEnable()
	{
		return isUpdateEnable;
	}

	/// <summary>
	/// lastUpdatedDateを現在時刻にうつす
	/// </summary>
	public static void RebaseRecordTime ()
	{
		DateTime now = DateTime.Now;
		SetIntervalHealDate( now.ToString("o") );
		lastUpdatedDate = now;
		
		PlayerPrefs.Save ();

		// ぴくるフラグセット
		SetCountUpdated( true );
	}
}
