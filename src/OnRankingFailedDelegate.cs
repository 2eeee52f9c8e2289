// ランキング受信失敗（キャンセル時も）
public delegate void OnRankingFailedDelegate();
