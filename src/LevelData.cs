using System;

/// <summary>
/// 階級（ランク）のデータ。累計スコアが Score に達すると、その階級になる
/// </summary>
[Serializable]
public class LevelData : IData
{
	/// <summary>
	/// 階級の番号（0から）。LevelList のキー
	/// </summary>
	public int Level;
	/// <summary>
	/// 階級名の GameString キー
	/// </summary>
	public string Name;
	/// <summary>
	/// この階級になる累計スコア
	/// </summary>
	public int Score;
	/// <summary>
	/// 体力。初期値がプレイヤーの基本最大体力
	/// </summary>
	public float Health = 100f;

	public object GetKey()
	{
		return Level;
	}
}
