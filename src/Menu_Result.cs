/*
 * Plays the end-of-stage result screen as a timed chain, then leads to Menu_ResultAchieve. Open
 * resets the drums and the total text, and the "Default" open slides in the frame and buttons.
 * WaitGenerator then calls methods by name one after another: OnUiSlideFinished after 1 second,
 * OnFinishDrumCount 1.5 seconds later, OnFinishScoreScale 1.5 seconds after that, and OnOpened 1
 * second after the stars, about 5 seconds in all. Next, Back and a successful score send all start
 * the ClosingWindow coroutine, which isAnimationPlaying lets run once per opening.
 */
using UnityEngine;
using System.Collections;

public class Menu_Result : EX2D_GUIController
{
    public GameObject BackFrame;
    public GameObject ButtonNext;
    public GameObject ButtonRanking;

    public GameObject      ObjHeader1;
    public GameObject      ObjHeader2;
    public GameObject      ObjTotal;

    public ScoreDrum       DrumEnemy;
    public ScoreDrum       DrumHeadshot;
    public ScoreDrum       DrumCombo;
    public ScoreDrum       DrumHit;

    public exSpriteFont    ScoreTotal;
    public GameObject      ScoreTotalBackground;
    /// <summary>
    /// HideAllScore and StartStarAnim each index this array from 0 to 2, so it needs three entries.
    /// </summary>
    public ResultScaleAnimator[] ObjStarts = new ResultScaleAnimator[ 3 ];

    public exSpriteFont    TextHeader;
    public exSpriteFont    TextEnemy;
    public exSpriteFont    TextHeadshot;
    public exSpriteFont    TextCombo;
    public exSpriteFont    TextHit;

    public exSpriteFont    TextHeader2;
    public exSpriteFont    TextNext;
    public exSpriteFont    TextRanking;
    public exSpriteFont    TextResultHeader;

    /// <summary>
    /// Reset only in Open. Once it is set, further Next or Back presses and later send successes do
    /// not start ClosingWindow again.
    /// </summary>
    bool isAnimationPlaying;

    /// オープンアニメーション
    public override void Open( string animationName )
    {
        isAnimationPlaying = false;
        GUIManager.Close<Menu_GameFace>();
        ResetScoreText();
        base.Open( animationName );
    }

    /// クローズアニメーション
    public override void Close( string animationName )
    {
        base.Close( animationName );
    }

    /// 言語の設定
    protected override void AssignLocalizedStrings()
    {
        // The stage ID is padded to three digits, so stage 7 looks up "STAGE_NAME_007".
        TextHeader.text    = GameString.GetString( string.Format( "STAGE_NAME_{0:D3}", Menu_StageSelect.SelectedStageID ) );
        TextHeader2.text   = GameString.GetString("RESULT_SCORE");
        TextNext.text      = GameString.GetString("RESULT_NEXT");
        TextRanking.text   = GameString.GetString("COMMON_RANKING");
        TextResultHeader.text = GameString.GetString("COMMON_RESULT");
    }

    /// IN 画面トランジションのジャンル分け
    protected override void PlayOpenAnimation( string animationName )
    {
        base.PlayOpenAnimation( animationName );
        gameObject.transform.localPosition = Vector3.zero;

        if( animationName.Equals( "Default" ) )
        {
            HideAllScore();

            EX2D_GUITransition.ContentsSlideIn( BackFrame );
            SlideButtons( true );
            // The next step is named by a string, so renaming OnUiSlideFinished or any later step
            // method breaks the chain without a compile error.
            WaitGenerator.Wait( 1.0f, gameObject, "OnUiSlideFinished" );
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

        if( animationName.Equals( "Default" ) )
        {
            // No close animation plays; OnClosed is called at once.
            OnClosed();
        }
    }

    /// OUT アニメーション終了
    public override void OnClosed()
    {
        base.OnClosed();
    }

    private void ResetScoreText()
    {
        DrumEnemy.Reset();
        DrumHeadshot.Reset();
        DrumCombo.Reset();
        DrumHit.Reset();
        // The zero text is only a placeholder; StartTotalScoreAnim later writes the score without
        // padding.
        ScoreTotal.text = "0000000";
    }


    private void SlideButtons( bool isOpen )
    {
        // The on-screen spot is y -200 and the hidden spot is y -550. With isOpen true, a button
        // is placed at -550 and moved to -200; false does the reverse. The ranking button starts
        // 0.15 seconds after the next button.
        ButtonNext.transform.localPosition = !isOpen ? new Vector3( -90f, -200f, -1f ) : new Vector3( -90f, -550f, -1f );
        iTween.MoveTo( ButtonNext, iTween.Hash( "position", isOpen ? new Vector3( -90f, -200f, -1f ) : new Vector3( -90f, -550f, -1f ),
                                                "time", 0.6f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.easeOutExpo ) );

        ButtonRanking.transform.localPosition = !isOpen ? new Vector3( 90f, -200f, -1f ) : new Vector3( 90f, -550f, -1f );
        iTween.MoveTo( ButtonRanking, iTween.Hash( "position", isOpen ? new Vector3( 90f, -200f, -1f ) : new Vector3( 90f, -550f, -1f ),
                                                "time", 0.6f, "delay", 0.15f, "islocal", true, "easetype", iTween.EaseType.easeOutExpo ) );
    }


    private void HideAllScore()
    {
        ObjHeader1.SetActive( false );

        DrumEnemy.Hide();
        DrumHeadshot.Hide();
        DrumCombo.Hide();
        DrumHit.Hide();

        ObjHeader2.SetActive( false );
        // Both the component and its GameObject are turned off, and StartTotalScoreAnim turns both
        // back on.
        ScoreTotal.enabled  = false;
        ScoreTotal.gameObject.SetActive( false );
        ScoreTotalBackground.SetActive( false );

        for( int i = 0; i < 3; ++ i )
        {
            // Only the sprite is disabled here. Stars that are not earned are later deactivated as
            // whole GameObjects in StartStarAnim.
            ObjStarts[ i ].gameObject.GetComponent<exSprite>().enabled = false;
        }
    }

    // ボタン表示開始
    private void OnUiSlideFinished()
    {
        // スコア演出開始へ
        StartScoreSlideIn();
    }

    /// ここからスコア表示
    private void StartScoreSlideIn()
    {
        ObjHeader1.SetActive( true );
        // Each header is placed 600 units to the left and slides to x 0 over 0.6 seconds.
        ObjHeader1.transform.localPosition = new Vector3( -600f, 165f, -1f );
        iTween.MoveTo( ObjHeader1, iTween.Hash( "position", new Vector3( 0f, 165f, -1f ),
                                                "time", 0.6f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.easeOutExpo ) );

        ScoreData stageScore = EL_Singleton<ScoreController>.GetInstance().StageScore;

        DrumEnemy.gameObject.SetActive( true );
        DrumEnemy.ShowAnimation( stageScore.Kill );

        DrumHeadshot.gameObject.SetActive( true );
        DrumHeadshot.ShowAnimation( stageScore.HeadShort );

        DrumCombo.gameObject.SetActive( true );
        DrumCombo.ShowAnimation( stageScore.Combo );

        DrumHit.gameObject.SetActive( true );
        // The hit rate is scaled to a percent and truncated by the int cast; for example, 0.876
        // gives 87.
        DrumHit.ShowAnimation( ( int )( stageScore.HitRate * 100.0f ) );

        WaitGenerator.Wait( 1.5f, gameObject, "OnFinishDrumCount" );
    }

    private void OnFinishDrumCount()
    {
        // スコア部に移動
        StartTotalScoreAnim();
    }

    /// スコア演出
    private void StartTotalScoreAnim()
    {
        ObjHeader2.SetActive( true );
        ObjHeader2.transform.localPosition = new Vector3( -600f, -55f, -1f );
        iTween.MoveTo( ObjHeader2, iTween.Hash( "position", new Vector3( 0f, -55f, -1f ),
                                                "time", 0.6f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.easeOutExpo ) );

        // Concatenating with string.Empty turns the int score into its decimal text.
        ScoreTotal.text = string.Empty + EL_Singleton<ScoreController>.GetInstance().StageScore.Score;
        ScoreTotal.enabled  = true;
        ScoreTotal.gameObject.SetActive( true );
        ScoreTotalBackground.SetActive( true );

        // The scale animation runs only if a ResultScaleAnimator is attached to the total text.
        ResultScaleAnimator anim = ScoreTotal.gameObject.GetComponent< ResultScaleAnimator >();
        if ( anim != null )
        {
            anim.ShowAnimation();
        }

        WaitGenerator.Wait( 1.5f, gameObject, "OnFinishScoreScale" );
    }

    /// 終わったらレーティング演出
    private void OnFinishScoreScale()
    {
        StartStarAnim();
    }

    /// レーティング開始演出
    private void StartStarAnim()
    {
        int star = EL_Singleton<ScoreController>.GetInstance().StageScore.Star;

        for( int i = 0; i < 3; ++ i )
        {
            // With star 2, stars 0 and 1 animate and star 2 is deactivated. Any value of 3 or more
            // shows all three stars, and 0 or less shows none.
            if ( i < star )
            {
                ObjStarts[ i ].ShowAnimation();
            }
            else
            {
                ObjStarts[ i ].gameObject.SetActive( false );
            }
        }

        // base.OnOpened runs only here, at the end of the whole sequence, not when the slide-in
        // finishes.
        WaitGenerator.Wait( 1, gameObject, "OnOpened" );
    }

    /// ボタンが押された際のリスナー
    public override void OnButtonPressed( EX2D_Button iButton )
    {

        switch( iButton.name )
        {
            case "ButtonBack":      /* 次へ進む、タイトルに戻る */
            case "ButtonNext":
                if( isAnimationPlaying ) { return; }
                isAnimationPlaying = true;
                StartCoroutine( ClosingWindow() );

                // ドア閉め中はブロックするだけなので、時間は止めない
                Time.timeScale = 1;
                break;

            case "ButtonRanking":
                // スコアが0だったらランキングには送っても意味がないのでおくらない
                if ( EL_Singleton<ScoreController>.GetInstance().StageScore.Score == 0 )
                { return; }

                
                // 名前入力もしくは確認ダイアログの表示
                string userName = EL_Singleton<PlayerSave>.GetInstance().GetUserName();
                // The name comes from PlayerSave. An empty name opens the native name input
                // dialog; otherwise the native send confirmation opens.
                if ( userName == string.Empty )
                    Native.ShowRankingInputDialog();
                else
                    Native.ShowRankingDialog();
                break;
            default:
                break;
        }
    }

    /// ドア門閉めて遷移
    public IEnumerator ClosingWindow()
    {
        // The wait is the number of seconds that Door.Close returns (it is passed an empty
        // callback), plus one more second before this menu closes.
        yield return new WaitForSeconds( EL_Singleton<Door>.GetInstance().Close(
            () =>
            { return; }
            ) );

        yield return new WaitForSeconds( 1 );

        Close( "Default" );
        // The ranking button, which OnSendSuccess disables, is enabled again before
        // Menu_ResultAchieve opens.
        ButtonRanking.GetComponent<EX2D_Button>().ButtonEnable = true;
        GUIManager.Open<Menu_ResultAchieve>( "Default" );
    }

    public void SendScoreAndCreateUser( string userName )
    {
        // Unlike SendScore, the name passed in is sent but not saved here. OnSendSuccess saves the
        // name the server returns, and only if no local name exists.
        OnSendScoreSuccessDelegate successDelegate = new OnSendScoreSuccessDelegate( OnSendSuccess );
        OnSendScoreFailedDelegate  failedDelegate  = new OnSendScoreFailedDelegate( OnSendFailed );

        Debug.Log( "Sending Score to server " + EL_Singleton<ScoreController>.GetInstance().StageScore.Score );
        // The score sent is this stage's score from ScoreController, with string.Empty as the
        // third argument.
        EL_Singleton<RankingController>.GetInstance().RequestSendScore( EL_Singleton<ScoreController>.GetInstance().StageScore.Score, userName, string.Empty, successDelegate, failedDelegate );
    }

    public void SendScore()
    {
        OnSendScoreSuccessDelegate successDelegate = new OnSendScoreSuccessDelegate( OnSendSuccess );
        OnSendScoreFailedDelegate  failedDelegate  = new OnSendScoreFailedDelegate( OnSendFailed );
        EL_Singleton<RankingController>.GetInstance().RequestSendScore( EL_Singleton<ScoreController>.GetInstance().StageScore.Score, EL_Singleton<PlayerSave>.GetInstance().GetUserName(), string.Empty, successDelegate, failedDelegate );
    }

    /// <summary>
    /// A successful send disables the ranking button until ClosingWindow enables it again. It also
    /// stores a returned name when none is saved, then starts the same closing sequence as the Next
    /// button.
    /// </summary>
    public void OnSendSuccess()
    {
        // ボタンを無効
        ButtonRanking.GetComponent<EX2D_Button>().ButtonEnable = false;

        // ローカルにユーザー名が設定されていなかったら設定する
        if ( EL_Singleton<PlayerSave>.GetInstance().GetUserName().Equals( string.Empty ) )
        {
             string responseUserName = EL_Singleton<RankingController>.GetInstance().GetReceivedUserName();
            // The response name is saved only if it is neither null nor empty.
            if( responseUserName != null && !responseUserName.Equals( string.Empty ) )
            {
                EL_Singleton<PlayerSave>.GetInstance().SetUserName( responseUserName );
            }
        }

        // 親タスクのクローズ処理
        if( isAnimationPlaying ) { return; }
        // Reached only when no closing is under way. A success during closing only updates the
        // button and the name.
        isAnimationPlaying = true;
        StartCoroutine( ClosingWindow() );
    }

    public void OnSendFailed()
    {
    }
}
