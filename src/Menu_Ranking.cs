/*
 * Shows the daily and weekly score rankings in a touch-scrolled list and lets the player send the
 * stored ranking score. Opening hides the shared upper and lower UI of Menu_Common. OnOpened
 * builds 100 row objects and asks RankingController for the daily ranking, with UpdateRankingView
 * and ClearRankingView as the success and failure callbacks. The two tab buttons switch which
 * highlight sprite is enabled and request that period. OnSuccessSend later reads the weekly sprite
 * to choose which ranking to fetch again. Close destroys the rows and restores the shared UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Menu_Ranking : EX2D_GUIController, IRankingReceiver
{
	public GameObject HeaderGroup;
	public GameObject ContentsGroup;
	
	public GameObject ContentsHeader;
	public GameObject ContentsFooter;
	
	public exSpriteFont HeaderText;
	public exSpriteFont DailyText;
	public exSpriteFont WeeklyText;
	public exSpriteFont MyRankText;

	public GameObject ScrollElementPrefab;
	/// <summary>
	/// Owns the row objects: LoadRankingView adds 100 entries, and UnloadRankingView destroys them
	/// and empties the list.
	/// </summary>
	private List<GameObject> scrollElemList = new List<GameObject>();
	
	public RankingContents MyRank;
	public GameObject ScrollGroup;
	public EX2D_ScrollView scrollView;
	public VerticalSlider Slider;
	
	public exSprite DailyActive;
 	public exSprite WeeklyActive;
	
	/// <summary>
	/// When true, OnSuccessSend requests the ranking of the tab now shown again.
	/// </summary>
	public bool isUpdateOnSuccess = true;
	/// <summary>
	/// True only between touch began and touch ended; it gates scrolling in OnTouchMoved.
	/// </summary>
	bool isScrollEnabled = false;
	
	/// オープンアニメーション
	public override void Open( string animationName )
	{
		// ネイティブに行く場合はここでこの処理を消してね
		GUIManager.GetMenu<Menu_Common>().ShowUpperUI( false );
		GUIManager.GetMenu<Menu_Common>().ShowLowerUI( false );
		
		// サーバー送信待ちは破棄する
		PrefsAccessor.ResetRankingScore();
		
		base.Open( animationName );
	}
	
	/// クローズアニメーション
	public override void Close( string animationName )
	{
		Native.loadingStop();
		// The rows are destroyed here, before base.Close, not when the close animation finishes.
		UnloadRankingView();
		
		// ネイティブに行く場合はここでこの処理を消してね
		GUIManager.GetMenu<Menu_Common>().ShowUpperUI( true );
		GUIManager.GetMenu<Menu_Common>().ShowLowerUI( true );
		
		base.Close( animationName );
	}
	
	
	/// 言語の設定
	protected override void AssignLocalizedStrings()
	{
		HeaderText.text   = GameString.GetString("COMMON_RANKING");
		DailyText.text    = GameString.GetString("RANKING_DAILY_TITLE");
		WeeklyText.text   = GameString.GetString("RANKING_WEEKLY_TITLE");
		MyRankText.text   = GameString.GetString("RANKING_MYRANK");
	}
	
	
	/// IN 画面トランジションのジャンル分け
	protected override void PlayOpenAnimation( string animationName )
	{
		base.PlayOpenAnimation( animationName );
		gameObject.transform.localPosition = Vector3.zero;
		
		if( animationName.Equals("Default") )
		{
			// アニメーション -------------------------------------------------
			// ここに上から降りてくる演出
			HeaderGroup.transform.localPosition = new Vector3( -400f, 365f, -50f );
			// The header starts at x -400 and MoveBy adds 625, ending at x 225, the spot the close
			// animation starts from. This tween's oncomplete calls OnOpened after 0.65 seconds, so
			// the list is built only then.
			Hashtable headerSlideInEasing = iTween.Hash( "amount"          , Vector3.right * 625f,
			                                             "time"            , 0.65f,
			                                             "easetype"        , iTween.EaseType.easeOutExpo,
			                                             "oncompletetarget", gameObject,
			                                             "oncomplete"      , "OnOpened" );
			iTween.MoveBy( HeaderGroup, headerSlideInEasing );
			
			// アニメーション ------------------------------------------------- 上下に見切れるようなアニメーションに
			// 各コンポーネントをアニメーション表示
			ContentsHeader.transform.localPosition = new Vector3( 0f, 475f, -25f );
			iTween.MoveTo( ContentsHeader, iTween.Hash(
				"position", new Vector3( 0f, 335f, -25f ),
				"time" , 0.5f,
				"delay" , 0f,
				"islocal", true,
				"easetype", iTween.EaseType.easeOutCubic)
			);
			ContentsFooter.transform.localPosition = new Vector3( 0f, -475f, -25f );
			iTween.MoveTo( ContentsFooter, iTween.Hash(
				"position", new Vector3( 0f, -315f, -25f ),
				"time" , 0.5f,
				"delay" , 0f,
				"islocal", true,
				"easetype", iTween.EaseType.easeOutCubic)
			);
			
			EX2D_GUITransition.ContentsSlideIn( ContentsGroup );
		}
	}
	
	
	/// IN アニメーション終了
	public override void OnOpened()
	{
		base.OnOpened();
		
		// Rows are built before the daily request is sent, so the callbacks find the 100 rows
		// already in scrollElemList.
		LoadRankingView();
		ChangeButtonActive( true );
		
		// 送信前にランキングの取得をする必要あり
		EL_Singleton<RankingController>.GetInstance().RequestDailyRanking( UpdateRankingView, ClearRankingView );
	}
	
	
	/// OUT 画面トランジションのジャンル分け
	protected override void PlayCloseAnimation( string animationName )
	{
		base.PlayCloseAnimation( animationName );
		
		if( animationName.Equals("Default") )
		{
			// アニメーション -------------------------------------------------
			HeaderGroup.transform.localPosition = new Vector3( 225f, 365f, -50f );
			// Starting at x 225 and moving another 625 leaves the header at x 850. OnClosed is
			// called by this tween's oncomplete.
			Hashtable headerSlideOutEasing = iTween.Hash( "amount"          , Vector3.right * 625f,
			                                              "time"            , 0.65f,
			                                              "easetype"        , iTween.EaseType.easeOutExpo,
			                                              "oncompletetarget", gameObject,
			                                              "oncomplete"      , "OnClosed" );
			iTween.MoveBy( HeaderGroup, headerSlideOutEasing );
			
			// アニメーション ------------------------------------------------- 上下に見切れるようなアニメーションに
			// 各コンポーネントをアニメーション表示
			ContentsHeader.transform.localPosition = new Vector3( 0f, 335f, -25f );
			iTween.MoveTo( ContentsHeader, iTween.Hash(
				"position", new Vector3( 0f, 475f, -25f ),
				"time" , 0.5f,
				"delay" , 0f,
				"islocal", true,
				"easetype", iTween.EaseType.easeOutCubic)
			);
			ContentsFooter.transform.localPosition = new Vector3( 0f, -315f, -25f );
			iTween.MoveTo( ContentsFooter, iTween.Hash(
				"position", new Vector3( 0f, -475f, -25f ),
				"time" , 0.5f,
				"delay" , 0f,
				"islocal", true,
				"easetype", iTween.EaseType.easeOutCubic)
			);

			// アニメーション -------------------------------------------------
			EX2D_GUITransition.ContentsSlideOut( ContentsGroup, gameObject, false );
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
		switch(iButton.name)
		{
            // The highlight is switched before the request, so the tab shows as selected even if
            // the request fails and ClearRankingView blanks the list.
            case "ButtonDaily":
				ChangeButtonActive( true );
				EL_Singleton<RankingController>.GetInstance().RequestDailyRanking( UpdateRankingView, ClearRankingView );
				break;
				
            case "ButtonWeekly":
				ChangeButtonActive( false );
				EL_Singleton<RankingController>.GetInstance().RequestWeeklyRanking( UpdateRankingView, ClearRankingView );
				break;
				
			case "ButtonSendScore":
				ShowRankingDialog();
				break;
			
			// 戻る （ステージセレクト画面に戻る）
		case "ButtonBack":
			Close("Default");
			// This menu waits 0.4 seconds before opening the stage select.
			WaitGenerator.Wait( 0.4f,
			                   () =>
			                   {
				GUIManager.Open<Menu_StageSelect>();
			}
			                   );
			break;
			
		default:
			break;
		}
	}
	
	/// タッチ開始時のスクロールフラグの可動
	/// BeganからMovedで処理受け取れている
	protected override bool OnTouchBegan()
	{
		isScrollEnabled = true;
		return base.OnTouchBegan();
	}
	
	/// タッチ中のスクロール処理
	protected override bool OnTouchMoved()
	{
		if( isScrollEnabled )
		{
			// mDeltaPosition comes from the base controller. The slider is then set from the
			// scroll view's new position so the two stay in step.
			scrollView.OnScroll( mDeltaPosition );
			Slider.SetSliderPosition( scrollView.GetScrollPosition() );
		}
		return base.OnTouchMoved();
	}
	
	/// タッチを離すとスクロール停止
	protected override bool OnTouchEnded()
	{
		isScrollEnabled = false;
		return base.OnTouchEnded();
	}
	
	/// <summary>
	/// Exactly one of the two highlight sprites is enabled. WeeklyActive.enabled is the state that
	/// OnSuccessSend checks.
	/// </summary>
	private void ChangeButtonActive( bool isDaily )
	{
		DailyActive.enabled  = isDaily;
		WeeklyActive.enabled = !isDaily;
	}
	
	
	private void LoadRankingView()
	{
		// Row i sits 50 units below row i-1, at InitOffset.y - 50 * i; row 3, for example, is at
		// InitOffset.y - 150. Each row is added both to scrollElemList and to the scroll view.
		for( int i = 0; i < 100; ++ i )
		{
			GameObject go = (GameObject)Instantiate( Resources.Load( "GUI/Ranking/RankingContent" ) );
			go.transform.parent = scrollView.gameObject.transform;
			go.transform.localPosition = new Vector3( 0f, scrollView.InitOffset.y + ( -50f * i ), 0f );
			scrollElemList.Add( go );		// たまとの絡みでリストにする
			scrollView.Add( go );			// スクロールビューにオブジェクトを登録
		}
		// New rows are cleaned at once, and the scroll and slider return to the top.
		ClearRankingView();
	}
	
	private void UnloadRankingView()
	{
		foreach( GameObject go in scrollElemList )
		{
			Destroy( go );
		}
		scrollElemList.Clear();
		scrollView.ResetScrollPos();
	}
	
	/// <summary>
	/// Also passed to RankingController as the failure callback. It blanks the user's row and each
	/// list row that has a RankingContents component, then resets the scroll and slider to 0. With
	/// an empty scrollElemList, only the user's row and the scroll state are reset.
	/// </summary>
	public void ClearRankingView()
	{
		// 自分のランキングをクリア
		MyRank.Clean();
		
		// ランキングスクロールの初期化
		if( scrollElemList.Count > 0 )
		{
			foreach( GameObject obj in scrollElemList )
			{
				RankingContents content = obj.GetComponent<RankingContents>();
				if( content != null )
                { content.Clean(); }
			}
		}
		
		scrollView.ResetScrollPos();
		Slider.SetSliderPosition( 0f );

	}
	
	public void UpdateRankingView()
	{
		// Response callbacks are ignored while ControllerEnabled is false, and the rows stay as
		// they are.
		if( ControllerEnabled == false )
		{
			return;
		}
		
		// まず表示を全てクリアして、残っているデータを壊す
		ClearRankingView();
		
		// 自分のランキングが存在していたら書き換える
		// 存在していないデータアレバ枠をクリア
		RankingElement myElem;
		myElem = EL_Singleton<RankingController>.GetInstance().GetUserRanking();
		Debug.Log( "MyRank " + myElem.userRanking + "\n" + "MyName " + myElem.userName + "\n" + "MyScore " + myElem.userScore );
		// Only the name is checked, so a returned rank or score with an empty name leaves the row
		// blank. Otherwise the row gets a new RankingElement built from the rank, name and score.
		if( !myElem.userName.Equals( string.Empty ) )
			MyRank.Set( new RankingElement( myElem.userRanking, myElem.userName, myElem.userScore ) );
		else
			MyRank.Clean();
		
		//上位50人のランキングデータが保存されているので、プレハブを取得して値をセットしていく
		int listLen = EL_Singleton<RankingController>.GetInstance().GetRankingList().Count;
		// With no entries, every row is blank and the method stops before the loop.
		if( listLen == 0 )
		{
			foreach( GameObject obj in scrollElemList )
			{
				RankingContents content = obj.GetComponent<RankingContents>();
				if( content != null )
                { content.Clean(); }
			}
			return;
		}
		
		int index = 0;
		EL_Singleton<RankingController>.GetInstance().GetRankingList().ForEach(
			( RankingElement elem ) =>
			{
				// Entry i is written to row i, and entries at index RankingMaxDisp or above are
				// cleaned instead of set. For example, with RankingMaxDisp 50 and 60 entries, rows
				// 0 to 49 show data and rows 50 to 59 are blank. Rows past the list length stay
				// blank from the ClearRankingView call at the top.
				GameObject baseObj = scrollElemList[ index ];
				RankingContents content = baseObj.GetComponent<RankingContents>();
				if( index < EL_Singleton<RankingController>.GetInstance().RankingMaxDisp &&
				   index <= listLen )
				{
					Debug.Log( "Rank " + elem.userRanking + "\n" + "Name " + elem.userName + "\n" + "Score " + elem.userScore );
					if( content != null )
					{ content.Set( elem ); }
				}
				// 要素数が足りない場合の処理
				else
				{
					if( content != null )
					{ content.Clean(); }
				}
				index ++;
			}
		);
	}
	
	/// <summary>
	/// Whether a name is saved locally decides between the native name input dialog and the native
	/// send confirmation.
	/// </summary>
	public void ShowRankingDialog()
	{
		// ローカルデータからユーザー名を取得
		string userName =  SaveAccessor.Player.GetUserName();
		
		// データがない場合は名前を入力させる画面を開く
		// ある場合は送信確認ダイアログを開く
		if( userName.Equals( string.Empty ) )
			Native.ShowRankingInputDialog();
		else
			Native.ShowRankingDialog();
	}
	
	// 本当はScoreとName分けてリクエストすればOKだけど、ランキングの今後ののびしろを考慮して
	public void SendScoreAndCreateUser( string userName )
	{
		// The name is saved locally before sending, because SendScore reads it back from
		// SaveAccessor.Player.
		SaveAccessor.Player.SetUserName( userName );
		SendScore();
	}
	
	public void SendScore()
	{
		// The stored ranking score and the saved user name are sent, with string.Empty as the
		// third argument. OnSuccessSend and OnFailedSend receive the outcome.
		EL_Singleton<RankingController>.GetInstance().RequestSendScore( SaveAccessor.Player.GetRankingScore(), SaveAccessor.Player.GetUserName(), string.Empty,
		                                                               OnSuccessSend,
		                                                               OnFailedSend );
	}
	
	public void OnSuccessSend()
	{
		// A response arriving while ControllerEnabled is false changes nothing, not even the
		// stored score.
		if( ControllerEnabled == false )
		{
			return;
		}
		
		// スコアは初期化
		SaveAccessor.Player.SetRankingScore( 0 );
		
		//　もしローカルデータのユーザー名が空だった場合、レスポンスのユーザー名を登録する
		if( SaveAccessor.Player.GetUserName().Equals( string.Empty ) && !EL_Singleton<RankingController>.GetInstance().GetReceivedUserName().Equals( string.Empty ) )
		{
			// スコアも保存しておかないといけないらしい。
			SaveAccessor.Player.SetUserName( EL_Singleton<RankingController>.GetInstance().GetReceivedUserName() );
		}
		
		// 同じ期間の結果ページを開いていればアップデート
		if( isUpdateOnSuccess )
		{
			// After a successful send the ranking of the tab showing is fetched again; there is no
			// failure callback.
			if( WeeklyActive.enabled )
				EL_Singleton<RankingController>.GetInstance().RequestWeeklyRanking( UpdateRankingView, null );
			else
				EL_Singleton<RankingController>.GetInstance().RequestDailyRanking( UpdateRankingView, null );
		}
	}
	
	public void OnFailedSend()
	{
		if( ControllerEnabled == false )
		{
			return;
		}
	}
}
