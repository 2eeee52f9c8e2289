// スコア送信失敗（キャンセル時も）
public delegate void OnSendScoreFailedDelegate();
