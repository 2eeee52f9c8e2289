// ランキング受信成功
public delegate void OnRankingReceivedDelegate();
