/// <summary>
/// SmartPassの報酬をネイティブから受け取る
/// </summary>
public interface ISmartpassReceiver
{
	void SmartpassRewardReceived(string val);
}
