// スコア送信成功
public delegate void OnSendScoreSuccessDelegate();
