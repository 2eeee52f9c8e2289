/*
 * Talks to the ranking server. The public Request methods store the caller's callbacks, then start
 * a coroutine that posts a form to the send or get endpoint on the development or production base
 * URL. The coroutine shows the native loading indicator while it waits, with a timeout counted in
 * frame time, and then parses the JSON reply. Fetched results land in rankingList and userData,
 * which callers read through the getters once the received callback fires. Only one callback pair
 * is held per direction, so a new request replaces the callbacks of one still running, and every
 * failure ends in the failed callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RankingController : EL_Singleton<RankingController> {

	//---------------------------------------------------------
	// Properties
	//---------------------------------------------------------

	public const int  RANKING_TYPE_INCREMENT 	= 0; // 昇順
	/// <summary>
	/// These values, with RANKING_TYPE_INCREMENT, go unchanged into the ranking_id and ranking_type
	/// fields of every request.
	/// </summary>
	public const int  RANKING_ID_NORMAL 		= 0;

	/// <summary>
	/// Sent as ranking_term; the shown requests use only daily and weekly.
	/// </summary>
	public const int RANKING_TERM_TOTAL			= 0;
	public const int RANKING_TERM_DAILY			= 1;
	public const int RANKING_TERM_WEEKLY		= 2;

	// アラートのメッセージキー
	public const string USER_NAME_ERROR			= "USER_NAME_ERROR";
	/// <summary>
	/// Keys handed to Native.ShowRankingErrorMessage, which chooses the alert text.
	/// </summary>
	public const string NETWORK_ERROR			= "NETWORK_ERROR";

	//---------------------------------------------------------
	// Field
	//---------------------------------------------------------

	public bool IsProduction = false;

	// 暗号化済ユニークID
	public string		encryptedUniqueId;

	// ランキングデータ
	public JSONObject	rankingData;

	// スコア送信時のレスポンス
	public JSONObject   sendResponse;

	// ランキングリスト
	private List<RankingElement> rankingList;

	// 通信コールバック
	private OnRankingReceivedDelegate	OnReceivedCallBack;
	private OnRankingFailedDelegate		OnFailedCallBack;
	private OnSendScoreSuccessDelegate	OnSendSuccessCallBack;
	private OnSendScoreFailedDelegate	OnSendFailedCallBack;

	// 取得したユーザー名
	private string recvUserName;

	//---------------------------------------------------------
	// Const Property
	//---------------------------------------------------------

	
	// dev APIサーバー
	public string DevelopmentApiUrl = "https://staging.scores.example/";
	
	// prod APIサーバー
	public string ProductionApiUrl = "https://scores.example/";
		
	// 共通のアプリケーションID
	public int	AppID = 8;

	// ランキングの最大取得数
	public int	RankingMaxLimit = 999;

	// ランキングの最大表示数
	public int  RankingMaxDisp = 100;

	// タイムアウトまでの時間
	public float ConnectionTimeout = 10.0f;

	// 自分のスコア
	private RankingElement userData = new RankingElement();

	//---------------------------------------------------------
	// Method
	//---------------------------------------------------------

	// 取得したユーザー名を返す
	public string GetReceivedUserName(){ return recvUserName; }


	// 初期化
	protected override void Initialize() {
		rankingList = new List<RankingElement>();
		// Creates the list that getRankingData clears and refills, and reads the key sent as
		// user_key on every request, so requests must not start before this has run.
		encryptedUniqueId = Native.GetUniqueUserKey();
	}

	// Use this for initialization
	private void Start () {

		// プロダクションのURLの場合はここで切り替える
		if(Property.isProductionURL == true) {
			// Only ever switches to production, so a true value set on the component stays true
			// even when the property is false.
			IsProduction =  true;
		}
	}


	// サーバーにスコアデータ送信
	private void sendData(string userKey,
	                      int score,
	                      string userName,
	                      string data)
	{
		string os= string.Empty;
		os = "android";

		// The base URL is chosen on each call, so changing IsProduction affects later requests
		// only; paths are appended directly, so the base must end with a slash.
		string URL = DevelopmentApiUrl;
		if(IsProduction){ URL = ProductionApiUrl; }

		StartCoroutine(sendScore(URL + "ranking/send",
		                        	userKey,
		                         	os,
		                         	AppID,
		                         	RANKING_ID_NORMAL,
		                         	RANKING_TYPE_INCREMENT,
		                         	score,
		                         	userName,
		                         	data));
	}
	
	// 送信
	private IEnumerator sendScore(string url,
	                             	string  userKey,
	                             	string os,
									int     appId,
									int     rankingId,
									int     rankingType,
									int     score,
	                             	string  userName,
	                             	string  data)
	{
		//フォームオブジェクト
		WWWForm form = new WWWForm();
		//フォームに値を詰め込む
		form.AddField("user_key", userKey);
		form.AddField("os", os);
		form.AddField("app_id", appId);
		form.AddField("ranking_id", rankingId);
		form.AddField("ranking_type", rankingType);
		form.AddField("score", score);
		form.AddField("user_name", userName);
		form.AddField("data", data);

		// リクエスト生成
		WWW www = new WWW(url, form);
		// Stopped after the wait loop on every path; CancelRequest also stops it when starting the
		// request throws.
		Native.loadingStart();
		
		// 処理遷移した際にコネクションを切るための準備として
		// 死活監視用
		float elapsedTime = 0.0f;
		// Ends on completion, on an error, or once ConnectionTimeout seconds of frame time have
		// passed; at 60 frames per second, 10.0 is reached after about 600 frames, and the warning
		// is logged on the frame that crosses it.
		while (!www.isDone && www.error == null && elapsedTime < ConnectionTimeout) {
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= ConnectionTimeout) {
				string msg = "[RankingController] Timeout of sendScore, time: [" + elapsedTime + "]";
				Debug.LogWarning(msg);
			}
			yield return null;
		}
   		Native.loadingStop();
		
		sendResponse = new JSONObject(www.text);
		if (www.error == null && sendResponse != null && sendResponse.type != JSONObject.Type.NULL) {
			// On success, the name the server returns is kept for GetReceivedUserName; a false
			// status with the message "User name error" also shows the user-name alert, and any
			// other false status calls only the failed callback.
			if ( sendResponse.GetField("status").b == true ) {

				recvUserName = sendResponse.GetField("userName").str;

    			// データ送信完了コールバック
				if(OnSendSuccessCallBack != null) OnSendSuccessCallBack();

    		} else if(sendResponse.GetField("status").b == false && sendResponse.GetField("message").str == "User name error") {
				// 自分以外の人が使ったユーザー名で送信している時のエラー 
				Native.ShowRankingErrorMessage(USER_NAME_ERROR);
				// データ送信失敗コールバック
				if(OnSendFailedCallBack != null) OnSendFailedCallBack();
			} else {
				// データ送信失敗コールバック
				if(OnSendFailedCallBack != null) OnSendFailedCallBack();
			}
		} else {
			// Transport errors and replies that parse to a JSON null both show the network alert.
			Native.ShowRankingErrorMessage(NETWORK_ERROR);
			// データ送信失敗コールバック
			if(OnSendFailedCallBack != null) OnSendFailedCallBack();
		}
	}
	
	
	// サーバーからデータ受信
	private void getData(string userKey,
	                     int    term,
                         string order,
                         int    limit)
	{
		string os = string.Empty;
		os = "android";
												 
		//ドメイン切り替え	
		string URL = DevelopmentApiUrl;
		if(IsProduction){ URL = ProductionApiUrl; }

		StartCoroutine(getRankingData(URL + "ranking/get",
		                              userKey,
		                              os,
		                              AppID,
		                              RANKING_ID_NORMAL,
		                              RANKING_TYPE_INCREMENT,
		                              term,
		                              order,
		                              limit));		
	}
	
	// 取得
	private IEnumerator getRankingData(string url,
	                                   string userKey,
                                       string os,
                                       int    appId,
                                       int    rankingId,
                                       int    rankingType,
                                       int    rankingTerm,
                                       string order,
                                       int    limit)
	{
		//フォームオブジェクト
		WWWForm form = new WWWForm();
		//フォームに値を詰め込む
		form.AddField("user_key", userKey);
		form.AddField("os", os);
		form.AddField("app_id", appId);
		form.AddField("ranking_id", rankingId);
		form.AddField("ranking_type", rankingType);
		form.AddField("ranking_term", rankingTerm);
		form.AddField("order", order);
		form.AddField("limit", limit);

		// リクエスト生成
		WWW www = new WWW(url, form);
		Native.loadingStart();
		
		// 処理遷移した際にコネクションを切るための準備として
		// 死活監視用
		float elapsedTime = 0.0f;
		while (!www.isDone && www.error == null && elapsedTime < ConnectionTimeout) {
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= ConnectionTimeout) {
				string msg = "[RankingController] Timeout of getRankingData, time: [" + elapsedTime + "]";
				Debug.LogWarning(msg);
			}
			yield return null;
		}
   		Native.loadingStop();
		
		rankingData = new JSONObject(www.text);
		// Both are cleared before any check, so after a failure the getters return an empty list
		// and a zeroed entry; the same list instance is reused, so references taken earlier see
		// the change.
		rankingList.Clear();
		userData.Clear();

		
		if (www.error == null && rankingData != null && rankingData.type != JSONObject.Type.NULL) {
			// try、catchは記述するが、現状公式APIの開発途上のため、
			// 仮でエラー処理を施すため、内部エラーは切り分けて処理する
			try {
				// The player's own entry is filled only when the status is true and all three keys
				// exist; otherwise it keeps the values Clear set, and Convert.ToInt32 rounds the
				// numeric value n to the nearest integer.
				if (rankingData.GetField("status").b == true &&
				    rankingData.GetField("rankingData").keys.Contains("userRanking") &&      
				    rankingData.GetField("rankingData").keys.Contains("userName") &&               
				    rankingData.GetField("rankingData").keys.Contains("userScore")) {
				    
					// 自分のランキング順位データ
					userData.userRanking =  Convert.ToInt32(rankingData.GetField("rankingData").GetField("userRanking").n);
                	userData.userName =  rankingData.GetField("rankingData").GetField("userName").str;
                	userData.userScore = Convert.ToInt32(rankingData.GetField("rankingData").GetField("userScore").n);
                }

                // ランキングリスト
                if (rankingData.GetField("status").b == true &&
				    rankingData.GetField("rankingData").keys.Contains("rankingData")) {
				    
					// Rows are keyed by rank as strings from "1" up to RankingMaxDisp; with the
					// default of 100, a reply holding keys "1", "2" and "5" yields ranks 1, 2 and
					// 5, and keys above 100 are never read even though up to 999 are requested.
					for(int i = 1 ; i <= RankingMaxDisp ; i++) {
						JSONObject data = rankingData.GetField("rankingData").GetField("rankingData");
						// keyが一致したら挿入していく
						if( data != null && data.keys.Contains(i.ToString()) ) {
							JSONObject row = data.GetField( i.ToString() );
							RankingElement elem = new RankingElement();

							// The rank comes from the key, not from a field of the row.
							elem.userRanking = i;
							elem.userName = row.GetField("userName").str;
							elem.userScore = Convert.ToInt32(row.GetField("score").n);

							rankingList.Add( elem );
						}
					}
				}
            } catch(Exception ex) {
				// Any exception while reading the reply ends here; yield break skips the received
				// callback, and the list keeps whatever rows were added before the throw.
				Debug.LogWarning(ex.Message);
				if(OnFailedCallBack != null) OnFailedCallBack();
				yield break;
			}

            // ランキングリクエスト成功後のコールバック
			if(OnReceivedCallBack != null) OnReceivedCallBack();
    
		} else {
			Native.ShowRankingErrorMessage(NETWORK_ERROR);
			// データ受信失敗コールバック
			if(OnFailedCallBack != null) OnFailedCallBack();
		}
	}
	
	// 日次ランキングの取得
	public void RequestDailyRanking(OnRankingReceivedDelegate callback , OnRankingFailedDelegate failed ) {

		// コールバックの登録
		OnReceivedCallBack = callback;
		OnFailedCallBack = failed;

		// Callbacks are stored before the coroutine starts, so it reports to them; an exception
		// while starting it goes to CancelRequest as a ranking failure.
		try {
			// Daily and weekly requests differ only in term; both ask for descending order with up
			// to RankingMaxLimit rows.
			getData(encryptedUniqueId , RANKING_TERM_DAILY, "DESC", RankingMaxLimit);
		} catch(Exception ex) {
			Debug.Log(ex.Message);
			CancelRequest(true);
		}
	}

	// 週間ランキングの取得
	public void RequestWeeklyRanking(OnRankingReceivedDelegate callback , OnRankingFailedDelegate failed ) {
	
		// コールバックの登録
		OnReceivedCallBack = callback;
		OnFailedCallBack = failed;

		try {
			getData(encryptedUniqueId , RANKING_TERM_WEEKLY, "DESC", RankingMaxLimit);
		} catch(Exception ex) {
			Debug.Log(ex.Message);
			CancelRequest(true);
		}

	}

	// サーバーにスコアを送信
	public void RequestSendScore(int score , string userName ,string data , OnSendScoreSuccessDelegate callback , OnSendScoreFailedDelegate failed) {

		// コールバックの登録
		OnSendSuccessCallBack = callback;
		OnSendFailedCallBack = failed;

		//ランキング送信
		try {
			// Sends under the same encrypted key that ranking requests use, and a start-up
			// exception goes to CancelRequest as a send failure.
			sendData(encryptedUniqueId , score , userName , data);
		} catch(Exception ex) {
			Debug.Log(ex.Message);
			CancelRequest(false);
		}
	}

	//通信失敗コールバック（ランキング取得か送信か）
	private void CancelRequest(bool isRanking) {
		// Runs whether or not loading was started, shows the network alert and calls only the
		// failed callback for the direction named by isRanking.
		Native.loadingStop();
		Native.ShowRankingErrorMessage(NETWORK_ERROR);
		if(isRanking && OnFailedCallBack != null) OnFailedCallBack();
		if(!isRanking && OnSendFailedCallBack != null) OnSendFailedCallBack();
	}

	// 自分のスコアを返す
	public RankingElement GetUserRanking() { return userData; }

	// ランキングリストを返す
	public List<RankingElement> GetRankingList() { return rankingList; }
}
