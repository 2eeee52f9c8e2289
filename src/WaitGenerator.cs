/*
 * Both Wait overloads end in WaitCoroutine, started on the one shared Runner, so each call runs
 * its own independent wait on that object and several callbacks can be pending at once.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 指定秒数（ゲーム内時間）後に処理を呼ぶ。
/// 待ち合わせは非表示の実行用オブジェクトのコルーチンで行い、無ければ（破棄されていれば）作り直す
/// </summary>
public static class WaitGenerator
{
	class Runner : MonoBehaviour
	{
	}

	static Runner sRunner;

	public static void Wait(float time, Action callback)
	{
		if (sRunner == null)
		{
			GameObject go = new GameObject("WaitGenerator");
			// Keeps the runner across scene loads so pending waits are not cut off by a scene
			// change.
			UnityEngine.Object.DontDestroyOnLoad(go);
			sRunner = go.AddComponent<Runner>();
		}
		sRunner.StartCoroutine(WaitCoroutine(time, callback));
	}

	/// <summary>
	/// time 秒後に target へ methodName のメッセージを送る
	/// </summary>
	public static void Wait(float time, GameObject target, string methodName)
	{
		Wait(time, delegate { target.SendMessage(methodName); });
	}

	static IEnumerator WaitCoroutine(float time, Action callback)
	{
		yield return new WaitForSeconds(time);
		callback();
	}
}
