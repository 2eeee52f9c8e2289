// SmartPassの報酬を受け取った時の通知
public delegate void OnSmartpassRewardReceived(string val);
