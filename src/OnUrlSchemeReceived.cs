// URLスキームを受信した時の通知
public delegate void OnUrlSchemeReceived();
