/*
 * Holds one weapon's stats as authored data. CompareTo orders weapons by id, so sorting a list of
 * them sorts by weapon ID.
 */
using UnityEngine;
using System;

//武器ごとの情報を格納するクラス
[Serializable]
public class WeaponData : IComparable<WeaponData> {
	//武器ID
	public int id;
	//弾の威力
	public float damage;
	//一度に撃つ弾の数
	public int bullets;
	//次に撃つまでの間隔
	public float interval;
	//リロード時間
	public float reloadTime;
  //爆発範囲
  public float explodeRange;
	public WeaponData() {
		id = 0;
		damage = 0;
		bullets = 0;
		interval = 0;
		reloadTime = 0;
    explodeRange = 0;
	}
	public int CompareTo( WeaponData other ) {
		return id.CompareTo( other.id );
	}
}
