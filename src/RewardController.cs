/*
 * Receives native notifications for friend invitations, reward delivery and URL-scheme launches,
 * and forwards each one to a single callback that game code registers beforehand. Each handler
 * checks its callback for null, so a notification arriving before registration is dropped, and
 * registering again replaces the earlier callback. URL-scheme rewards are polled rather than
 * pushed.
 */
using UnityEngine;

public class RewardController : EL_Singleton<RewardController> , IFriendReceiver , ISmartpassReceiver , IUrlSchemeReceiver {

	private OnInvitationSucceed			invitationSucceedCallback;
	private OnInvitationOwnerSucceed	invitationOwnnerSucceedCallback;
	private OnSmartpassRewardReceived	spassRewardCallback;
	private OnUrlSchemeReceived			urlSchemeCallback;

 	// 初期化
	protected override void Initialize() {
    }
	
	// Use this for initialization
	void Start () {
		
	}

	//-------------------------
	// フレンド招待
	//-------------------------
	
	// フレンド招待が受理された時に呼ばれるコールバックの登録
	// invite: フレンドが受理された時に通知される文字列(で設定していた文字列が入る)
	// owner: オーナーが受理された時に通知される文字列(で設定していた文字列が入る)
	public void RegisterFriendCallback(OnInvitationSucceed invite , OnInvitationOwnerSucceed owner) {
		invitationSucceedCallback = invite;
		invitationOwnnerSucceedCallback = owner;
	}


	// フレンド招待の完了通知を受ける処理（iOSはObjCがこのメソッドを呼ぶ）
	public void InvitationSucceed(string val){

		if(invitationSucceedCallback != null)
			invitationSucceedCallback(val);
	}

	// フレンド招待の完了通知を受ける処理（iOSはObjCがこのメソッドを呼ぶ）
	public void InvitationOwnerSucceed(string count){
	
		if(invitationOwnnerSucceedCallback != null) 
			invitationOwnnerSucceedCallback(count);
	}

	//-------------------------
	// SmartPass連動
	//-------------------------
	
	// SmartPass用コールバックを登録する
	public void RegisterSmartpassCallback(OnSmartpassRewardReceived callback){
		spassRewardCallback = callback;
	}
	
	// SmartPassから報酬が贈られて来たときに呼ばれるメソッド
	public void SmartpassRewardReceived(string val){			
		if(spassRewardCallback != null) 
			spassRewardCallback(val);
	}

	//-------------------------
	// URLスキーム
	//-------------------------

	// URLスキーム受信時に呼ばれるコールバックの登録
	public void RegisterUrlSchemeCallcack(OnUrlSchemeReceived callback){
		urlSchemeCallback = callback;
	}

	// URLスキームを受信したかどうかをチェックする
	public void CheckUrlSchemeReward() {
		// The callback fires on every check while the native flag stays set; SetUrlSchemeReceived
		// always writes false whatever flag it is given, after which checks stop firing.
		if(Native.GetInterstitialRewardEnable()) {
			if(urlSchemeCallback != null) urlSchemeCallback();
		}
	}

	// URLスキームを受信したかどうかを保存する
	public void SetUrlSchemeReceived(bool flag){
		// 強制的にFalse設定する
		Native.SetInterstitialRewardEnable(false);
	}
}
