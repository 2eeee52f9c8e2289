// オーナーの招待が受理された時の通知
public delegate void OnInvitationOwnerSucceed(string count);
