/*
 * Shows a sub-menu with four entries (help, friend, option and the Kuma entry) under a header, and
 * sends their buttons on to other menus. Open first rearranges the entry slots from the Property
 * flags, then calls the base controller and hides disabled entries. PlayOpenAnimation and
 * PlayCloseAnimation slide the header and all four entries only for the "Default" animation. Each
 * navigation button closes this menu with "Default" and opens the target menu 0.8 seconds later
 * through WaitGenerator.
 */
using UnityEngine;

public class Menu_Other : EX2D_GUIController
{
	public GameObject HeaderGroup;
	public GameObject ContentsGroup;
	
	public exSpriteFont HeaderText;
	
	public OtherElement ElemHelp;
	public OtherElement ElemFriend;
	public OtherElement ElemOption;
	public OtherElement ElemKuma;
	
	/// オープンアニメーション
	public override void Open( string animationName )
	{
		// 設定による表示位置の変更は切ない．対応が必要になったら対応する．
		// Once shifted, options sits in the friend slot, so a later open shifts nothing more.
		if( Property.enableFriend == false && ElemOption.OpenPos.y != ElemFriend.OpenPos.y )
		{
			// When friends are off, options moves up into the friend slot and the Kuma entry into
			// the options slot.
			float friendY = ElemFriend.OpenPos.y;
			// The options Y is saved before the next lines overwrite it; for example, with friend
			// at 120 and options at 40, options ends at 120 and the Kuma entry at 40, instead of
			// both ending at 120.
			float optionY = ElemOption.OpenPos.y;
			// Both DefaultPos and OpenPos move, so the two positions the entry uses stay on the
			// same row.
			ElemOption.DefaultPos.y = friendY;
			ElemOption.OpenPos.y = friendY;
			ElemKuma.DefaultPos.y = optionY;
			ElemKuma.OpenPos.y = optionY;
		}
		// 表示用のメソッドに行く前にフレンドか友コンか確認
		base.Open( animationName );
		
		// Hiding happens after base.Open returns. The Kuma entry is hidden by its own flag even
		// when friends are on, and in that case its slot is left unchanged.
		if( Property.enableFriend == false ) { ElemFriend.gameObject.SetActive( false ); }
		if( Property.enableKtB == false )    { ElemKuma.gameObject.SetActive( false ); }
	}
	
	
	/// クローズアニメーション
	public override void Close( string animationName )
	{
		base.Close( animationName );
	}
	
	
	/// 言語の設定
	protected override void AssignLocalizedStrings()
	{
		HeaderText.text = GameString.GetString("COMMON_OTHER");
		ElemHelp.Title.text = GameString.GetString("COMMON_HELP");
		ElemFriend.Title.text = GameString.GetString("COMMON_FRIEND");
		ElemOption.Title.text = GameString.GetString("COMMON_OPTION");
		ElemKuma.Title.text = GameString.GetString("COMMON_KTB");
	}
	
	
	/// IN 画面トランジションのジャンル分け
	protected override void PlayOpenAnimation( string animationName )
	{
		base.PlayOpenAnimation( animationName );
		gameObject.transform.localPosition = Vector3.zero;
		
		// Any other animation name gets only the base call and the position reset, with no header
		// or entry slide.
		if( animationName.Equals("Default") )
		{
			// アニメーション -------------------------------------------------
			// ここに上から降りてくる演出
			EX2D_GUITransition.HeaderSlideIn( HeaderGroup, gameObject );
			
			// 各コンポーネントをアニメーション表示
			ElemHelp.Open();
			ElemFriend.Open();
			ElemOption.Open();
			ElemKuma.Open();
		}
	}
	
	
	/// IN アニメーション終了
	public override void OnOpened()
	{
		base.OnOpened();
	}
	
	/// OUT 画面トランジションのジャンル分け
	protected override void PlayCloseAnimation( string animationName )
	{
		base.PlayCloseAnimation( animationName );
		
		if( animationName.Equals("Default") )
		{
			// アニメーション -------------------------------------------------
			EX2D_GUITransition.HeaderSlideOut( HeaderGroup, gameObject );
			
			// 各コンポーネントをアニメーション表示
			ElemHelp.Close();
			ElemFriend.Close();
			ElemOption.Close();
			ElemKuma.Close();
		}
	}
	
	
	/// OUT アニメーション終了
	public override void OnClosed()
	{
		base.OnClosed();
	}
	
	
	/// ボタンが押された際のリスナー
	public override void OnButtonPressed( EX2D_Button iButton )
	{
		// Cases match the button GameObject's name, so renaming a button in the scene stops its
		// case from running. Unknown names fall to default and do nothing.
		switch(iButton.name)
		{
			// 戻る （ステージセレクト画面に戻る）
		case "ButtonBack":
			Close("Default");
			WaitGenerator.Wait( 0.8f,
                () =>
                {
                    GUIManager.Open<Menu_StageSelect>();
                }
			);
			
			break;
			
			// フレンド画面に移動
		case "ButtonFriend":
			Close("Default");
			
			WaitGenerator.Wait( 0.8f,
                () =>
                {
                    GUIManager.Open<Menu_Friend>();
                }
			);
			break;
		
			// オプション画面に移動
		case "ButtonOption":
			Close("Default");
			
			WaitGenerator.Wait( 0.8f,
                () =>
                {
                    GUIManager.Open<Menu_Option>();
                }
			);
			break;
		
			// ヘルプ画面に移動
		case "ButtonHelp":
			Close("Default");
			
			WaitGenerator.Wait( 0.8f,
                () =>
                {
                    GUIManager.Open<Menu_Help>();
                }
			);
			break;
		
			// もっと遊ぶボタン
		case "ButtonMoreGames":
			// Unlike the other buttons, this one leaves the menu open.
			Native.goDeveloperSite();
			break;
			
		default:
			break;
		}
	}
}
