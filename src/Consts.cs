/*
 * Shared game limits and offsets; HEAL_INTERVAL is in milliseconds, as IntervalHealer divides
 * elapsed milliseconds by it.
 */
using UnityEngine;

public static class Consts
{
	// ロックオンする位置の調整( カエル：y=0.6f,ゴキブリ：y=0.31f 目指すものによって適宜調整)
	public static Vector3 TargetOffset = Vector3.up * 0.5f;

	// ランキングの保持数
	public static int MAX_RANK = 20;

	public static int MAX_ACHIEVE = 200;
	public static int MAX_STAM = 5;

	// 招待数上限
	public static int INVITAION_LIMIT = 5;

	public static int HEAL_INTERVAL = 900000;			// 回復を行う時間間隔
}
