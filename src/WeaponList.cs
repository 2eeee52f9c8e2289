/*
 * Wraps the inspector-set weapon list and finds entries by id.
 */
using UnityEngine;
using System.Collections.Generic;

//武器の情報を保存しておくクラス
public class WeaponList : EL_Singleton<WeaponList> {
	public List<WeaponData> weaponList;

	protected override void Initialize() { }
	
	void Start() { }

	public List<WeaponData> GetAllList() {
		return weaponList;
	}
	//武器IDのデータを返す
	public WeaponData GetWeaponDataByID( int weaponID ) {
		// Linear search that returns the first weapon with a matching id, or null when none
		// matches.
		foreach( var weaponData in weaponList ) {
			if( weaponID == weaponData.id ) {
				return weaponData;
			}
		}
		return null;
	}
}
