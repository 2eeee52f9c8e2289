/*
 * Swaps textures on shared GUI materials at runtime. Initialize copies the inspector list into a
 * static map keyed by ID, records the language index and clears every material's texture.
 * LoadTexture then loads that language's path from Resources into the pair's material, and
 * UnloadTexture clears it again. Both static calls use the map, so Initialize must run before
 * either.
 */
using UnityEngine;
using System;

/// <summary>
/// 動的にテクスチャを切り替える必要があるGUI用のローダ。
/// </summary>
public class DynamicTextureLoader : EL_Singleton<DynamicTextureLoader> {
	[Serializable]
	public class DynamicTextureKeyValuePair : EL_IDMapValue<string>, IComparable<DynamicTextureKeyValuePair> {
		public string ID;
		/// <summary>
		/// One resource path per language, picked by Property.LanguageIndex; the constructor fills
		/// all four with empty strings.
		/// </summary>
		public string[] paths = new string[4];
		public Material materialObject;

		public DynamicTextureKeyValuePair ()
		{
			ID = string.Empty;
			for( int i = 0; i < 4; ++i ) paths[i] = string.Empty;
			materialObject = null;
		}

		public string GetID ()
		{
			return ID;
		}

		public int CompareTo ( DynamicTextureKeyValuePair other )
		{
			return ID.CompareTo( other.ID );
		}
	}

	public DynamicTextureKeyValuePair[] texturesList;	//!< インスペクタビューのリスト
	private static EL_IDMap<string, DynamicTextureKeyValuePair> sMap;	//!< テクスチャのマップ
	private static DynamicTextureKeyValuePair[] sList = null;
	private static int sIndex;		//! 現在参照している言語インデックス

	/// <summary>
	/// オーバーライドしてね。
	/// </summary>
	protected override void Initialize()
	{
		// インスペクタの
		sList = texturesList;
		sMap = new EL_IDMap<string, DynamicTextureKeyValuePair>( sList, string.Empty );

		// 言語インデックスの取得
		sIndex = Property.LanguageIndex;

		// ロード前はnullにしておきます
		foreach( DynamicTextureKeyValuePair value in sMap.Values ) {
			if( value.materialObject != null ) {
				value.materialObject.mainTexture = null;
			}
		}
	}

	/// <summary>
	/// テクスチャを読み込む
	/// </summary>
	/// <param name="key">キー</param>
	public static void LoadTexture( string key )
	{
		if( !sMap.ContainsKey( key ) ) {
			return;
		}

		// 対象のものを取得
		DynamicTextureKeyValuePair pair = sMap[key];

		// A language index of 4 or more has no path, so nothing loads.
		if( sIndex >= pair.paths.Length ) {
			return;
		}

		string path = pair.paths[sIndex];

		// ロード
		if( pair.materialObject != null ) {
			// If nothing is found at the path, the cast gives null and the material ends up with
			// no texture.
			pair.materialObject.mainTexture = Resources.Load( path, typeof( Texture2D ) ) as Texture2D;
		}
	}

	/// <summary>
	/// リソース解放
	/// </summary>
	/// <param name="key">キー</param>
	public static void UnloadTexture( string key )
	{
		// アンロード
		if( key == null || key == string.Empty || !sMap.ContainsKey( key ) )
		{
			return;
		}

		DynamicTextureKeyValuePair pair = sMap[key];

		if( pair.materialObject ) {
			pair.materialObject.mainTexture = null;
		}
	}
}
