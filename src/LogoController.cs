/*
 * Shows one full-screen logo for DisplayTime seconds of real time, so the wait goes on even when
 * the time scale is zero, then hides the logo and calls back. Each Play call runs as its own
 * coroutine, so calls made while a logo is showing overlap instead of queueing. A null callback is
 * allowed.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 画面全体のロゴ（開始・終了・失敗・ランクアップ）を少しの間表示し、消えたらコールバックを呼ぶ。
/// ポーズ中でも進むように実時間で待つ
/// </summary>
public class LogoController : EL_Singleton<LogoController>
{
	public GameObject StartLogo;
	public GameObject FinishLogo;
	public GameObject FailedLogo;
	public GameObject RankupLogo;

	/// <summary>
	/// 表示時間（秒、実時間）
	/// </summary>
	public float DisplayTime = 1.5f;

	public void PlayStartLogo(Action callback)
	{
		StartCoroutine(Play(StartLogo, callback));
	}

	public void PlayFinishLogo(Action callback)
	{
		StartCoroutine(Play(FinishLogo, callback));
	}

	public void PlayFailedLogo(Action callback)
	{
		StartCoroutine(Play(FailedLogo, callback));
	}

	public void PlayRankupLogo(Action callback)
	{
		StartCoroutine(Play(RankupLogo, callback));
	}

	IEnumerator Play(GameObject logo, Action callback)
	{
		logo.SetActive(true);
		float endTime = Time.realtimeSinceStartup + DisplayTime;
		while (Time.realtimeSinceStartup < endTime)
		{
			yield return null;
		}
		logo.SetActive(false);
		if (callback != null)
		{
			callback();
		}
	}
}
