/*
 * Shows one achievement row: Set fills the description, the progress gauge and the clear icon in
 * one call, and Clean blanks the text and gauge so the row can be reused.
 */
using UnityEngine;

public class AchieveContents : MonoBehaviour {
	public exSpriteFont Description;
	public BorderGaugeController ProcessGauge;
	public exSprite ClearIcon;

	public void Set( string text, int currval, int maxVal, bool cleared ) {
		Description.text = text;
		// The gauge is given the raw current and maximum values through Init.
		ProcessGauge.Init( currval, maxVal );
		SetClearIcon( cleared );
	}
	/// <summary>
  /// クリアアイコンのオンオフ切り替え
	/// </summary>
	public void SetClearIcon( bool flag ) {
		ClearIcon.enabled = flag;
	}
	/// <summary>
	/// 掃除用
	/// </summary>
	public void Clean() {
		if( Description != null ) {
			Description.text = string.Empty;
		}
		if( ProcessGauge != null ) {
			ProcessGauge.Init( 0, 0 );
		}
	}
}
