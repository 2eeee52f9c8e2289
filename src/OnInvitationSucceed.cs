// フレンド招待が受理された時の通知
public delegate void OnInvitationSucceed(string val);
