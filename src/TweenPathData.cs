/*
 * Holds one named iTween path for the player, with a colour and a point array.
 */
using UnityEngine;
using System;

/// <summary>
/// 自機のITweenパスデータを保存しておくクラス
/// </summary>
[Serializable]
public class TweenPathData {
	public string TweenName;
	//エディタでの表示に使われる色
	public Color color;
	public Vector3[] ITweenPath;

	public TweenPathData() {
		TweenName = string.Empty;
		color = Color.clear;
		ITweenPath = null;
	}
}
